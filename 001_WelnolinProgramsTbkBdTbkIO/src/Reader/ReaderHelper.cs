/*
 * Parses the binary records of task queue, module and algorithm files from one open FileStream,
 * reading each field through DataUtils at a fixed offset counted from the start of the file. Each
 * file type starts with a header whose count field (TasksAmount, AlgorithmsAmount or ParamsAmount)
 * says how many fixed-size records follow, and BdTbkReader reads the header first and passes that
 * count back in. In task queues each task is followed by its own parameter records, so a task's
 * position depends on every earlier task.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BdTbkIO.Reader
{
    class ReaderHelper
    {
        /// <summary>
        /// The caller owns this stream and disposes it. The field is readonly, so a helper made
        /// with the parameterless constructor never gets a stream.
        /// </summary>
        private readonly FileStream Fs;

        public ReaderHelper(FileStream fs)
        {
            Fs = fs;
        }

        /// <summary>
        /// Leaves Fs null; of the public methods, only RemoveCharactersWithoutDisplayWidth does not
        /// read it.
        /// </summary>
        public ReaderHelper()
        {
        }

        public string RemoveCharactersWithoutDisplayWidth(string str)
        {
            // Strips control, format, non-spacing and enclosing-mark characters and line and
            // paragraph separators; a new Regex is built on each call.
            Regex rgx = new Regex("[\\p{Cc}\\p{Cf}\\p{Mn}\\p{Me}\\p{Zl}\\p{Zp}]");
            return rgx.Replace(str, "");
        }

        /// <summary>
        /// The header ends with AlgorithmsAmount at offset 100, the count GetModuleAlgDescriptions
        /// needs; the descriptions begin at 104. Only the short name is passed through
        /// RemoveCharactersWithoutDisplayWidth.
        /// </summary>
        public ModuleHeader GetModuleHeader()
        {
            return new ModuleHeader
            {
                Name = DataUtils.getStr(Fs, 0, 49),
                ShortName = RemoveCharactersWithoutDisplayWidth(DataUtils.getStr(Fs, 49, 9)),
                FirstAgileParamNum = DataUtils.getWord(Fs, 58),
                Number = DataUtils.getWord(Fs, 60),
                TablesForTasksUploadDimensions = DataUtils.getWordArray(Fs, 62, 3),
                TablesForParamsMemoryDistributionDimensions = DataUtils.getDWord2DArray(Fs, 68, 2, 4),
                AlgorithmsAmount = DataUtils.getWord(Fs, 100),
            };
        }

        /// <summary>
        /// Ends with Reserve2 at offset 126; task records begin at 128, the base GetTaskHeader adds
        /// to every offset.
        /// </summary>
        public TaskQueueHeader GetTaskQueueHeader()
        {
            return new TaskQueueHeader
            {
                Name = DataUtils.getStr(Fs, 0, 48),
                Reserve1 = DataUtils.getWord(Fs, 48),
                ShortName = DataUtils.getStr(Fs, 50, 9),
                FactoryModuleNum = DataUtils.getWord(Fs, 60),
                NetModuleNum = DataUtils.getWord(Fs, 62),
                ModuleNum = DataUtils.getWord(Fs, 64),
                UploadTablesAndMemoryTypesFreeSpace = DataUtils.getDWordArray(Fs, 66, 7),
                MaxSpaceSize = DataUtils.getDWordArray(Fs, 94, 7),
                TasksAmount = DataUtils.getWord(Fs, 124),
                Reserve2 = DataUtils.getWord(Fs, 126)
            };
        }

        /// <summary>
        /// Each task is an 80-byte header followed by TaskParamsAmount parameter records of 84
        /// bytes. The offset of task i therefore counts all earlier headers and all earlier
        /// parameters. A negative count makes the List constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<Task> GetTasks(int taskAmount)
        {
            var tasks = new List<Task>(taskAmount);
            var alreadyReadParams = 0;
            for (int i = 0; i < taskAmount; i++)
            {
                // Example: if task 0 has 3 parameters, task 1 starts at 84*3 + 80*1 = 332, and its
                // name is at 128+332 = 460, right after task 0's parameters at 208, 292 and 376.
                var firstTaskHeaderOffset = 84 * alreadyReadParams + 80 * i;
                var taskHeader = GetTaskHeader(firstTaskHeaderOffset);
                // This is added after the offset is computed, so the current task's parameters
                // count only toward later tasks.
                alreadyReadParams += taskHeader.TaskParamsAmount;
                // The task's own offset is passed, so its parameters start at 208 + offset,
                // directly after its header.
                var taskParams = GetTaskParamsHeaders(taskHeader.TaskParamsAmount, firstTaskHeaderOffset);
                var task = new Task(taskHeader, taskParams);
                tasks.Add(task);
            }

            return tasks;
        }

        /// <summary>
        /// All fields are relative to the task offset, from the name at 128 to TaskParamsAmount at
        /// 206.
        /// </summary>
        private TaskHeader GetTaskHeader(int offset)
        {
            return new TaskHeader
            {
                TaskName = DataUtils.getStr(Fs, 128 + offset, 51),
                ShortName = DataUtils.getStr(Fs, 179 + offset, 9),
                TaskNum = DataUtils.getWord(Fs, 188 + offset),
                AlgNum = DataUtils.getWord(Fs, 190 + offset),
                TaskAccess = DataUtils.getWord(Fs, 192 + offset),
                TaskType = DataUtils.getByte(Fs, 194 + offset),
                Service1 = DataUtils.getByte(Fs, 195 + offset),
                Service2 = DataUtils.getWord(Fs, 196 + offset),
                Service3 = DataUtils.getDWord(Fs, 198 + offset),
                Service4 = DataUtils.getWord(Fs, 202 + offset),
                TaskParamsAmount = DataUtils.getWord(Fs, 206 + offset),
            };
        }

        public List<TaskParam> GetTaskParamsHeaders(int paramsAmount, int firstParamOffset)
        {
            var taskParams = new List<TaskParam>(paramsAmount);
            for (int i = 0; i < paramsAmount; i++)
            {
                var taskParam = new TaskParam(GetTaskParamHeader(i, firstParamOffset));
                taskParams.Add(taskParam);
            }

            return taskParams;
        }

        /// <summary>
        /// Parameter n of a task sits 84*n bytes past the first, whose TaskIdWithinModule is at 208
        /// + firstParamOffset.
        /// </summary>
        private TaskParamHeader GetTaskParamHeader(int paramNumber, int firstParamOffset)
        {
            var offset = firstParamOffset + 84 * paramNumber;
            return new TaskParamHeader
            {
                TaskIdWithinModule = DataUtils.getWord(Fs, 208 + offset),
                Name = DataUtils.getStr(Fs, 210 + offset, 51),
                ShortName = DataUtils.getStr(Fs, 261 + offset, 9),
                ParamNumPlacementOrValueOfConstant = DataUtils.getWordArray(Fs, 270 + offset, 2),
                ParamAccess = DataUtils.getWord(Fs, 274 + offset),
                ParamIdWithinAlg = DataUtils.getWord(Fs, 276 + offset),
                Service1 = DataUtils.getDWord(Fs, 278 + offset),
                Service2 = DataUtils.getDWord(Fs, 282 + offset),
                Service3 = DataUtils.getByte(Fs, 286 + offset)
            };
        }

        /// <summary>
        /// Descriptions are 6-byte records of three words starting at offset 104; description 2 is
        /// read at 116, 118 and 120.
        /// </summary>
        public List<ModuleAlgDescr> GetModuleAlgDescriptions(short algCount)
        {
            var descriprions = new List<ModuleAlgDescr>(algCount);
            for (int i = 0; i < algCount; i++)
            {
                var algDescr = new ModuleAlgDescr();
                algDescr.ModuleNumber = DataUtils.getWord(Fs, 104 + 6 * i);
                algDescr.Id = DataUtils.getWord(Fs, 106 + 6 * i);
                algDescr.AlgInternalNumberInModule = DataUtils.getWord(Fs, 108 + 6 * i);
                descriprions.Add(algDescr);
            }

            return descriprions;
        }

        /// <summary>
        /// The header is read first because ParamsAmount sets how many parameter records GetParams
        /// reads.
        /// </summary>
        public Algorithm GetAlgorithm()
        {
            var header = GetAlgorithmHeader();
            var parameters = GetParams(header.ParamsAmount);
            return new Algorithm(header, parameters);
        }

        /// <summary>
        /// The header fields end with Reserve3 at offset 68; parameter records start at 70.
        /// </summary>
        public AlgHeader GetAlgorithmHeader()
        {
            return new AlgHeader
            {
                Name = DataUtils.getStr(Fs, 0, 49),
                ShortName = DataUtils.getStr(Fs, 49, 9),
                Number = DataUtils.getWord(Fs, 58),
                MaxExecutionTime = DataUtils.getWord(Fs, 60),
                Reserve1 = DataUtils.getWord(Fs, 62),
                ParamsAmount = DataUtils.getWord(Fs, 64),
                Reserve2 = DataUtils.getWord(Fs, 66),
                Reserve3 = DataUtils.getWord(Fs, 68),
            };
        }

        /// <summary>
        /// Parameter records are 72 bytes each from offset 70, so parameter 1's AlgNumber is at 142
        /// and its name at 146. Only the Header of each Parameter is filled.
        /// </summary>
        public List<Parameter> GetParams(short algParamsCount)
        {
            var parameters = new List<Parameter>(algParamsCount);

            for (int i = 0; i < algParamsCount; i++)
            {
                ParamHeader header = new ParamHeader();
                header.AlgNumber = DataUtils.getWord(Fs, 70 + i * 72);
                header.ParamId = DataUtils.getWord(Fs, 72 + i * 72);
                header.Name = DataUtils.getStr(Fs, 74 + i * 72, 51);
                // Read with getUWord, unlike the other word fields.
                header.ArrayDimensions = DataUtils.getUWord(Fs, 126 + i * 72);
                header.ShortName = DataUtils.getStr(Fs, 128 + i * 72, 9);
                header.ParamLen = DataUtils.getByte(Fs, 137 + i * 72);
                header.DataFormat = DataUtils.getByte(Fs, 138 + i * 72);
                header.Attrs = DataUtils.getByte(Fs, 139 + i * 72);
                header.ConstParam = DataUtils.getByte(Fs, 140 + i * 72);
                header.IsArray = DataUtils.getByte(Fs, 141 + i * 72);
                // IsArray shifted right by one bit drops its low bit: an IsArray byte of 5 gives
                // 2.
                header.PositionInMemory = (byte)(header.IsArray >> 1);
                Parameter param = new Parameter();
                param.Header = header;
                parameters.Add(param);
            }

            return parameters;
        }
    }
}
