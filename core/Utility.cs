using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UpdaterCsCore
{
    public static class Utility
    {
        /// <summary>
        /// Splits on blanks. A double-quoted part is one item without its quotes; e.g.
        /// -workDirectory "/a b" -tmpcall yes gives 4 items.
        /// </summary>
        public static List<string> CommandLineSplit(string commandLine)
        {
            var ret = new List<string>();
            var item = new StringBuilder();
            bool inQuote = false;
            bool hasItem = false;
            foreach (var c in commandLine ?? string.Empty)
            {
                if (c == '"')
                {
                    inQuote = !inQuote;
                    hasItem = true;
                }
                else if (!inQuote && char.IsWhiteSpace(c))
                {
                    if (hasItem)
                    {
                        ret.Add(item.ToString());
                        item.Clear();
                        hasItem = false;
                    }
                }
                else
                {
                    item.Append(c);
                    hasItem = true;
                }
            }
            if (hasItem)
            {
                ret.Add(item.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Returns the item after name, or null when name is absent or last.
        /// </summary>
        public static string GetCommandLineParameter(List<string> commandLine, string name)
        {
            var idx = commandLine.IndexOf(name);
            if (idx == -1 || idx + 1 >= commandLine.Count)
            {
                return null;
            }
            return commandLine[idx + 1];
        }

        public static bool ExistsCommandLineParameter(List<string> commandLine, string name)
        {
            return commandLine.Contains(name);
        }

        /// <summary>
        /// Copies the file, overwriting, into directoryName under the temp folder ("" is the temp
        /// folder itself). Returns the copy's full path, or an empty string when the copy fails.
        /// </summary>
        public static string CopyFileToTmp(string filePath, string directoryName)
        {
            try
            {
                var directory = Path.Combine(Path.GetTempPath(), directoryName);
                Directory.CreateDirectory(directory);
                var destPath = Path.GetFullPath(Path.Combine(directory, Path.GetFileName(filePath)));
                File.Copy(filePath, destPath, true);
                return destPath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
