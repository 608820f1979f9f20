/*
 * Builds the per-file work list for one update pack by comparing the source folder's versions.txt
 * with the one in the target folder. CreateWorkData must run before the list is read: it clears
 * and refills UpdateWorkDataList, which UpdateTask later filters with IsUpdateTarget. ReadVersions
 * and WriteVersions share the "path,version" line format, so a file written after a copy reads
 * back on the next run.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UpdateCore
{
    /// <summary>
    /// Holds a pack's source and target folders and one work item per file that the source's
    /// versions.txt lists.
    /// </summary>
    public class UpdateManager
    {
        public const string VersionsFileName = "versions.txt";

        public readonly string DataDirectory;
        /// <summary>
        /// Stays empty until CreateWorkData gets a non-empty folder. UpdateTask puts the target's
        /// versions.txt in this folder.
        /// </summary>
        public string TargetDirectory { get; private set; } = string.Empty;
        public readonly List<UpdateWorkData> UpdateWorkDataList = new List<UpdateWorkData>();

        public UpdateManager(string dataDirectory)
        {
            DataDirectory = dataDirectory;
        }

        /// <summary>
        /// Rebuilds the work data for the target folder; an empty folder leaves it empty.
        /// </summary>
        public void CreateWorkData(string targetDirectory)
        {
            TargetDirectory = targetDirectory ?? string.Empty;
            // The list is cleared first, so a repeated call, or a call with an empty folder, keeps
            // no items from an earlier target.
            UpdateWorkDataList.Clear();
            if (string.IsNullOrEmpty(TargetDirectory))
            {
                return;
            }
            // A target without versions.txt gives an empty dictionary. Every source file then gets
            // a null installedVersion and counts as new.
            var installed = ReadVersions(Path.Combine(TargetDirectory, VersionsFileName));
            // Gives one item per distinct path in the source versions.txt. Paths listed only in
            // the target's file get no item.
            foreach (var x in ReadVersions(Path.Combine(DataDirectory, VersionsFileName)))
            {
                int installedVersion;
                var sourcePath = Path.Combine(DataDirectory, x.Key);
                UpdateWorkData workData = new UpdateWorkData
                {
                    path = x.Key,
                    version = x.Value,
                    installedVersion = installed.TryGetValue(x.Key, out installedVersion) ? installedVersion : (int?)null,
                    sourcePath = sourcePath,
                    targetPath = Path.Combine(TargetDirectory, x.Key),
                    fileSize = File.Exists(sourcePath) ? new FileInfo(sourcePath).Length : 0,
                };
                UpdateWorkDataList.Add(workData);
            }
        }

        /// <summary>
        /// Reads "relative/path,version" lines; a missing file gives an empty list. Paths use '/'
        /// whichever separator the file has.
        /// </summary>
        public static Dictionary<string, int> ReadVersions(string filePath)
        {
            var ret = new Dictionary<string, int>();
            if (!File.Exists(filePath))
            {
                return ret;
            }
            foreach (var line in File.ReadAllLines(filePath, Encoding.UTF8))
            {
                // LastIndexOf lets a path contain commas: "a,b.dat,3" gives key "a,b.dat" and
                // version 3. The check idx > 0 drops lines with no comma or with a comma at the
                // start, and a version that is not an integer drops the line too.
                var idx = line.LastIndexOf(',');
                int version;
                if (idx > 0 && int.TryParse(line.Substring(idx + 1).Trim(), out version))
                {
                    // The indexer overwrites instead of throwing, so a repeated path keeps its
                    // last version.
                    ret[line.Substring(0, idx).Trim().Replace('\\', '/')] = version;
                }
            }
            return ret;
        }

        public static void WriteVersions(string filePath, Dictionary<string, int> versions)
        {
            var lines = new List<string>();
            foreach (var x in versions)
            {
                lines.Add(x.Key + "," + x.Value);
            }
            // UTF8Encoding(false) writes no byte-order mark. Each line is written as key,value,
            // the same form ReadVersions parses.
            File.WriteAllLines(filePath, lines, new UTF8Encoding(false));
        }

        public class UpdateWorkData
        {
            public enum UpdateMode
            {
                CheckUpdate,
                SameVersion,
                Forced,
            }

            public string path;
            public int version;
            /// <summary>
            /// null while the target's versions.txt does not list the file.
            /// </summary>
            public int? installedVersion;
            public string sourcePath;
            public string targetPath;
            public long fileSize;

            public bool IsUpdateTarget(UpdateMode updateMode)
            {
                switch (updateMode)
                {
                    case UpdateMode.Forced:
                        return true;
                    case UpdateMode.SameVersion:
                        // SameVersion also recopies equal versions: installed 2 against source 2
                        // gives true, but installed 3 against source 2 still gives false. The null
                        // check comes first, so a file the target does not list is always a
                        // target.
                        return installedVersion == null || installedVersion <= version;
                    default:
                        return installedVersion == null || installedVersion < version;
                }
            }

            public string GetDialogText(UpdateMode updateMode)
            {
                var mark = Localize.GetText(IsUpdateTarget(updateMode) ? "更新" : "スキップ");
                // A file the target does not list shows "-". For example, installed 1 and source 2
                // under Forced gives "[更新] older.dat (1 -> 2)" in Japanese.
                var installed = installedVersion == null ? "-" : installedVersion.ToString();
                return "[" + mark + "] " + path + " (" + installed + " -> " + version + ")";
            }
        }
    }
}
