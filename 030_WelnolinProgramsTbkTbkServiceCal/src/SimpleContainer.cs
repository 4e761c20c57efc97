/*
 * A generic holder for one value of type T, read and written through the property or through Get
 * and Set.
 */
namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    public class SimpleContainer<T>
    {
        public T result
        {
            get;
            set;
        }

        public T Get()
        {
            return result;
        }

        public void Set(T result)
        {
            this.result = result;
        }
    }
}
