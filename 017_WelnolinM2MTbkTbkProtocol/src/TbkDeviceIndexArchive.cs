using System;

namespace Welnolin.M2M.Tbk.TbkProtocol
{
    /// <summary>
    /// Request and result for one cell of an indexed archive.
    /// </summary>
    public class TbkDeviceIndexArchive
    {
        /// <summary>
        /// Агреса параметра которые нужно прочитать
        /// </summary>
        public String ParameterAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Индекс ячейки архива
        /// </summary>
        public Int32 Index
        {
            // Cell number, sent as two bytes in RequestCommandIndexArchive.Index.
            get;
            set;
        }

        /// <summary>
        /// Полученные данные
        /// </summary>
        public Byte[] Data
        {
            get;
            set;
        }
    }
}
