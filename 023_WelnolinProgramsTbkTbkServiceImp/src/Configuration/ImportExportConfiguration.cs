/*
 * Declares an internal, stateless class whose only member is an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.ImportExport.Configuration
{
    class ImportExportConfiguration
    {
        public ImportExportConfiguration()
        {

        }
    }
}
