/*
 * Rebuilds a path with each component's name in the letter case stored on disk. It walks
 * recursively from the given entry up to the root, and for each component it asks the parent
 * directory for a matching entry and takes that entry's name. When a parent is missing or nothing
 * matches, the name is kept as given.
 */
using System;
using System.IO;
using System.Linq;

namespace Welnolin.Programs.Tbk.BdTbkIO
{
    public static class FileInfoExtensions
    {
        public static string GetFullNameWithCorrectCase(this FileSystemInfo fileOrFolder)
        {
            if (fileOrFolder == null)
            {
                throw new NullReferenceException();
            }
            return GetCorrectCaseOfParentFolder(fileOrFolder.FullName);
        }

        private static string GetCorrectCaseOfParentFolder(string fileOrFolder)
        {
            var parentFolder = Path.GetDirectoryName(fileOrFolder);
            var fileOrFolderName = Path.GetFileName(fileOrFolder);

            if (parentFolder == null)
            {
                // Path.GetDirectoryName returns null at a root, which ends the recursion. Trimming
                // the separators turns "c:\" into "c:", and the caller adds the separator back.
                // The root itself keeps its given case.
                var disk = fileOrFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                return disk;
            }

            if (Directory.Exists(parentFolder) && fileOrFolderName != string.Empty)
            {
                // The name is passed as a search pattern, and the first entry found supplies the
                // stored spelling. Example: "c:\DATA\report.TXT" becomes "c:\Data\Report.txt" when
                // those are the names on disk.
                var fileOrFolderWithCorrectName =
                    Directory.GetFileSystemEntries(parentFolder, fileOrFolderName).FirstOrDefault();
                if (fileOrFolderWithCorrectName != null)
                {
                    fileOrFolderName = Path.GetFileName(fileOrFolderWithCorrectName);
                }
            }
            return GetCorrectCaseOfParentFolder(parentFolder) + Path.DirectorySeparatorChar + fileOrFolderName;
        }
    }
}
