namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions
{
    /// <summary>
    /// The BD folder or one of its files could not be read.
    /// </summary>
    public class BdTbkPathException : BdTbkException
    {
        public BdTbkPathException(string message) : base(message)
        {
        }
    }
}
