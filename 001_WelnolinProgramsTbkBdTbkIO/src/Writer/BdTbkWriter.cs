/*
 * Static entry points that save algorithms, modules and task queues, and that delete files. Each
 * write creates a fresh WriterHelper, which opens and closes its own stream for that one call. A
 * DirectoryNotFoundException is logged through NLogDebug and rethrown as BdTbkIOException with the
 * same message. All other exceptions pass through unchanged.
 */
using System;
using System.IO;
using Welnolin.Common;
using Welnolin.Programs.Tbk.BdTbkIO.Exceptions;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BdTbkIO.Writer
{
    public static class BdTbkWriter
    {
        public static void WriteAlgorithm(Algorithm algorithm, string path)
        {
            try {
                WriterHelper helper = new WriterHelper();
                helper.WriteAlgorithm(algorithm, path);
            }
            catch (DirectoryNotFoundException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                // Only the message crosses over into the new exception, and the stack trace is
                // kept only in the log.
                throw new BdTbkIOException(e.Message);
            }
        }

        public static void WriteModule(Module module, string path)
        {
            try
            {
                WriterHelper helper = new WriterHelper();
                helper.WriteModule(module, path);
            }
            catch (DirectoryNotFoundException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw new BdTbkIOException(e.Message);
            }
        }

        public static void WriteTaskQueue(TaskQueue taskQueue, string path)
        {
            try
            {
                WriterHelper helper = new WriterHelper();
                helper.WriteTaskQueue(taskQueue, path);
            }
            catch (DirectoryNotFoundException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw new BdTbkIOException(e.Message);
            }
        }

        public static void DeleteFile(string filePath)
        {
            // Unlike the writers, this method turns any exception into BdTbkIOException, and it
            // writes the details to the console rather than NLogDebug.
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw new BdTbkIOException("При удалении файла " + filePath + " что-то пошло не так.");
            }
        }
    }
}
