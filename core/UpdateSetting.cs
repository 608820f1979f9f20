/*
 * Parses UpdateSetting.ini with a small line reader and turns each usable section into an
 * UpdatePack. A first pass collects sections and their key=value pairs in file order. A second
 * pass validates each section, reads its readme and optional target folder, and groups the packs
 * under their Title. Each section's position goes into settingIndex, which SortUpdatePackList uses
 * to restore file order. Validation problems go to showError, one message each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UpdateCore
{
    /// <summary>
    /// Reads UpdateSetting.ini from the work directory: one section per update pack, in order.
    /// </summary>
    public static class UpdateSetting
    {
        public const string SettingFileName = "UpdateSetting.ini";

        /// <summary>
        /// A section is skipped when any of these keys is absent or empty. Language, UpdateMode,
        /// Readme and TargetDirectory are optional.
        /// </summary>
        private static readonly string[] requiredKeys = { "Title", "ApplicationName", "CheckExistenceFileName", "DataDirectory" };

        /// <summary>
        /// One entry per Title in order of first appearance, its packs in section order. A file or
        /// section that can't be used is reported through showError and left out.
        /// </summary>
        public static IReadOnlyDictionary<string, List<UpdatePack>> LoadSetting(string workDirectory, Action<string> showError)
        {
            var ret = new Dictionary<string, List<UpdatePack>>();
            if (string.IsNullOrEmpty(workDirectory) || !Directory.Exists(workDirectory))
            {
                showError("setting failed.\nwork directory not found: " + workDirectory);
                return ret;
            }
            var settingPath = Path.Combine(workDirectory, SettingFileName);
            if (!File.Exists(settingPath))
            {
                showError("setting failed.\nfile not found: " + settingPath);
                return ret;
            }
            var sections = new List<KeyValuePair<string, Dictionary<string, string>>>();
            foreach (var rawLine in File.ReadAllLines(settingPath, Encoding.UTF8))
            {
                var line = rawLine.Trim();
                // Lines are trimmed first, so indented headers and keys still count. A ';' starts
                // a comment only at the start of a line.
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                var idx = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Every header line starts a new entry, even when the name repeats. The
                    // section's index in this list later becomes settingIndex, and skipped
                    // sections still take an index.
                    sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2), new Dictionary<string, string>()));
                }
                else if (sections.Count > 0 && idx > 0)
                {
                    // Reached only after a header, and only when '=' is not the first character;
                    // any other line is dropped. The value keeps any further '=' signs, and a
                    // repeated key overwrites the earlier one.
                    sections[sections.Count - 1].Value[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
                }
            }
            for (int i = 0; i < sections.Count; ++i)
            {
                var values = sections[i].Value;
                string GetValue(string key)
                {
                    string value;
                    return values.TryGetValue(key, out value) ? value : string.Empty;
                }
                // Array.Find returns the first failing key in requiredKeys order, so the error
                // names only that one.
                var missingKey = Array.Find(requiredKeys, key => GetValue(key).Length == 0);
                if (missingKey != null)
                {
                    showError("setting failed.\n[" + sections[i].Key + "] has no " + missingKey + ".");
                    continue;
                }
                var dataDirectory = Path.Combine(workDirectory, GetValue("DataDirectory"));
                if (!File.Exists(Path.Combine(dataDirectory, UpdateManager.VersionsFileName)))
                {
                    showError("setting failed.\n" + UpdateManager.VersionsFileName + " not found: " + dataDirectory);
                    continue;
                }
                var initSetting = new InitSetting
                {
                    ApplicationName = GetValue("ApplicationName"),
                    CheckExistenceFileName = GetValue("CheckExistenceFileName"),
                };
                // Enum.TryParse leaves the default when it fails. An absent or unknown Language
                // gives Japanese, and an unknown UpdateMode gives CheckUpdate. The match is
                // case-sensitive, so "english" also falls back.
                Enum.TryParse(GetValue("Language"), out initSetting.ProductLanguage);
                UpdateManager.UpdateWorkData.UpdateMode updateMode;
                Enum.TryParse(GetValue("UpdateMode"), out updateMode);
                var readmePath = Path.Combine(workDirectory, GetValue("Readme"));
                // The length check keeps an absent Readme key from reading anything. A readme that
                // is named but missing gives empty text.
                var readmeText = GetValue("Readme").Length > 0 && File.Exists(readmePath) ? File.ReadAllText(readmePath, Encoding.UTF8) : string.Empty;

                var title = GetValue("Title");
                var updatePack = new UpdatePack(title, initSetting, dataDirectory, readmeText, updateMode, i);
                if (GetValue("TargetDirectory").Length > 0)
                {
                    // A TargetDirectory that lacks CheckExistenceFileName is not reported here.
                    // The pack just stays disabled, and its UpdateTargetError says why.
                    updatePack.SetUpdateTargetDirectory(Path.Combine(workDirectory, GetValue("TargetDirectory")));
                }
                List<UpdatePack> list;
                // Packs with the same Title share one list, so a later section joins the group
                // that the first one created.
                if (!ret.TryGetValue(title, out list))
                {
                    list = new List<UpdatePack>();
                    ret.Add(title, list);
                }
                list.Add(updatePack);
            }
            return ret;
        }

        /// <summary>
        /// Orders the packs as their sections stand in UpdateSetting.ini.
        /// </summary>
        public static void SortUpdatePackList(List<UpdatePack> updatePackList)
        {
            // Sorts ascending by section index. List.Sort is unstable, which has no effect while
            // indexes are distinct, as they are within one load.
            updatePackList.Sort((a, b) => a.settingIndex.CompareTo(b.settingIndex));
        }
    }
}
