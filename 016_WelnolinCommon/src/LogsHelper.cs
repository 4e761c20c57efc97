/*
 * Decides whether logging is on by reading the appSettings of the application's config file, which
 * is reloaded on every call.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Welnolin.Common
{
    public static class LogsHelper
    {
        public static bool LogsNeeded()
        {
            var xml = XDocument.Load((string)AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE"));
            var elements = xml.Element("configuration").Element("appSettings").Elements().ToList();
            // To parse app.config
            foreach (var element in elements)
            {
                // Only add entries keyed LogsRequired count. One whose value isn't a bool is
                // skipped, and with no usable entry logging stays on.
                if (element.Name != "add" || element.Attribute("key").Value != "LogsRequired") continue;
                if (bool.TryParse(element.Attribute("value").Value, out var logsNeeded))
                {
                    return logsNeeded;
                }
            }

            return true;
        }
    }
}
