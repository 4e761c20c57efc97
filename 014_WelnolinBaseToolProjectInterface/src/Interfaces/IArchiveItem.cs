/*
 * Contract for one archive record: its index and date as text, plus a lookup of a stored value by
 * address.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using System;

namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IArchiveItem
    {
        string Index { get; set; }
        string Date { get; set; }

        IArchiveItemValue GetArchiveItemValue(string archiveItemAddress);
    }
}
