/*
 * Default base for the transfer classes: both SendMessage overloads return null, and Clean and
 * Close do nothing, so calling an overload a subclass leaves alone gives null rather than an empty
 * array.
 */
using System;

namespace Welnolin.M2M.Base.DataTransfers
{
    public abstract class BaseDataTransfer : IDataTransfer
    {
        /// <summary>
        /// Передать сообщение
        /// </summary>
        public virtual byte[] SendMessage(byte[] message, int timeoutInMS, string description,
            bool hideMessageInLog = false)
        {
            return null;
        }

        public virtual byte[] SendMessage(byte[] message, int timeoutInMS, Func<byte[], byte[], bool> isAnswerRecived,
            string description,
            bool hideMessageInLog = false)
        {
            return null;
        }
        
        public virtual void Clean()
        {
        }

        public virtual void Close()
        {
        }
    }
}
