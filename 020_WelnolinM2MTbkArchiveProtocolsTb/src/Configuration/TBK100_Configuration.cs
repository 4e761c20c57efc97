/*
 * Builds the list of archive parameters to read for one module, named by a hex string. The
 * module's task queue and description are read from a bd-tbk database folder and converted to a
 * project. The project's parameters are then matched by address against a JSON config file named
 * after the module. AddItemInfo turns each match into a Tbk100ItemInfo, loading an optional mask
 * file, and records the address in a list shared across the walk, so each address is added at most
 * once. WherePeriodeType then filters the built list by meter value type.
 */
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO.Converter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;

public class TBK100ConfigurationList
{
    public string ModuleDescription { get; set; }
    /// <summary>
    /// Matches on MeterValueType.Value rather than by reference, so separate instances carrying the
    /// same value count as equal. Returns a new list, which is empty when nothing matches; every
    /// item needs a non-null MeterValueType for the comparison to run.
    /// </summary>
    public List<Tbk100ItemInfo> WherePeriodeType(MeterValueType meterValueType)
    {
        List<Tbk100ItemInfo> lst = new();

        foreach (Tbk100ItemInfo item in TbkConfigurationList)
        {
            if (item.MeterValueType.Value == meterValueType.Value)
            {
                lst.Add(item);
            }
        }
        return lst;
    }
    public List<Tbk100ItemInfo> TbkConfigurationList { get; set; } = new List<Tbk100ItemInfo>();
}
/// <summary>
/// The constructors take their arguments in different orders: the first puts unit third, while the
/// last puts it fifth, after oldName and name. Only the second sets StrParamName, DataFormat and
/// Mask, and the others leave them null or zero; the last also leaves Description null.
/// </summary>
public class Tbk100ItemInfo
{
    public Tbk100ItemInfo(
            string adr, MeterValueType meterValueType, string unit,
            string oldName, string name, string description,
            int archiveDepth)
    {
        this.Adress = adr;
        this.MeterValueType = meterValueType;
        this.Name = name;
        this.OldName = oldName;
        this.Description = description;
        this.Unit = unit;
        this.ArchiveDepth = archiveDepth;
    }
    public Tbk100ItemInfo(
            string adr, MeterValueType meterValueType, string unit,
            string oldName, string name, string description,
            int archiveDepth,
            string paramName, byte dataFormat,
            Dictionary<string, string> mask)
    {
        this.Adress = adr;
        this.MeterValueType = meterValueType;
        this.Name = name;
        this.OldName = oldName;
        this.Description = description;
        this.Unit = unit;
        this.ArchiveDepth = archiveDepth;
        this.StrParamName = paramName;
        this.DataFormat = dataFormat;
        this.Mask = mask;
    }

    public Tbk100ItemInfo() { }

    public Tbk100ItemInfo(string address, MeterValueType meterValueType, string oldName, string name,
                          string unit, int archiveDepth)
    {
        Adress = address;
        MeterValueType = meterValueType;
        Name = name;
        OldName = oldName;
        Unit = unit;
        ArchiveDepth = archiveDepth;
    }
    public string Adress { get; set; }
    public MeterValueType MeterValueType { get; set; }
    public string OldName { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Unit { get; set; }
    public int ArchiveDepth { get; set; }

    public string StrParamName { get; set; }
    public byte DataFormat { get; set; }
    public Dictionary<string, string> Mask { get; set; }
}

public class Tbk100SupportedModules
{
    public static TBK100ConfigurationList GetConfigurationListWithoutDefault(string moduleHex)
    {
        TBK100ConfigurationList tbk100ConfigurationList = new TBK100ConfigurationList();
        TbkDispatcherConfiguration tbkDispatcherConfiguration = new TbkDispatcherConfiguration();
        List<Tbk100ItemInfo> parametrsList = new List<Tbk100ItemInfo>();
        List<string> alreadyExist = new List<string>();

        // An empty or missing configured path falls back to a folder named bd-tbk, relative to the
        // working directory.
        string path = string.IsNullOrEmpty(tbkDispatcherConfiguration.ConfigurationBdTbkPath) ? "bd-tbk" : tbkDispatcherConfiguration.ConfigurationBdTbkPath;

        // The task queue is read first because ReadModule and the converter both take it alongside
        // the module.
        TaskQueue taskQueue = BdTbkReader.ReadTaskQueue(path, moduleHex);
        Module module = BdTbkReader.ReadModule(path, moduleHex, taskQueue);
        Project project = TbkConverter.GetProject(taskQueue, module);

        // The config is a JSON object mapping a parameter address to a list of strings, read from
        // ReportsTemplates/Config/<moduleHex>.conf; a missing file throws here and is not caught.
        string file = File.ReadAllText(Path.Combine(".", "ReportsTemplates", "Config", moduleHex + ".conf"), Encoding.UTF8);
        Dictionary<string, List<string>> parametrsConfig = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(file);
        tbk100ConfigurationList.ModuleDescription = module.Header.Name;
        // Only top-level Table and Group entries are visited, and other group types are skipped. A
        // table is walked one level down, and each subgroup, not the table, is passed on, so the
        // subgroup's name becomes the description.
        foreach (IParamGroup par in project.ParamGroups)
        {
            if (par.GroupType == GroupType.Table)
            {
                foreach (IParamGroup pg in par.ParamGroups)
                    foreach (IValueParam param in pg.Parameters)
                        if (parametrsConfig.ContainsKey(param.Address) && !alreadyExist.Contains(param.Address))
                        {

                            // The first occurrence wins: if the same address appears in two table
                            // subgroups, only the first subgroup's name and array size are kept.
                            AddItemInfo(param, pg, alreadyExist, parametrsList, parametrsConfig);
                        }
            }
            else if (par.GroupType == GroupType.Group)
            {
                foreach (IValueParam param in par.Parameters)
                    if (parametrsConfig.ContainsKey(param.Address) && !alreadyExist.Contains(param.Address))
                    {
                        AddItemInfo(param, par, alreadyExist, parametrsList, parametrsConfig);
                    }
            }
        }
        tbk100ConfigurationList.TbkConfigurationList = parametrsList;

        return tbk100ConfigurationList;
    }
    public static void AddItemInfo(IValueParam param, IParamGroup paramGroup, List<string> alreadyExist, List<Tbk100ItemInfo> paramList, Dictionary<string, List<string>> parametrsConfig)
    {
        // Each config entry is read by position: index 0 is the value property name, 1 the period type as an
        // integer, 2 the mask file name. A non-numeric type skips the parameter entirely and
        // leaves it unmarked, so a later duplicate address is tried again.
        if (int.TryParse(parametrsConfig[param.Address][1], out int type))
        {
            // The mask file name comes from index 2 of the config entry. A missing file leaves the
            // mask empty, and read or parse errors are logged and swallowed with the same result.
            string pathMask = ".\\ReportsTemplates\\Masks\\" + parametrsConfig[param.Address][2];
            Dictionary<string, string> mask = new Dictionary<string, string>();
            try
            {
                if (File.Exists(pathMask))
                    mask = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(pathMask, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                NLogDebug.WriteLine(ex.Message);
                NLogDebug.WriteLine(ex.StackTrace);
            }
            // An empty or absent mask is stored as null rather than an empty dictionary, so
            // consumers must null-check Mask. Unit and old name are passed as empty strings; the
            // group name becomes the description and the array dimensions become the archive
            // depth.
            paramList.Add(new Tbk100ItemInfo(param.Address, MeterValueType.GetMeterValueTypeByValue(type), "", "", parametrsConfig[param.Address][0], paramGroup.Name, param.ArrayDimensions, param.Name, param.DataFormat, mask.Count > 0 ? mask : null));
            alreadyExist.Add(param.Address);
        }

    }
    /// <summary>
    /// Adds no default entries; it returns exactly what GetConfigurationListWithoutDefault builds.
    /// </summary>
    public static TBK100ConfigurationList GetConfigurationList(string moduleHex)
    {
        return GetConfigurationListWithoutDefault(moduleHex);
    }
}
