/*
 * Loads a database of task queues (.tsk), modules (.mod) and algorithms (.alg) kept in Task, Mod
 * and Alg subfolders, and builds names for new object files. Each read opens a FileStream on one
 * file and hands it to a ReaderHelper, which parses the binary layout; the using block disposes
 * the stream. Module reads look up each algorithm number as a single .alg file anywhere under Alg
 * and parse it. The reads that catch errors log them through NLogDebug and rethrow
 * BdTbkIOException naming the file or number. The exception is a module read, where a missing or
 * duplicated algorithm file becomes a placeholder flagged as an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Welnolin.Common;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;
using Welnolin.Programs.Tbk.BdTbkIO.Exceptions;

namespace Welnolin.Programs.Tbk.BdTbkIO.Reader
{
    public static class BdTbkReader
    {
        /// <summary>
        /// Group 2 captures the object name after a slash or backslash: four hex digits plus an
        /// optional "(n)" postfix, before an .alg, .mod or .tsk extension. For
        /// "...\Alg\1A2F(3).alg" it yields "1A2F(3)". Names of any other shape do not match, and
        /// because the pattern is unanchored the first match in the path is used.
        /// </summary>
        private static readonly string _objFileRegexPattern = @"(\\|\/)([0-9a-fA-F]{4}(\([0-9]+\))?)\.(alg|mod|tsk)";

        /// <summary>
        /// Paths this class builds from a folder and a file name pass through here, via the
        /// FileInfo extension GetFullNameWithCorrectCase, before they are opened or searched.
        /// </summary>
        public static string GetCorrectPath(string possibleIncorrectPath) =>
            new FileInfo(possibleIncorrectPath).GetFullNameWithCorrectCase();

        /// <summary>
        /// Reads the algorithms of the queue's tasks first, then the module file under Mod. The
        /// module's own algorithm list is replaced by one algorithm per task, in task order, so an
        /// algorithm appears once for each task that uses it.
        /// </summary>
        public static Module ReadModule(string filePath, string moduleName, TaskQueue taskQueue)
        {
            // Any failure here throws before the module file is opened.
            var algs = ReadAlgorithms(filePath, taskQueue.Tasks);
            var module = ReadModule(filePath, GetCorrectPath(filePath + "/Mod/" + moduleName + ".mod"));
            // This discards the description-based list that the call above read.
            module.Algorithms = algs;
            return module;
        }

        public static TaskQueue ReadTaskQueue(string path, string moduleName)
        {
            // Builds <path>/Task/<moduleName>.tsk; the queue file is named after the module.
            return ReadTaskQueue(GetCorrectPath(path + "/Task/" + moduleName + ".tsk"));
        }

        /// <summary>
        /// Reads the header first, then exactly TasksAmount task records.
        /// </summary>
        public static TaskQueue ReadTaskQueue(string fileName)
        {
            var taskQueue = new TaskQueue();
            try
            {
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var helper = new ReaderHelper(fs);
                    taskQueue.Header = helper.GetTaskQueueHeader();
                    taskQueue.Tasks = helper.GetTasks(taskQueue.Header.TasksAmount);
                }
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                // Any exception, including a missing file, is logged and replaced here, so callers
                // catch one type whose message names the file.
                throw new BdTbkIOException($"При обработке очереди задач {fileName} произошла ошибка: {e.Message}. Возможно, файл очереди задач поврежден.");
            }

            return taskQueue;
        }

        /// <summary>
        /// Parses only the header; Tasks keeps whatever TaskQueue sets by default, and exceptions
        /// propagate unwrapped.
        /// </summary>
        public static TaskQueue ReadTaskQueueHeader(string fileName)
        {
            var taskQueue = new TaskQueue();
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var helper = new ReaderHelper(fs);
                taskQueue.Header = helper.GetTaskQueueHeader();
            }

            return taskQueue;
        }

        /// <summary>
        /// Opens modulePath as given, without GetCorrectPath. Reads the header, the
        /// AlgorithmsAmount descriptions and then each described algorithm from filePath's Alg
        /// folder. A missing or duplicated algorithm file does not fail the module.
        /// </summary>
        public static Module ReadModule(string filePath, string modulePath)
        {
            var module = new Module();
            try
            {
                using (var fs = new FileStream(modulePath, FileMode.Open, FileAccess.Read))
                {
                    var helper = new ReaderHelper(fs);
                    module.Header = helper.GetModuleHeader();
                    module.AlgDescription = helper.GetModuleAlgDescriptions(module.Header.AlgorithmsAmount);
                    module.Algorithms = ReadAlgorithms(filePath, module.AlgDescription);
                }
            }
            catch (BdTbkIOException e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                // Both handlers rewrap alike, so an algorithm failure surfaces as a module failure
                // with the algorithm's message embedded.
                throw new BdTbkIOException($"При обработке модуля {modulePath} произошла ошибка: {e.Message}. Возможно, файл модуля поврежден.");
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine(e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw new BdTbkIOException($"При обработке модуля {modulePath} произошла ошибка: {e.Message}. Возможно, файл модуля поврежден.");
            }

            return module;
        }

        /// <summary>
        /// Uses the same header and description parsing as ReadModule, but leaves Algorithms unset,
        /// opens no .alg file and lets exceptions propagate unwrapped.
        /// </summary>
        public static Module ReadModuleWithoutAlgs(string filePath, string modulePath)
        {
            var module = new Module();
            using (var fs = new FileStream(modulePath, FileMode.Open, FileAccess.Read))
            {
                var helper = new ReaderHelper(fs);
                module.Header = helper.GetModuleHeader();
                module.AlgDescription = helper.GetModuleAlgDescriptions(module.Header.AlgorithmsAmount);
            }

            return module;
        }

        /// <summary>
        /// Yields one entry per description, in description order, even when reading fails.
        /// </summary>
        private static List<Algorithm> ReadAlgorithms(string filePath, List<ModuleAlgDescr> algDescription)
        {
            var algs = new List<Algorithm>(algDescription.Count);
            foreach (var moduleAlgDescr in algDescription)
            {
                try
                {
                    using (var fs = GetAlgFile(filePath, moduleAlgDescr.Id))
                    {
                        var helper = new ReaderHelper(fs);
                        var algorithm = helper.GetAlgorithm();
                        // в имени файла алг мб указан неправильный номер
                        var fileName = GetObjFileNameFromPath(fs.Name);
                        // fs.Name is the path found for the description's Id. Its object name is
                        // compared with the header's own Number; on a mismatch the algorithm is
                        // still added but flagged with an error.
                        if (fileName != algorithm.Header.Number.ShortToHex())
                        {
                            algorithm.IsError = true;
                            algorithm.ErrorInfo = new BdTbkError($"Номер алгоритма {algorithm.Header.Number.ShortToHex()} не совпадает с именем файла {fileName}.alg");
                        }
                        algs.Add(algorithm);
                    }
                }
                catch (BdTbkIOException e)
                {
                    NLogDebug.WriteLine(e.Message);
                    NLogDebug.WriteLine(e.StackTrace);
                    // A BdTbkIOException here comes from GetAlgFile finding zero or several files,
                    // so a placeholder keeps the list aligned with the descriptions.
                    algs.Add(GetFailedReadAlg(moduleAlgDescr));
                }
                catch (Exception e)
                {
                    NLogDebug.WriteLine(e.Message);
                    NLogDebug.WriteLine(e.StackTrace);
                    // Any other exception, such as one raised while parsing, aborts the whole
                    // list.
                    throw new BdTbkIOException($"При обработке алгоритма с номером {moduleAlgDescr.Id.ShortToHex()} произошла ошибка {e.Message}. Возможно, файл алгоритма поврежден.");
                }
            }

            return algs;
        }

        /// <summary>
        /// Placeholder for an unreadable algorithm: named and numbered by the description Id,
        /// flagged IsError, and given an empty list so Parameters is not null.
        /// </summary>
        private static Algorithm GetFailedReadAlg(ModuleAlgDescr desc)
        {
            var alg = new Algorithm
            {
                IsError = true,
                ErrorInfo =
                    new BdTbkError($"НЕ УДАЛОСЬ ПРОЧИТАТЬ {desc.Id.ShortToHex()}!"),
                Header = new AlgHeader { Name = desc.Id.ShortToHex(), Number = desc.Id },
                Parameters = new List<Parameter>()
            };

            return alg;
        }

        /// <summary>
        /// Task-based variant: one algorithm per task, read by the task's AlgNum without the
        /// file-name check. Any failure, including a missing file, aborts with a BdTbkIOException
        /// naming the number.
        /// </summary>
        private static List<Algorithm> ReadAlgorithms(string filePath, List<Task> tasks)
        {
            var algs = new List<Algorithm>(tasks.Count);
            foreach (var task in tasks)
            {
                try
                {
                    using (var fs = GetAlgFile(filePath, task.Header.AlgNum))
                    {
                        var helper = new ReaderHelper(fs);
                        var algorithm = helper.GetAlgorithm();
                        algs.Add(algorithm);
                    }
                }
                catch (Exception e)
                {
                    NLogDebug.WriteLine(e.Message);
                    NLogDebug.WriteLine(e.StackTrace);
                    throw new BdTbkIOException($"При обработке алгоритма с номером {task.Header.AlgNum.ShortToHex()} произошла ошибка: {e.Message}. Возможно, файл алгоритма поврежден.");
                }
            }

            return algs;
        }

        /// <summary>
        /// Reads only the name field at offset 0 with length 49, the same field GetAlgorithmHeader
        /// stores as Name, without parsing the rest of the file.
        /// </summary>
        public static string ReadAlgName(FileInfo file)
        {
            using (FileStream fs = file.OpenRead())
            {
                return DataUtils.getStr(fs, 0, 49);
            }
        }

        /// <summary>
        /// Parses one .alg file by path; exceptions are neither logged nor wrapped.
        /// </summary>
        public static Algorithm GetAlgorithm(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var helper = new ReaderHelper(fs);
                return helper.GetAlgorithm();
            }

        }

        /// <summary>
        /// Reads the header only, with no parameter records and no exception wrapping.
        /// </summary>
        public static AlgHeader GetAlgorithmHeader(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var helper = new ReaderHelper(fs);
                return helper.GetAlgorithmHeader();
            }
        }

        /// <summary>
        /// Takes the module number from the task queue path via DataUtils, then maps it to
        /// &lt;bdTbkPath&gt;/Mod/&lt;number&gt;.mod.
        /// </summary>
        public static string GetModulePathFromTaskPath(string taskQueuePath, string bdTbkPath)
        {
            string moduleNumber = DataUtils.GetModuleNumberFromTaskPath(taskQueuePath);
            return GetCorrectPath(bdTbkPath + @"/Mod/" + moduleNumber + ".mod");
        }

        /// <summary>
        /// Searches Alg and every subfolder for &lt;hex number&gt;.alg, so algorithm files may sit
        /// anywhere below it. The caller owns the returned stream and must dispose it.
        /// </summary>
        private static FileStream GetAlgFile(string filePath, short algNum)
        {
            var algPath = Directory.GetFiles(GetCorrectPath(filePath + @"/Alg/"), algNum.ShortToHex() + ".alg",
                SearchOption.AllDirectories);
            // Both failures throw BdTbkIOException, the type the description-based ReadAlgorithms
            // turns into a placeholder.
            if (algPath.Length == 0)
                throw new BdTbkIOException($"Не удалось найти файл алгоритма {algNum.ShortToHex()}.alg");
            if (algPath.Length > 1)
                throw new BdTbkIOException($"Найдено несколько файлов алгоритма {algNum.ShortToHex()}.alg");
            return new FileStream(algPath[0], FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Replaces the current object name, postfix included, with number(postfix).
        /// "...\1A2F(1).alg" with number "1A2F" and postfix 2 becomes "...\1A2F(2).alg", which is
        /// why GetObjPathWithPostfix can feed its own result back in.
        /// </summary>
        public static string GetUpdatedObjFilePath(string objNumber, string objFilePath, int postfix)
        {
            var objFileName = GetObjFileNameFromPath(objFilePath);
            objFilePath = objFilePath.Replace(objFileName, $"{objNumber}({postfix})");
            return objFilePath;
        }

        /// <summary>
        /// Sets the object name to objNumber with no postfix.
        /// </summary>
        public static string GetUpdatedObjFilePath(string objNumber, string objFilePath)
        {
            var objFileName = GetObjFileNameFromPath(objFilePath);
            if (objFileName == string.Empty)
            {
                // Fallback for names outside the hex pattern: it takes whatever precedes the
                // extension, so "...\Mod\draft.mod" with number "00A1" becomes "...\Mod\00A1.mod".
                // If this also finds nothing, the empty old value makes string.Replace throw
                // ArgumentException.
                objFileName = Regex.Match(objFilePath, @"(\\|\/)([^\\\/]*)\.(alg|mod|tsk)").Groups[2].Value;
                objFilePath = objFilePath.Replace(objFileName, $"{objNumber}");
                return objFilePath;
            }
            objFilePath = objFilePath.Replace(objFileName, $"{objNumber}");
            return objFilePath;
        }

        /// <summary>
        /// Returns an empty string when the path holds no four-hex-digit object name, since a
        /// failed match's groups have empty values.
        /// </summary>
        public static string GetObjFileNameFromPath(string objPath)
        {
            var match = Regex.Match(objPath, _objFileRegexPattern);
            return match.Groups[2].Value;
        }

        /// <summary>
        /// Finds a free path for objNumber: the plain name if no file exists there, otherwise
        /// number(1), number(2) and so on. The two starting paths are built identically, and one is
        /// kept for the postfix-0 return. If "1A2F.alg" and "1A2F(1).alg" both exist, the loop
        /// moves to postfix 2 and returns "1A2F(2).alg".
        /// </summary>
        public static string GetObjPathWithPostfix(string objPath, string objNumber)
        {
            var pathWithoutPostfix = GetUpdatedObjFilePath(objNumber, objPath);
            var pathWithPostfix = GetUpdatedObjFilePath(objNumber, objPath);
            var postfix = 0;
            while (postfix < 100)
            {
                if (File.Exists(pathWithPostfix))
                {
                    postfix++;
                    pathWithPostfix = GetUpdatedObjFilePath(objNumber, pathWithPostfix, postfix);
                }
                else
                {
                    return postfix == 0 ? pathWithoutPostfix : pathWithPostfix;
                }
            }
            // Reached only when postfix 99 is also taken. The loop ends at postfix 100 and returns
            // that path without checking whether it exists.
            return pathWithPostfix;
        }

        /// <summary>
        /// Collects every .mod file under bdPath, recursively, and maps each path to a module
        /// number through DataUtils, in the order Directory.GetFiles returns them.
        /// </summary>
        public static List<string> GetAllModuleNumbers(string bdPath)
        {
            var fileList = Directory.GetFiles(bdPath, "*.mod", SearchOption.AllDirectories);
            var ret = new List<string>(fileList.Length);
            ret.AddRange(fileList.Select(DataUtils.GetModuleNumberFromModulePath));
            return ret;
        }
    }
}
