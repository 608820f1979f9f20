using System.Collections.Generic;
using System.IO;

namespace UpdateCore
{
    /// <summary>
    /// The product a pack updates, as its section in UpdateSetting.ini gives it.
    /// </summary>
    public class InitSetting
    {
        public string ApplicationName;
        public string CheckExistenceFileName;
        public Localize.Language ProductLanguage;
    }

    /// <summary>
    /// One section of UpdateSetting.ini. It is enabled only while a target folder that holds
    /// CheckExistenceFileName is set.
    /// </summary>
    public class UpdatePack
    {
        public readonly string Name;
        public readonly InitSetting initSetting;
        public readonly string readmeText;
        public readonly UpdateManager updateManager;
        /// <summary>
        /// The section's position in UpdateSetting.ini.
        /// </summary>
        public readonly int settingIndex;
        public UpdateManager.UpdateWorkData.UpdateMode updateMode { get; set; }
        public bool isApplyUserCheckBox { get; set; } = true;
        public bool isEnabled { get; private set; }
        public string UpdateTargetDirectory { get; private set; } = string.Empty;

        public UpdatePack(string name, InitSetting initSetting, string dataDirectory, string readmeText, UpdateManager.UpdateWorkData.UpdateMode updateMode, int settingIndex)
        {
            Name = name;
            this.initSetting = initSetting;
            updateManager = new UpdateManager(dataDirectory);
            this.readmeText = readmeText;
            this.updateMode = updateMode;
            this.settingIndex = settingIndex;
            SetUpdateTargetDirectory(string.Empty);
        }

        public string TargetApplicationName
        {
            get
            {
                return initSetting.ApplicationName;
            }
        }
        public IReadOnlyList<UpdateManager.UpdateWorkData> UpdateWorkDataList
        {
            get
            {
                return updateManager.UpdateWorkDataList;
            }
        }
        public string UpdateTargetError
        {
            get
            {
                if (isEnabled)
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(UpdateTargetDirectory))
                {
                    return Localize.GetText("アップデート対象のフォルダが設定されていません。");
                }
                return Localize.GetText("フォルダに「%s」が存在しません。").Replace("%s", initSetting.CheckExistenceFileName);
            }
        }
        public bool isApply
        {
            get
            {
                return isEnabled && isApplyUserCheckBox;
            }
        }
        public bool ExistApplyData
        {
            get
            {
                foreach (var x in UpdateWorkDataList)
                {
                    if (x.IsUpdateTarget(updateMode))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// "" clears the target and returns true. A folder that holds CheckExistenceFileName
        /// becomes the target and returns true; any other folder leaves the pack disabled and
        /// returns false.
        /// </summary>
        public bool SetUpdateTargetDirectory(string dir)
        {
            UpdateTargetDirectory = dir ?? string.Empty;
            isEnabled = !string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, initSetting.CheckExistenceFileName));
            CreateWorkData();
            return isEnabled || string.IsNullOrEmpty(dir);
        }

        public void CreateWorkData()
        {
            updateManager.CreateWorkData(isEnabled ? UpdateTargetDirectory : string.Empty);
        }
    }
}
