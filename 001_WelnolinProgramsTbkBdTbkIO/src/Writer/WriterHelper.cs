/*
 * Serialises the algorithm, module and task queue objects into fixed-layout binary files. Each
 * field is written at an absolute byte offset by seeking before the write. Each public write
 * empties the target file first, then writes a header and then its repeated records. Record
 * positions are computed from the record index, and for tasks also from the running number of
 * parameters. Values go through the DataUtils encoders, so the byte order and string format match
 * what DataUtils reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BdTbkIO.Writer {
    class WriterHelper
    {
        private const short WORD_SIZE = 2;
        private const short DWORD_SIZE = 4;
        
        private FileStream fs;

        public WriterHelper(FileStream fs)
        {
            this.fs = fs;
        }

        public WriterHelper()
        {

        }

        internal void WriteAlgorithm(Algorithm algorithm, string path)
        {
            // FileMode.OpenOrCreate does not truncate, so the file is emptied first; otherwise the
            // tail of an older, longer file would survive past the last field written.
            File.WriteAllText(path, string.Empty);
            using (Stream fs = new FileStream(path, FileMode.OpenOrCreate))
            {
                WriteAlgorithmHeader(fs, algorithm.Header);
                WriteAlgParams(fs, algorithm.Parameters);
            }
        }

        internal void WriteTaskQueue(TaskQueue taskQueue, string path)
        {
            File.WriteAllText(path, string.Empty);
            using (Stream fs = new FileStream(path, FileMode.OpenOrCreate))
            {
                WriteTaskQueueHeader(fs, taskQueue.Header);
                WriteTaskQueueTasks(fs, taskQueue.Tasks);
            }
        }

        private void WriteTaskQueueTasks(Stream stream, List<Task> tasks)
        {
            int totalParamsWritten = 0;
            for (int i = 0; i < tasks.Count; i++)
            {
                // Each task takes 80 bytes, and each parameter written before it adds 84. Example:
                // task 0 with 2 parameters gets offset 0, so its header is at 128 and its
                // parameters at 208 and 292. Task 1 then gets 84 * 2 + 80 = 248, so its header is
                // at 376.
                int firstParamOffset = 84 * totalParamsWritten + 80 * i;
                WriteTaskHeader(stream, tasks[i].Header, firstParamOffset);
                WriteTaskParams(stream, tasks[i].Parameters, firstParamOffset);
                // The next offset comes from TaskParamsAmount, while WriteTaskParams writes
                // Parameters.Count records. The two counts must agree, or records land where the
                // next task's offset does not expect them.
                totalParamsWritten += tasks[i].Header.TaskParamsAmount;
            }
        }

        private void WriteTaskParams(Stream stream, List<TaskParam> parameters, int offset)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                WriteTaskParamHeader(stream, parameters[i], offset, i);
            }
        }

        private void WriteTaskParamHeader(Stream stream, TaskParam p, int firstParamOffset, int paramNumber)
        {
            // Parameter n of a task sits 84 * n bytes after that task's first parameter, so its
            // fields span offset + 208 to offset + 286.
            int offset = firstParamOffset + 84 * paramNumber;
            WriteBytesFromWord(stream, 208 + offset, p.Header.TaskIdWithinModule);
            WriteBytesFromStr(stream, 210 + offset, p.Header.Name, 51);
            WriteBytesFromStr(stream, 261 + offset, p.Header.ShortName, 9);
            WriteBytesFromWordArray(stream, 270 + offset, p.Header.ParamNumPlacementOrValueOfConstant);
            WriteBytesFromWord(stream, 274 + offset, p.Header.ParamAccess);
            WriteBytesFromWord(stream, 276 + offset, p.Header.ParamIdWithinAlg);
            WriteBytesFromDWord(stream, 278 + offset, p.Header.Service1);
            WriteBytesFromDWord(stream, 282 + offset, p.Header.Service2);
            WriteBytesFromByte(stream, 286 + offset, p.Header.Service3);
        }

        private void WriteTaskHeader(Stream stream, TaskHeader h, int offset)
        {
            // The string fields are fixed width: 51 bytes for the name and 9 for the short name,
            // each with a leading length byte.
            WriteBytesFromStr(stream, 128 + offset, h.TaskName, 51);
            WriteBytesFromStr(stream, 179 + offset, h.ShortName, 9);
            WriteBytesFromWord(stream, 188 + offset, h.TaskNum);
            WriteBytesFromWord(stream, 190 + offset, h.AlgNum);
            WriteBytesFromWord(stream, 192 + offset, h.TaskAccess);
            WriteBytesFromByte(stream, 194 + offset, h.TaskType);
            WriteBytesFromByte(stream, 195 + offset, h.Service1);
            WriteBytesFromWord(stream, 196 + offset, h.Service2);
            WriteBytesFromDWord(stream, 198 + offset, h.Service3);
            WriteBytesFromWord(stream, 202 + offset, h.Service4);
            WriteBytesFromWord(stream, 206 + offset, h.TaskParamsAmount);
        }

        private void WriteTaskQueueHeader(Stream stream, TaskQueueHeader th)
        {
            // The queue header occupies bytes 0 to 127, which is why task headers start at 128
            // plus their offset.
            WriteBytesFromStr(stream, 0, th.Name, 48);
            WriteBytesFromWord(stream, 48, th.Reserve1);
            WriteBytesFromStr(stream, 50, th.ShortName, 9);
            WriteBytesFromWord(stream, 60, th.FactoryModuleNum);
            WriteBytesFromWord(stream, 62, th.NetModuleNum);
            WriteBytesFromWord(stream, 64, th.ModuleNum);
            WriteBytesFromDWordArray(stream, 66, th.UploadTablesAndMemoryTypesFreeSpace);
            WriteBytesFromDWordArray(stream, 94, th.MaxSpaceSize);
            WriteBytesFromWord(stream, 124, th.TasksAmount);
            WriteBytesFromWord(stream, 126, th.Reserve2);
        }

        public void WriteModule(Module module, string path)
        {
            File.WriteAllText(path, string.Empty);
            var fs = new Module();
            using (Stream stream = new FileStream(path, FileMode.OpenOrCreate))
            {
                WriteModuleHeader(stream, module.Header);
                WriteModuleAlgDescriptions(stream, module.AlgDescription);
            }
        }

        private static void WriteModuleAlgDescriptions(Stream fs, List<ModuleAlgDescr> algDescription)
        {
            for (int i = 0; i < algDescription.Count; i++)
            {
                // Each description is three words, so entry i occupies bytes 104 + 6i to 109 + 6i.
                // Example: entry 2 starts at 116.
                WriteBytesFromWord(fs, 104 + 6 * i, algDescription[i].ModuleNumber);
                WriteBytesFromWord(fs, 106 + 6 * i, algDescription[i].Id);
                WriteBytesFromWord(fs, 108 + 6 * i, algDescription[i].AlgInternalNumberInModule);
            }
        }

        public static void WriteModuleHeader(Stream fs, ModuleHeader mh)
        {
            WriteBytesFromStr(fs, 0, mh.Name, 49);
            WriteBytesFromStr(fs, 49, mh.ShortName, 9);
            WriteBytesFromWord(fs, 58, mh.FirstAgileParamNum);
            WriteBytesFromWord(fs, 60, mh.Number);
            WriteBytesFromWordArray(fs, 62, mh.TablesForTasksUploadDimensions);
            // This is a 2 by 4 dword table written row-major from byte 68, so it ends at 99, just
            // before AlgorithmsAmount at 100.
            WriteBytesFromDWord2DArray(fs, 68, mh.TablesForParamsMemoryDistributionDimensions, 2, 4);
            WriteBytesFromWord(fs, 100, mh.AlgorithmsAmount);
        }

        private static void WriteBytesFromDWord2DArray(Stream fs, int addr, int[,] dwordArr, int rows, int cols)
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // Element [i,j] goes to addr + 4 * (i * cols + j); for example, [1,2] lands at
                    // 68 + 4 * 6 = 92.
                    WriteBytesFromDWord(fs, addr + 4 * (i*cols+j), dwordArr[i, j]);
                }
            }
        }

        private static void WriteBytesFromWordArray(Stream fs, int from, short[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                WriteBytesFromWord(fs, from + 2 * i, arr[i]);
            }
        }

        private static void WriteBytesFromDWordArray(Stream fs, int from, int[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                WriteBytesFromDWord(fs, from + 4 * i, arr[i]);
            }
        }

        private static void WriteDWordArrayFromBytes(FileStream fs, int from, int[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                WriteBytesFromDWord(fs, from + 4 * i, arr[i]);
            }
        }

        private void WriteAlgorithmHeader(Stream stream, AlgHeader algHeader)
        {
            // The algorithm header fills bytes 0 to 69, and parameter records start at 70.
            WriteBytesFromStr(stream, 0, algHeader.Name, 49);
            WriteBytesFromStr(stream, 49, algHeader.ShortName, 9);
            WriteBytesFromWord(stream, 58, algHeader.Number);
            WriteBytesFromWord(stream, 60, algHeader.MaxExecutionTime);
            WriteBytesFromWord(stream, 62, algHeader.Reserve1);
            WriteBytesFromWord(stream, 64, algHeader.ParamsAmount);
            WriteBytesFromWord(stream, 66, algHeader.Reserve2);
            WriteBytesFromWord(stream, 68, algHeader.Reserve3);
        }

        public void WriteAlgParams(Stream stream, List<Parameter> algParams)
        {
            for (int i = 0; i < algParams.Count; i++)
            {
                // Each parameter record is 72 bytes, from 70 + 72i to 141 + 72i, so record 1
                // starts at 142. ArrayDimensions is converted to a 16-bit word before writing.
                WriteBytesFromWord(stream, 70 + i * 72, algParams[i].Header.AlgNumber);
                WriteBytesFromWord(stream, 72 + i * 72, algParams[i].Header.ParamId);
                WriteBytesFromStr(stream, 74 + i * 72, algParams[i].Header.Name, 51);
                WriteBytesFromWord(stream, 126 + i * 72, Convert.ToInt16(algParams[i].Header.ArrayDimensions));
                WriteBytesFromStr(stream, 128 + i * 72, algParams[i].Header.ShortName, 9);
                WriteBytesFromByte(stream, 137 + i * 72, algParams[i].Header.ParamLen);
                WriteBytesFromByte(stream, 138 + i * 72, algParams[i].Header.DataFormat);
                WriteBytesFromByte(stream, 139 + i * 72, algParams[i].Header.Attrs);
                WriteBytesFromByte(stream, 140 + i * 72, algParams[i].Header.ConstParam);
                WriteBytesFromByte(stream, 141 + i * 72, algParams[i].Header.IsArray);
            }
        }

        /// <summary>
        /// Every writer seeks from the beginning before writing, so fields may be written in any
        /// order without relying on the current stream position.
        /// </summary>
        private static void WriteBytesFromWord(Stream fs, int address, short word)
        {
            var bytes = DataUtils.GetBytesFromWord(word);
            fs.Seek(address, SeekOrigin.Begin);
            fs.Write(bytes, 0, bytes.Length);
        }

        private static void WriteBytesFromDWord(Stream fs, int address, int dword)
        {
            var bytes = DataUtils.GetBytesFromDWord(dword);
            fs.Seek(address, SeekOrigin.Begin);
            fs.Write(bytes, 0, bytes.Length);
        }

        private static void WriteBytesFromByte(Stream fs, int address, byte b)
        {
            byte[] bytes = new byte[] {b};
            fs.Seek(address, SeekOrigin.Begin);
            fs.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The full fixed width strLen is written, including the zero tail, so the field does not
        /// depend on the text's length.
        /// </summary>
        private static void WriteBytesFromStr(Stream fs, int address, string str, int strLen)
        {
            var bytes = DataUtils.GetBytesFromStr(str, strLen);
            fs.Seek(address, SeekOrigin.Begin);
            fs.Write(bytes, 0, bytes.Length);
        }
    }
}
