/*
 * Creates, opens and saves TBK projects as JSON files, and tracks whether the open project differs
 * from a stored snapshot. A project is built from a module template in the TBK database folder (BD
 * TBK), from a connected device, or from a saved .prj file. Each of these routes first builds an
 * empty project through GetEmptyProject and then fills it from the file or device data.
 * ConvertToProjectFileDTO is the one route from a project to its file form; it feeds both the
 * written files and the InitialProjectJson snapshot that the change checks compare against. The
 * TbkServiceConfiguration singleton is shared state: its ProjectPath, DeviceAddress, ComSpeed and
 * AutoReadValues seed the dialogs and are rewritten when projects are opened, saved or attached.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BdTbkIO.Exceptions;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Exceptions;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO.Converter;

using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkService.TbkProjectIO
{
    /// <summary>
    /// Moves projects between their in-memory form, JSON files and the TBK database, and keeps a
    /// serialized snapshot for change detection.
    /// </summary>
    public class ProjectManager : IProjectManager
    {
        /// <summary>
        /// Конфигурация текущей службы работы с ТБК.
        /// </summary>
        private readonly TbkServiceConfiguration tbkServiceConfiguration
            = TbkServiceConfiguration.GetInstance();
        /// <summary>
        /// Snapshot of the last created, opened, saved or workspace-loaded project as JSON. It
        /// stays null until SaveInitialProject receives a non-null project.
        /// </summary>
        private string InitialProjectJson { get; set; }

        /// <summary>
        /// Builds the project from the device and takes its snapshot. If ProjectPath names an
        /// existing file, it is cut back to that file's folder, so the new project is not tied to
        /// the previously open file.
        /// </summary>
        public IProject CreateNewProjectFromDevice(object device)
        {
            IProject project = CreateNewDeatachedProjectFromDevice(device);
            SaveInitialProject(project);
            if (project != null)
            {
                this.CleanProjetPathInSettings();
            }

            return project;
        }

        /// <summary>
        /// Serializes the project exactly as the snapshot was serialized and compares the two
        /// strings, so any field that ConvertToProjectFileDTO writes counts as a change.
        /// </summary>
        public bool IsProjectChanged(IProject potentiallyChangedProject)
        {
            string projectFileName = tbkServiceConfiguration.ProjectPath;

            // The cast requires the concrete Project type; any other IProject implementation
            // throws InvalidCastException here.
            string current = JsonSerializer.Serialize(ConvertToProjectFileDTO((Project)potentiallyChangedProject));

            if (this.InitialProjectJson != null && current != null)
            {
                // The access filter is removed from both strings, so changing only the filter does
                // not mark the project as changed. For example, "ParamAccessFilter":2 becomes an
                // empty string on each side. The pattern takes exactly one digit after the colon.
                string pattern = "\"ParamAccessFilter\":(\\d)";
                string replacement = "";
                string initialWithNoAccessFilter = Regex.Replace(this.InitialProjectJson, pattern, replacement);
                string currentWithNoAccessFilter = Regex.Replace(current, pattern, replacement);
                return initialWithNoAccessFilter != currentWithNoAccessFilter;
            }

            // Reached when no snapshot exists. JsonSerializer.Serialize always returns a string,
            // so a null snapshot makes the project count as changed.
            return (this.InitialProjectJson != current);
        }

        /// <summary>
        /// Looks only at the graph positions stored under "address:ShortTaskName" keys. It requires
        /// a snapshot: deserializing a null InitialProjectJson throws.
        /// </summary>
        public bool IsWorkspaceNotChanged(IProject potentiallyChangedProject)
        {
            ProjectFileDTO current = ConvertToProjectFileDTO((Project)potentiallyChangedProject);
            ProjectFileDTO initial = JsonSerializer.Deserialize<ProjectFileDTO>(this.InitialProjectJson);
            // With an empty snapshot map, each current value is passed through bool.Parse, and any
            // value parsed as true counts as a change.
            if (initial.ParamAddressToSelectedMap.Count == 0)
            {
                foreach (var item in current.ParamAddressToSelectedMap.Values)
                {
                    if (bool.Parse(item))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Each current key is read from the snapshot with the indexer, so the snapshot
                // must hold every current key; a missing key throws KeyNotFoundException.
                foreach (var item in current.ParamAddressToSelectedMap.Keys)
                {
                    if (current.ParamAddressToSelectedMap[item] != initial.ParamAddressToSelectedMap[item])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Null is ignored and leaves the previous snapshot in place.
        /// </summary>
        public void SaveInitialProject(IProject project)
        {
            if (project == null)
            {
                return;
            }

            ProjectFileDTO projectDTO = ConvertToProjectFileDTO((Project)project);
            InitialProjectJson = JsonSerializer.Serialize(projectDTO);
        }

        /// <summary>
        /// A new project is made from a module template of the BD folder.
        /// </summary>
        public IProject CreateNewProject()
        {
            return CreateNewProjectFromTemplate();
        }

        /// <summary>
        /// Lets the user pick a module file and takes the module number from its name. The greedy
        /// ".*" makes the group capture the last four hex characters before ".mod", so
        /// "X\MOD\ab12.mod" gives "ab12". The match is case-sensitive on ".mod". Cancel returns
        /// null, and a name without a match throws.
        /// </summary>
        public IProject CreateNewProjectFromTemplate()
        {
            CommonOpenFileDialog userFileNameDialog = CreateNewProjectFromTemplateDialog();

            if (userFileNameDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string userFileName = userFileNameDialog.FileName;
                string moduleNumberPattern = ".*([0-9a-fA-F]{4})\\.mod";
                MatchCollection matches = Regex.Matches(userFileName, moduleNumberPattern);
                if (matches.Count == 1 && matches[0].Groups.Count == 2)
                {
                    string moduleNumber = matches[0].Groups[1].Value;
                    // No serial number is known here, so the project name starts with "SN_*".
                    Project project = GetEmptyProject(moduleNumber, null, tbkServiceConfiguration.BDTbkPath);
                    this.CleanProjetPathInSettings();

                    return project;
                }
                throw new Exception($"Название файла модуля {userFileName} не соответсвует шаблону для названий модулей из БД ТБК");
            }
            return null;
        }

        /// <summary>
        /// The snapshot is taken right after loading, so a freshly opened project does not count as
        /// changed.
        /// </summary>
        public IProject OpenProject()
        {
            CommonOpenFileDialog userFileNameDialog = CreateOpenProjectDialog();

            if (userFileNameDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string fileName = userFileNameDialog.FileName;
                IProject project = this.OpenProject(fileName);
                SaveInitialProject(project);

                return project;
            }
            return null;
        }

        /// <summary>
        /// The order is: write the file, point the configuration at the new FileName, then
        /// re-snapshot, so IsProjectChanged returns false right after saving. Cancel changes
        /// nothing.
        /// </summary>
        public bool SaveProject(IProject project)
        {
            if (SaveDeatachedProject(project))
            {
                AtacheProject(project);
                SaveInitialProject(project);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the configured BD TBK path. Every exception is logged and shown to the user, and
        /// the method then returns null.
        /// </summary>
        public IProject OpenProject(string fileName)
        {
            try
            {
                return OpenProjectWithoutExceptionHandlingForTbkService(fileName, this.tbkServiceConfiguration.BDTbkPath);
            }
            catch (Exception exc)
            {
                NLogDebug.WriteLine("Error OpenProject exception:  " + exc.Message);
                NLogDebug.WriteLine(exc.StackTrace);

                // BdTbkPathException comes from GetEmptyProject on I/O or database read errors,
                // and its message gets a prefix asking the user to check the database.
                if (exc is BdTbkPathException)
                {
                    ShowErrorDialog("Проверьте БД ТБК." + exc.Message);
                }
                else
                {
                    ShowErrorDialog(exc.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the overload above, but with a caller-supplied database path.
        /// </summary>
        public IProject OpenProject(string fileName, string bdTbkPath)
        {
            try
            {
                return OpenProjectWithoutExceptionHandlingForTbkService(fileName, bdTbkPath);
            }
            catch (Exception exc)
            {
                NLogDebug.WriteLine("Error OpenProject exception:  " + exc.Message);
                NLogDebug.WriteLine(exc.StackTrace);

                if (exc is BdTbkPathException)
                {
                    ShowErrorDialog("Проверьте БД ТБК." + exc.Message);
                }
                else
                {
                    ShowErrorDialog(exc.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns only the deserialized file content without building a project, or null when the
        /// file does not exist.
        /// </summary>
        public ProjectFileDTO OpenFileProject(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            string fileJson = File.ReadAllText(fileName, Encoding.UTF8);

            return JsonSerializer.Deserialize<ProjectFileDTO>(fileJson);
        }

        /// <summary>
        /// A missing file returns null. The JSON holds only values and graph positions, and
        /// parameter structure comes from the database template for the stored ModuleName.
        /// </summary>
        public IProject OpenProjectWithoutExceptionHandlingForTbkService(string fileName, string bdTbkPath)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            string fileJson = File.ReadAllText(fileName, Encoding.UTF8);

            ProjectFileDTO projectFile = JsonSerializer.Deserialize<ProjectFileDTO>(fileJson);
            string moduleName = projectFile.ModuleName;

            // The template supplies every parameter, and FillProject overlays only the addresses
            // present in the file; the rest keep their template values.
            Project project = GetEmptyProject(moduleName, projectFile.SerialNumber, bdTbkPath);
            FillProject(project, projectFile);

            // This also updates the connection settings and may ask about disabling auto reading;
            // OpenProjectWithoutExceptionHandling leaves the configuration untouched. The file name
            // is set first, so that the configuration keeps the project's path.
            project.FileName = fileName;
            UpdateTbkServiceConfig(projectFile, project, fileName);

            return project;
        }

        /// <summary>
        /// Same loading steps as above, without the configuration update and without the auto-read
        /// question.
        /// </summary>
        public IProject OpenProjectWithoutExceptionHandling(string fileName, string bdTbkPath)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            string fileJson = File.ReadAllText(fileName, Encoding.UTF8);

            ProjectFileDTO projectFile = JsonSerializer.Deserialize<ProjectFileDTO>(fileJson);
            string moduleName = projectFile.ModuleName;

            Project project = GetEmptyProject(moduleName, projectFile.SerialNumber, bdTbkPath);
            FillProject(project, projectFile);

            project.FileName = fileName;

            return project;
        }

        /// <summary>
        /// Stores the project path, device address and port speed taken from the file, then
        /// attaches the project.
        /// </summary>
        private void UpdateTbkServiceConfig(ProjectFileDTO projectFile, Project project, string projectFileName)
        {
            this.tbkServiceConfiguration.ProjectPath = projectFileName;

            int deviceAddress = 1;
            // int.TryParse sets the out value to 0 on failure, so the initializer alone would not
            // keep the default; the branch restores 1. For example, NetworkAddress "abc" or null
            // gives 1.
            if (!int.TryParse(projectFile.NetworkAddress, out deviceAddress))
            {
                deviceAddress = 1;
            }

            this.tbkServiceConfiguration.DeviceAddress = deviceAddress;

            int comSpeed = 9600;
            // Same default handling: an unparsable ComSpeed gives 9600.
            if (!int.TryParse(projectFile.ComSpeed, out comSpeed))
            {
                comSpeed = 9600;
            }

            this.tbkServiceConfiguration.ComSpeed = comSpeed;

            // Asks about auto reading, then calls AtacheProject, which sets ProjectPath from
            // project.FileName.
            this.OpenProject((IProject)project);
        }

        /// <summary>
        /// Reads the module number (F000), serial number (F001) and series (F040) from the device
        /// and builds a project from the matching template. It either returns a project or throws
        /// DeviceCommunicationException.
        /// </summary>
        public IProject CreateNewDeatachedProjectFromDevice(object device)
        {
            TbkDevice tbkDevice = (TbkDevice)device;

            byte[] moduleNumber = tbkDevice.ReadValue("F000");

            // Hot fix. первое чтение возвращает пустой буфер.
            if (moduleNumber.Length != 2)
            {
                moduleNumber = tbkDevice.ReadValue("F000");
            }

            // After the retry, anything other than exactly two bytes is a communication failure.
            if (moduleNumber.Length == 2)
            {
                // The bytes are reversed before hex conversion; for example, bytes A3 01 are
                // converted in the order 01 A3.
                string moduleNumberHexString = Utils.BytesToHex(moduleNumber.Reverse().ToArray());
                string serialNumber = Utils.BytesToHex(tbkDevice.ReadValue("F001").Reverse().ToArray());
                // The serial number is read before the template is built, so the project name
                // includes it.
                Project project = GetEmptyProject(moduleNumberHexString, serialNumber, tbkServiceConfiguration.BDTbkPath);

                string seriesHexString = Utils.BytesToHex(tbkDevice.ReadValue("F040").Reverse().ToArray());

                project.ModuleName = moduleNumberHexString;
                project.SerialNumber = serialNumber;
                project.Series = seriesHexString;
                // DeviceAddress is read from the static TbkDevice member. Only a "yes" answer
                // changes the shared AutoReadValues setting.
                if (tbkServiceConfiguration.AutoReadValues && TbkDevice.DeviceAddress == 255)
                {
                    if (AskYesNo("Устройство имеет широковещательный сетевой адрес и это приводит к значительным задержкам во время обмена данными. Отключить автоматическое чтение значений параметров?", "Оптимизация количества операций обмена"))
                    {
                        this.tbkServiceConfiguration.AutoReadValues = false;
                    }
                }
                return project;
            }
            else
            {
                throw new DeviceCommunicationException();
            }
        }

        #region Dialogs.
        /// <summary>
        /// The dialog starts in the database folder, or in its "MOD" subfolder when that subfolder
        /// exists. Any exception is logged and the dialog is returned as it is.
        /// </summary>
        private CommonOpenFileDialog CreateNewProjectFromTemplateDialog()
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            try
            {
                string databasePath = this.tbkServiceConfiguration.BDTbkPath;

                try
                {
                    // If the path cannot be made absolute, the error is logged and the configured
                    // string is used as it is.
                    databasePath = Path.GetFullPath(this.tbkServiceConfiguration.BDTbkPath);
                }
                catch (Exception e)
                {
                    NLogDebug.Write(e.Message);
                    NLogDebug.Write(e.StackTrace);
                }

                dialog.InitialDirectory = databasePath;
                // For example, "C:\BD" gives "C:\BD\MOD".
                string modulesDefaultDirPath = databasePath + Path.DirectorySeparatorChar + "MOD";
                if (System.IO.Directory.Exists(modulesDefaultDirPath))
                {
                    dialog.InitialDirectory = modulesDefaultDirPath;
                }
                else
                {
                    dialog.InitialDirectory = databasePath;
                }
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("OpenProject exception:  " + e.Message);
            }
            return dialog;
        }

        /// <summary>
        /// When ProjectPath names an existing file, it is replaced by that file's folder, for
        /// example "C:\p\a.prj" becomes "C:\p". A folder or a missing path is left unchanged.
        /// </summary>
        private void CleanProjetPathInSettings()
        {
            if (File.Exists(tbkServiceConfiguration.ProjectPath))
            {
                tbkServiceConfiguration.ProjectPath = Path.GetDirectoryName(tbkServiceConfiguration.ProjectPath);
            }
        }

        /// <summary>
        /// Starts the dialog in ProjectPath if that is a folder, otherwise in its parent folder.
        /// GetAttributes throws on a missing or empty path; that is logged and the dialog keeps its
        /// default folder.
        /// </summary>
        private CommonOpenFileDialog CreateOpenProjectDialog()
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            try
            {
                string projectPath = this.tbkServiceConfiguration.ProjectPath;

                if ((File.GetAttributes(projectPath) & FileAttributes.Directory)
                         == FileAttributes.Directory)
                {
                    dialog.InitialDirectory = projectPath;
                }
                else
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(projectPath);
                }
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("OpenProject exception:  " + e.Message);
            }
            return dialog;
        }
        #endregion

        #region Deserialization
        /// <summary>
        /// Copies header fields and the archive map from the file, then decodes each parameter's
        /// hex value and graph position. A decoding failure is logged and leaves that parameter's
        /// template value.
        /// </summary>
        private void FillProject(Project project, ProjectFileDTO projectFile)
        {
            project.ParamAccessFilter = projectFile.ParamAccessFilter;
            project.SerialNumber = projectFile.SerialNumber;
            project.Series = projectFile.Series;
            // This assignment must come before FillModuleToArchiveItems, which walks the project's
            // map.
            project.TypeToDateToArchiveItemsMap = projectFile.TypeToDateToArchiveItemsMap;

            FillModuleToArchiveItems(project, projectFile);
            foreach (IParamGroup paramGroup in project.ParamGroups)
            {
                foreach (IValueParam param in paramGroup.Parameters)
                {
                    if (param.IsIndexArray)
                    {
                        if (projectFile.ParamAddressToValueMap.ContainsKey(param.Address))
                        {
                            try
                            {
                                // Index arrays are stored as comma-separated hex rows.
                                param.IndexArrayValue = Utils.HexToTwoDimensionsBytesArray(
                                                        projectFile.ParamAddressToValueMap[param.Address],
                                                        ',');

                                // Short hex index arrays join all rows into Value; the others take
                                // the first row, and an empty array leaves Value unchanged.
                                if (param.IsShortHexIndexArray)
                                {
                                    param.Value = Utils.Combine(param.IndexArrayValue);
                                }
                                else if ((param.IndexArrayValue.Length) > 0)
                                {
                                    param.Value = param.IndexArrayValue[0];
                                }
                            }
                            catch (Exception e)
                            {
                                NLogDebug.WriteLine(e.Message);
                                NLogDebug.WriteLine(e.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        if (projectFile.ParamAddressToValueMap.ContainsKey(param.Address))
                        {
                            try
                            {
                                param.Value = Utils.HexToBytes(projectFile.ParamAddressToValueMap[param.Address]);
                            }
                            catch (Exception e)
                            {
                                NLogDebug.WriteLine(e.Message);
                                NLogDebug.WriteLine(e.StackTrace);
                            }
                        }
                    }

                    // Graph positions are keyed by address plus task name; for example, address
                    // F010 with task T1 gives "F010:T1". This keeps entries separate when the same
                    // address appears in several tasks.
                    if (projectFile.ParamAddressToSelectedMap.ContainsKey($"{param.Address}:{param.ShortTaskName}"))
                    {
                        // An unparsable entry leaves the parameter off the charts (127).
                        sbyte position;
                        if (!sbyte.TryParse(projectFile.ParamAddressToSelectedMap[$"{param.Address}:{param.ShortTaskName}"], out position)) position = 127;
                        param.PositionInGraph = position;
                    }
                }
            }
        }

        /// <summary>
        /// Связывает элементы архива с именем модуля.
        /// </summary>
        /// <param name="project">Проект с архивными элементами, сопоставленными с типами параметров.</param>
        /// <param name="projectFile">Проект, загруженный из файла.</param>
        private void FillModuleToArchiveItems(Project project, ProjectFileDTO projectFile)
        {
            // Only archive items without a module name get the file's ModuleName; items that
            // already have one keep it. The typed foreach casts each item to the concrete
            // ArchiveItem.
            foreach (var dateToArchiveItems in project.TypeToDateToArchiveItemsMap.Values)
            {
                foreach (Programs.Tbk.TbkService.TbkProject.DTO.ArchiveItem archiveItem in dateToArchiveItems.Values)
                {
                    if (archiveItem.ModuleName == null)
                    {
                        archiveItem.ModuleName = projectFile.ModuleName;
                    }
                }
            }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Writes the project and the current connection settings (speed and address, as strings)
        /// to a .prj file chosen by the user, and records the chosen FileName. ProjectPath and the
        /// snapshot are left to SaveProject.
        /// </summary>
        public bool SaveDeatachedProject(IProject project)
        {
            SaveFileDialog dialog = CreateSaveProjectDialog(project);
            dialog.Filter = "Tbk Project file (*.prj)|*.prj";
            // ShowDialog returns bool?; a null result is treated as cancel.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                ProjectFileDTO projectFileDTO = ConvertToProjectFileDTO((Project)project);
                projectFileDTO.ComSpeed = tbkServiceConfiguration.ComSpeed.ToString();
                projectFileDTO.NetworkAddress = tbkServiceConfiguration.DeviceAddress.ToString();
                string json = JsonSerializer.Serialize(projectFileDTO);
                File.WriteAllText(dialog.FileName, json);
                ((Project)project).FileName = dialog.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A workspace keeps module identity, access filter and graph positions, but drops the
        /// archive and value maps. It does not change FileName, ProjectPath or the snapshot.
        /// </summary>
        public bool SaveWorkspace(IProject project)
        {
            SaveFileDialog dialog = CreateSaveProjectDialog(project);
            dialog.Filter = "Tbk Workspace file (*.wsp)|*.wsp";
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                ProjectFileDTO projectFileDTO = ConvertToProjectFileDTO((Project)project);
                projectFileDTO.TypeToDateToArchiveItemsMap = null;
                projectFileDTO.ParamAddressToValueMap = null;

                string json = JsonSerializer.Serialize(projectFileDTO);

                File.WriteAllText(dialog.FileName, json);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies only graph positions from a chosen file to the open project, after confirming
        /// when the module types differ. Then it re-snapshots, so loading a workspace does not
        /// count as a project change.
        /// </summary>
        public bool LoadWorkspace(IProject project)
        {
            CommonOpenFileDialog dialog = CreateOpenProjectDialog();
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string fileName = dialog.FileName;
                if (!File.Exists(fileName))
                {
                    return false;
                }

                string fileJson = File.ReadAllText(fileName, Encoding.UTF8);

                ProjectFileDTO projectFile = JsonSerializer.Deserialize<ProjectFileDTO>(fileJson);
                // The "No" answer aborts without changing the project; "Yes" applies positions for
                // any keys that match.
                if (projectFile.ModuleName != project.ModuleName)
                {
                    if (MessageBox.Show(
                        $"Тип модуля устройства ({project.ModuleName}) и рабочего стола ({projectFile.ModuleName}) не совпадают." +
                        $"Всё равно загрузить этот рабочий стол?",
                        "Несовпадение типов модулей",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        return false;
                    }
                }

                foreach (IParamGroup paramGroup in project.ParamGroups)
                {
                    foreach (IValueParam param in paramGroup.Parameters)
                    {
                        if (projectFile.ParamAddressToSelectedMap.ContainsKey($"{param.Address}:{param.ShortTaskName}"))
                        {
                            sbyte position;
                            // As in FillProject, an unparsable entry gives position 127.
                            if (!sbyte.TryParse(projectFile.ParamAddressToSelectedMap[$"{param.Address}:{param.ShortTaskName}"], out position)) position = 127;
                            param.PositionInGraph = position;
                        }
                    }
                }
                SaveInitialProject(project);
                return true;
            }
            return false;
        }

        /// <summary>
        /// First cuts ProjectPath back to its folder, then points it at the project's own file when
        /// the project has one. An unsaved project leaves only the folder.
        /// </summary>
        public void AtacheProject(IProject project)
        {
            this.CleanProjetPathInSettings();
            if (!string.IsNullOrEmpty(((Project)project).FileName))
            {
                tbkServiceConfiguration.ProjectPath = ((Project)project).FileName;
            }
        }

        /// <summary>
        /// Seeds the start folder the same way as the open dialog and pre-fills the project's file
        /// name. If GetAttributes throws, the file name is not pre-filled either, because it is set
        /// inside the same try.
        /// </summary>
        private SaveFileDialog CreateSaveProjectDialog(IProject project)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            try
            {
                string projectPath = tbkServiceConfiguration.ProjectPath;

                if ((File.GetAttributes(projectPath) & FileAttributes.Directory)
                         == FileAttributes.Directory)
                {
                    dialog.InitialDirectory = projectPath;
                }
                else
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(projectPath);
                }

                if (((Project)project).FileName != null)
                {
                    dialog.FileName = ((Project)project).FileName;
                }
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("SaveProject exception:  " + e.Message);
            }
            return dialog;
        }

        private void ShowErrorDialog(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// The question is kept apart from the methods that ask it, so that they run where WPF is
        /// not loaded.
        /// </summary>
        private bool AskYesNo(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// When auto reading is on, asks whether to turn it off before the opened values can be
        /// replaced by device reads, then attaches the project.
        /// </summary>
        public void OpenProject(IProject project)
        {
            if (tbkServiceConfiguration.AutoReadValues)
            {
                if (AskYesNo("Отключить автоматическое чтение значений параметров?", "Вы рискуете перезаписать ранее сохранённую информацию"))
                {
                    this.tbkServiceConfiguration.AutoReadValues = false;
                }
            }

            AtacheProject(project);
        }

        /// <summary>
        /// Builds the file form of a project: header fields, the archive map, hex values by
        /// address, and graph positions by "address:ShortTaskName".
        /// </summary>
        public ProjectFileDTO ConvertToProjectFileDTO(Project project)
        {
            ProjectFileDTO projectFile = new ProjectFileDTO();
            projectFile.ModuleName = project.ModuleName;
            projectFile.SerialNumber = project.SerialNumber;
            projectFile.Series = project.Series;
            projectFile.ParamAccessFilter = project.ParamAccessFilter;
            projectFile.TypeToDateToArchiveItemsMap = project.TypeToDateToArchiveItemsMap;

            foreach (IParamGroup paramGroup in project.ParamGroups)
            {
                foreach (IValueParam param in paramGroup.Parameters)
                {
                    // These two addresses are never written, so FillProject never restores them
                    // and they keep their template values.
                    if (param.Address == "F02F" || param.Address == "F02E")
                    {
                        continue;
                    }

                    // An index array with no rows falls through to the plain Value branch.
                    if (param.IsIndexArray && (param.IndexArrayValue.Length > 0))
                    {
                        // The first parameter with a given address wins; later duplicates in other
                        // groups are skipped.
                        if (!projectFile.ParamAddressToValueMap.ContainsKey(param.Address))
                        {
                            projectFile.ParamAddressToValueMap.Add(param.Address, Utils.TwoDimensionsBytesArrayToHex(param.IndexArrayValue, ','));
                        }
                    }
                    else if (param.Value.Length > 0)
                    {
                        if (!projectFile.ParamAddressToValueMap.ContainsKey(param.Address))
                        {
                            projectFile.ParamAddressToValueMap.Add(param.Address, Utils.BytesToHex(param.Value));
                        }
                    }

                    // A graph position is written for every parameter not skipped above, whether
                    // or not it has a value.
                    if (!projectFile.ParamAddressToSelectedMap.ContainsKey($"{param.Address}:{param.ShortTaskName}"))
                    {
                        projectFile.ParamAddressToSelectedMap.Add($"{param.Address}:{param.ShortTaskName}", param.PositionInGraph.ToString());
                    }
                }
            }

            return projectFile;
        }
        #endregion

        #region Conversion.

        /// <summary>
        /// Copies the two-level map while casting each IArchiveItem to ArchiveItem; any other
        /// implementation throws InvalidCastException.
        /// </summary>
        private Dictionary<string, Dictionary<string, ArchiveItem>> Map(Dictionary<string, Dictionary<string, IArchiveItem>> source)
        {
            Dictionary<string, Dictionary<string, ArchiveItem>> target = new Dictionary<string, Dictionary<string, ArchiveItem>>();
            foreach (string firstKey in source.Keys)
            {
                if (!target.ContainsKey(firstKey))
                {
                    target.Add(firstKey, new Dictionary<string, ArchiveItem>());
                }
                foreach (string secondKey in source[firstKey].Keys)
                {
                    if (!target[firstKey].ContainsKey(secondKey))
                    {
                        target[firstKey].Add(secondKey, (ArchiveItem)source[firstKey][secondKey]);
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Copies the two-level map into one typed on the interface; the items themselves are not
        /// cloned.
        /// </summary>
        private Dictionary<string, Dictionary<string, IArchiveItem>> Map(Dictionary<string, Dictionary<string, ArchiveItem>> source)
        {
            Dictionary<string, Dictionary<string, IArchiveItem>> target = new Dictionary<string, Dictionary<string, IArchiveItem>>();
            foreach (string firstKey in source.Keys)
            {
                if (!target.ContainsKey(firstKey))
                {
                    target.Add(firstKey, new Dictionary<string, IArchiveItem>());
                }
                foreach (string secondKey in source[firstKey].Keys)
                {
                    if (!target[firstKey].ContainsKey(secondKey))
                    {
                        target[firstKey].Add(secondKey, source[firstKey][secondKey]);
                    }
                }
            }

            return target;
        }
        #endregion

        /// <summary>
        /// Reads the task queue and then the module description for the module number from the
        /// database, converts them to a project, names it, and publishes the module name to the
        /// ServiceResolver singleton. I/O and BdTbkIOException errors become BdTbkPathException;
        /// any other error becomes BdTbkException with the original error as inner exception.
        /// </summary>
        private Project GetEmptyProject(string moduleNumber, string serialNumber, string bdTbkPath)
        {
            try
            {
                TaskQueue taskQueue = BdTbkReader.ReadTaskQueue(bdTbkPath, moduleNumber);
                Module moduleFromBdTbk = BdTbkReader.ReadModule(bdTbkPath, moduleNumber, taskQueue);
                Project project = TbkConverter.GetProject(taskQueue, moduleFromBdTbk);

                project.ModuleName = moduleNumber;
                // For example, serial "0012", module "01A3" and header name "ABC" give
                // "SN_0012/01A3(ABC)".
                project.Name = this.ConcateDeviceName(serialNumber, moduleNumber, moduleFromBdTbk?.Header?.Name);

                ServiceResolver.GetInstance().TbkServiceInfo.CurrentModuleName = project.ModuleName;

                return project;
            }
            catch (IOException ioe)
            {
                NLogDebug.WriteLine(ioe.Message);
                NLogDebug.WriteLine(ioe.StackTrace);
                throw new BdTbkPathException(ioe.Message);
            }
            catch (BdTbkIOException bie)
            {
                NLogDebug.WriteLine(bie.Message);
                NLogDebug.WriteLine(bie.StackTrace);
                throw new BdTbkPathException(bie.Message);
            }
            catch (Exception exc)
            {
                NLogDebug.WriteLine(exc.Message);
                NLogDebug.WriteLine(exc.StackTrace);
                throw new BdTbkException($"{exc.Message}", exc);
            }
        }

        /// <summary>
        /// Produces "SN_&lt;serial&gt;/&lt;module&gt;" without the parenthesized name; a null
        /// serial gives "*".
        /// </summary>
        private string ConcateDeviceName(string serialNumber, string moduleName)
        {
            if (serialNumber == null)
            {
                serialNumber = "*";
            }

            return $"SN_{serialNumber}/{moduleName}";
        }

        private string ConcateDeviceName(string serialNumber, string moduleNumber, string moduleName)
        {
            if (serialNumber == null)
            {
                serialNumber = "*";
            }

            return $"SN_{serialNumber}/{moduleNumber}({moduleName ?? string.Empty})";
        }
    }
}
