/*
 * Declares an internal generic class with no fields and only an empty constructor.
 */
namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    internal class ArrayList<T>
    {
        public ArrayList()
        {

        }
    }
}
