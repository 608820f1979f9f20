/*
 * Runs a two-page updater window. When launched without -tmpcall, it copies itself and
 * nordwind_update_core.dll to a temporary location, starts that copy with -workDirectory and
 * -tmpcall, and closes without being shown. The copy loads update packs grouped by title and makes
 * one tab per title. A single content panel is lifted out of the first tab onto the form, so every
 * tab shows the same seven product rows, refilled from the selected title's list when the tab
 * changes. Each tab remembers which of its packs fills the details area, and nearly every handler
 * ends in UpdateUI, which pushes pack state into the rows and fills the details area for the
 * current page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using UpdaterCsCore;
using UpdateCore;

namespace UpdaterCs
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Directory taken from the -workDirectory argument and passed to
        /// UpdateSetting.LoadSetting. The launching instance passes its own exe directory here. It
        /// stays null if command-line parsing throws.
        /// </summary>
        public readonly string WorkDirectory;
        /// <summary>
        /// Arguments after the executable name, split by UpdaterCsCore.Utility.CommandLineSplit.
        /// They are read for -workDirectory and -tmpcall.
        /// </summary>
        public readonly List<string> commandLineArgs;

        /// <summary>
        /// Pack lists keyed by title. Enumeration order gives the tab order, and the first entry
        /// sets the language and window title. Each tab's Name holds the hash code of its list,
        /// which is how selectedContent finds the list again.
        /// </summary>
        private IReadOnlyDictionary<string, List<UpdatePack>> updatePackList;

        /// <summary>
        /// Holds the seven product rows: the designer row at index 0 and six copies built in
        /// AddInitializeComponent. Row i shows pack i of the selected title.
        /// </summary>
        private readonly List<ProductUIControl> productUIControlList = new List<ProductUIControl>();
        /// <summary>
        /// Maps each title's pack list, by reference, to the pack whose readme or plan is shown in
        /// the details area. An entry is created on the first visit to a tab and changed by the
        /// "details" buttons.
        /// </summary>
        private readonly Dictionary<IReadOnlyList<UpdatePack>, UpdatePack> selectedUpdatePackHash = new Dictionary<IReadOnlyList<UpdatePack>, UpdatePack>();

        /// <summary>
        /// Sizes captured once in the constructor so UpdateUI and UpdateInfoShowButton can restore
        /// or derive from them. The text box is shrunk by 25 px on the plan page, and the checkbox
        /// is widened when the info button is hidden.
        /// </summary>
        private Size contentInfoTextBoxInitSize;
        private Size applyCheckBoxInitSize;
        /// <summary>
        /// Main shows the selected pack's readme with Exit/Next buttons. ApplyPlans shows the
        /// per-file plan with Back/Apply buttons.
        /// </summary>
        private enum PageMode
        {
            Main = 0,
            ApplyPlans,
        }
        private PageMode currentPageMode = PageMode.Main;

        /// <summary>
        /// Finds the list for the selected tab by comparing each list's hash code, as text, with
        /// the tab's Name set in Form1_Load. It returns null when no list matches.
        /// </summary>
        public IReadOnlyList<UpdatePack> selectedContent
        {
            get
            {
                foreach (var x in updatePackList)
                {
                    if (x.Value != null && x.Value.GetHashCode().ToString() == tabControlContent.SelectedTab.Name)
                    {
                        return x.Value;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the row currently showing selectedUpdatePack, matched by reference, or null if
        /// no row holds it.
        /// </summary>
        public ProductUIControl selectedUIControl
        {
            get
            {
                var selUpdatePack = selectedUpdatePack;
                foreach (var x in productUIControlList)
                {
                    if (x.updatePack == selUpdatePack)
                    {
                        return x;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Requires that tabControlContent_SelectedIndexChanged has already stored an entry for the
        /// selected tab's list; the dictionary indexer throws on a missing key.
        /// </summary>
        public UpdatePack selectedUpdatePack
        {
            get
            {
                return selectedUpdatePackHash[selectedContent];
            }
        }

        /// <summary>
        /// Row 0 comes from the designer. Rows 1 to 6 copy its geometry, each shifted down i*49 px
        /// with tab indices raised by i*10. For example, row 3's panel sits at Y 22+147=169 and its
        /// checkbox gets TabIndex 110+30=140. The copied checkboxes hook Click, while the designer
        /// checkbox hooks CheckedChanged.
        /// </summary>
        private void AddInitializeComponent()
        {
            void CopyControlStyle(Control src, Control dest, int addTabIndex)
            {
                dest.Location = src.Location;
                dest.Size = src.Size;
                dest.TabIndex = src.TabIndex + addTabIndex;
                dest.TabStop = src.TabStop;
            }
            InitializeComponent();
            this.SuspendLayout();
            var rawCtrl = new ProductUIControl.RawControl
            {
                productBlock = updateTargetProductPanel,
                applyCheckBox = updateTargetCheckBox,
                updateTargetDirectoryTextBox = updateTargetPathTextBox,
                updateTargetInfoShowButton = updateTargetInfoShowButton,
                updateTargetDirectorySelectButton = updateTargetSelectButton,
            };
            productUIControlList.Add(new ProductUIControl(rawCtrl));
            for (int i = 1; i < 7; ++i)
            {
                var uictrl = new ProductUIControl.RawControl
                {
                    productBlock = new Panel(),
                    applyCheckBox = new CheckBox(),
                    updateTargetDirectoryTextBox = new TextBox(),
                    updateTargetInfoShowButton = new Button(),
                    updateTargetDirectorySelectButton = new Button(),
                };
                uictrl.productBlock.SuspendLayout();
                this.updateTargetGroupBox.Controls.Add(uictrl.productBlock);
                uictrl.productBlock.Controls.Add(uictrl.applyCheckBox);
                uictrl.productBlock.Controls.Add(uictrl.updateTargetDirectoryTextBox);
                uictrl.productBlock.Controls.Add(uictrl.updateTargetInfoShowButton);
                uictrl.productBlock.Controls.Add(uictrl.updateTargetDirectorySelectButton);

                uictrl.productBlock.Name = "productBlock" + i;
                CopyControlStyle(rawCtrl.productBlock, uictrl.productBlock, i * 10);
                uictrl.productBlock.Location = new Point(
                        uictrl.productBlock.Location.X,
                        uictrl.productBlock.Location.Y + i * 49);

                uictrl.applyCheckBox.Name = "applyCheckBox" + i;
                CopyControlStyle(rawCtrl.applyCheckBox, uictrl.applyCheckBox, i * 10);
                uictrl.applyCheckBox.Text = rawCtrl.applyCheckBox.Text;
                uictrl.applyCheckBox.UseVisualStyleBackColor = rawCtrl.applyCheckBox.UseVisualStyleBackColor;
                uictrl.applyCheckBox.Click += updateTargetCheckBox_CheckedChanged;

                uictrl.updateTargetInfoShowButton.Name = "productReadmeSelectButton" + i;
                CopyControlStyle(rawCtrl.updateTargetInfoShowButton, uictrl.updateTargetInfoShowButton, i * 10);
                uictrl.updateTargetInfoShowButton.Text = rawCtrl.updateTargetInfoShowButton.Text;
                uictrl.updateTargetInfoShowButton.Click += updateTargetInfoShowButton_Click;

                uictrl.updateTargetDirectoryTextBox.Name = "updateTargetDirectoryTextBox" + i;
                CopyControlStyle(rawCtrl.updateTargetDirectoryTextBox, uictrl.updateTargetDirectoryTextBox, i * 10);
                uictrl.updateTargetDirectoryTextBox.ReadOnly = rawCtrl.updateTargetDirectoryTextBox.ReadOnly;

                uictrl.updateTargetDirectorySelectButton.Name = "updateTargetDirectorySelectButton" + i;
                CopyControlStyle(rawCtrl.updateTargetDirectorySelectButton, uictrl.updateTargetDirectorySelectButton, i * 10);
                uictrl.updateTargetDirectorySelectButton.Text = rawCtrl.updateTargetDirectorySelectButton.Text;
                uictrl.updateTargetDirectorySelectButton.UseVisualStyleBackColor = rawCtrl.updateTargetDirectorySelectButton.UseVisualStyleBackColor;
                uictrl.updateTargetDirectorySelectButton.Click += updateTargetSelectButton_Click;

                uictrl.productBlock.ResumeLayout(false);
                uictrl.productBlock.PerformLayout();
                productUIControlList.Add(new ProductUIControl(uictrl));
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the rows, parses the command line, and lifts the content panel onto the form. It
        /// then either relaunches from a temporary copy (Opacity 0) or becomes the visible instance
        /// (Opacity 1).
        /// </summary>
        public Form1()
        {
            AddInitializeComponent();
            try
            {
                // The raw command line is cut just after the first space following the exe file
                // name. For example, "\"C:\\a\\Up.exe\" -tmpcall yes" becomes "-tmpcall yes". With
                // no such space, the whole string is split.
                var commandLine = Environment.CommandLine;
                if (!string.IsNullOrEmpty(commandLine))
                {
                    var baseName = Path.GetFileName(Assembly.GetEntryAssembly().Location);
                    var idx = commandLine.IndexOf(" ", commandLine.IndexOf(baseName));
                    if (idx != -1)
                    {
                        ++idx;
                        commandLine = commandLine.Substring(idx, commandLine.Length - idx);
                    }
                }
                commandLineArgs = UpdaterCsCore.Utility.CommandLineSplit(commandLine);
                WorkDirectory = UpdaterCsCore.Utility.GetCommandLineParameter(commandLineArgs, "-workDirectory");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.panel1.Visible = false;
            // Under Mono the tab control lays out its tab row only once its handle exists; before
            // that tabPage1 sits at the top and the moved panel would cover the tabs.
            var tabControlHandle = tabControlContent.Handle;
            // The panel is moved from tabPage1 onto the form at the same on-screen spot and
            // brought in front of the tab control. Every tab therefore shows this one shared
            // panel, and added tabs stay empty pages.
            var panel1Point = Utility.LocationOnClient(this.panel1);
            this.panel1.Parent = this;
            this.panel1.BringToFront();
            this.panel1.Location = panel1Point;
            this.panel1.Visible = true;
            contentInfoTextBoxInitSize = contentInfoTextBox.Size;
            applyCheckBoxInitSize = updateTargetCheckBox.Size;

            checkBoxApplySameVersionMode.Visible = false;
            // The first instance copies the core DLL and its own executable to a temporary
            // location, starts the copy with its directory as -workDirectory plus -tmpcall, and
            // stays invisible. Form1_Load then closes it. If either copy returns an empty path, it
            // reports the failure and closes.
            if (!UpdaterCsCore.Utility.ExistsCommandLineParameter(commandLineArgs, "-tmpcall"))
            {
                var currentDirectory = Utility.ExeDirectory;
                if (string.IsNullOrEmpty(UpdaterCsCore.Utility.CopyFileToTmp(Path.Combine(currentDirectory, "nordwind_update_core.dll"), "")))
                {
                    MessageBox.Show("CopyToTemp failed.\nnordwind_update_core.dll", Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                var updaterTmpPath = UpdaterCsCore.Utility.CopyFileToTmp(Assembly.GetEntryAssembly().Location, "");
                if (string.IsNullOrEmpty(updaterTmpPath))
                {
                    MessageBox.Show("CopyToTemp failed.\n" + Assembly.GetEntryAssembly().Location, Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                var args = "-workDirectory \"" + currentDirectory + "\" ";
                args += "-tmpcall yes";
                Process.Start(updaterTmpPath, args);
                Opacity = 0;
            }
            else
            {
                Opacity = 1.0;
            }
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            // Opacity 0 marks the instance that only relaunched itself, so it closes here without
            // loading settings.
            if (Opacity == 0)
            {
                Close();
                return;
            }
            void ShowError(string text)
            {
                MessageBox.Show(text, Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // LoadSetting reports its own problems through ShowError. A null or empty result ends
            // the program.
            this.updatePackList = UpdateSetting.LoadSetting(WorkDirectory, ShowError);
            if (updatePackList == null || updatePackList.Count <= 0)
            {
                MessageBox.Show("setting failed.\nUpdatePackList is empty.", Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            int idx = 0;
            foreach (var x in updatePackList)
            {
                if (idx == 0)
                {
                    // Language and window title come from the first title only. The language falls
                    // back to Japanese when that title has no packs.
                    Localize.SetCurrentLanguage(x.Value.Count > 0 ? x.Value[0].initSetting.ProductLanguage : Localize.Language.Japanese);
                    this.Text = x.Key + " " + Localize.GetText("アップデータ");
                }
                // The designer supplies one tab, and one more is added per extra title, copying
                // the first tab's background colour.
                if (tabControlContent.TabCount <= idx)
                {
                    tabControlContent.TabPages.Add(new TabPage(string.Empty) { BackColor = tabControlContent.TabPages[0].BackColor });
                }
                tabControlContent.TabPages[idx].Text = x.Key;
                tabControlContent.TabPages[idx].Name = x.Value.GetHashCode().ToString();
                ++idx;
            }
            updateTargetGroupBox.Text = Localize.GetText("アップデート対象");
            updateContentsGroupBox.Text = Localize.GetText("アップデート内容");
            checkBoxApplySameVersionMode.Text = Localize.GetText("同じバージョンのファイルを再適用する");
            foreach (var x in productUIControlList)
            {
                x.control.updateTargetInfoShowButton.Text = Localize.GetText("詳細->");
            }

            tabControlContent.Focus();
            // Called directly to fill the rows for the first tab, since no selection change has
            // happened yet. SetPathSettingMode(false) then sets the normal layout and disables the
            // folder buttons.
            tabControlContent_SelectedIndexChanged(null, null);
            SetPathSettingMode(false);
        }
        /// <summary>
        /// Collects, across all titles, every pack marked isApply that also has data to apply. Null
        /// lists and null packs are skipped. The result drives the Apply button and the
        /// confirmation dialog.
        /// </summary>
        public List<UpdatePack> GetApplyUpdatePackageList()
        {
            var checkList = new List<UpdatePack>();
            foreach (var pair in updatePackList)
            {
                var packList = pair.Value;
                if (packList == null)
                {
                    continue;
                }
                foreach (var updatePack in packList)
                {
                    if (updatePack == null || !updatePack.isApply || !updatePack.ExistApplyData)
                    {
                        continue;
                    }
                    checkList.Add(updatePack);
                }
            }
            return checkList;
        }
        /// <summary>
        /// Groups packs by Name in first-seen order with a linear search, then sorts each group
        /// with UpdateSetting.SortUpdatePackList. For example, packs named A, B, A give
        /// [(A,[1st,3rd]), (B,[2nd])]. A null input gives an empty list.
        /// </summary>
        public List<Tuple<string, IReadOnlyList<UpdatePack>>> ConvertUpdatePackList(IReadOnlyList<UpdatePack> updatePackList)
        {
            var updateTarget = new List<Tuple<string, IReadOnlyList<UpdatePack>>>();
            if (updatePackList != null)
            {
                foreach (var x in updatePackList)
                {
                    var applicationName = x.Name;
                    List<UpdatePack> list = null;
                    foreach (var x2 in updateTarget)
                    {
                        if (x2.Item1 == applicationName)
                        {
                            list = x2.Item2 as List<UpdatePack>;
                            break;
                        }
                    }
                    if (list == null)
                    {
                        list = new List<UpdatePack>();
                        updateTarget.Add(Tuple.Create(applicationName, (IReadOnlyList<UpdatePack>)list));
                    }
                    list.Add(x);
                }
                foreach (var x in updateTarget)
                {
                    UpdateSetting.SortUpdatePackList(x.Item2 as List<UpdatePack>);
                }
            }
            return updateTarget;
        }
        /// <summary>
        /// Pushes every row's pack state into its controls, then fills the details area from the
        /// selected row's pack for the current page. It requires that selectedUIControl is not
        /// null.
        /// </summary>
        public void UpdateUI()
        {
            UpdateInfoShowButton();
            foreach (var x in productUIControlList)
            {
                var updatePack = x.updatePack;
                if (updatePack != null)
                {
                    x.updateTargetDirectory = updatePack.UpdateTargetDirectory;
                    x.applyTargetCheckBoxEnabled = updatePack.isEnabled;
                    // A disabled row is unchecked and its path box shows UpdateTargetError instead
                    // of a directory.
                    if (x.applyTargetCheckBoxEnabled)
                    {
                        x.applyTargetCheck = updatePack.isApplyUserCheckBox;
                    }
                    else
                    {
                        x.applyTargetCheck = false;
                        x.updateTargetDirectory = updatePack.UpdateTargetError;
                    }
                    // On the plan page, rows that will not actually be applied are greyed.
                    if (currentPageMode == PageMode.ApplyPlans)
                    {
                        x.control.applyCheckBox.ForeColor =
                            (updatePack.isApply && updatePack.ExistApplyData) ?
                            Color.Black : Color.Gray;
                    }
                    else
                    {
                        x.control.applyCheckBox.ForeColor = Color.Black;
                    }
                }
            }
            contentInfoTextBox.ResetText();
            {
                var updatePack = selectedUIControl.updatePack;
                if (currentPageMode == PageMode.Main)
                {
                    contentInfoTextBox.Size = contentInfoTextBoxInitSize;
                    checkBoxApplySameVersionMode.Visible = false;
                    contentInfoTextBox.Text = updatePack.readmeText;
                    buttonBack.Text = Localize.GetText("終了");
                    buttonNext.Text = Localize.GetText("次へ");
                    buttonNext.Enabled = true;
                }
                else if (currentPageMode == PageMode.ApplyPlans)
                {
                    // The text box loses 25 px of height to make room for the same-version
                    // checkbox below it.
                    contentInfoTextBox.Size = new Size(contentInfoTextBoxInitSize.Width, contentInfoTextBoxInitSize.Height - 25);
                    checkBoxApplySameVersionMode.Visible = (updatePack.updateMode != UpdateManager.UpdateWorkData.UpdateMode.Forced) && updatePack.isEnabled;
                    // Assigning Checked raises CheckedChanged when the value changes. The handler
                    // then writes updateMode to the selected pack and runs UpdateUI again,
                    // except for a Forced pack.
                    checkBoxApplySameVersionMode.Checked = updatePack.updateMode == UpdateManager.UpdateWorkData.UpdateMode.SameVersion;
                    if (updatePack.isApply)
                    {
                        var dataList = updatePack.UpdateWorkDataList;
                        var text = new List<string>(dataList.Count);
                        foreach (var x in dataList)
                        {
                            text.Add(x.GetDialogText(updatePack.updateMode));
                        }
                        // Plan lines are sorted as plain strings before display.
                        text.Sort();
                        var sb = new StringBuilder();
                        foreach (var x in text)
                        {
                            sb.Append(x + "\n");
                        }
                        contentInfoTextBox.Text = sb.ToString();
                        checkBoxApplySameVersionMode.Enabled = true;
                    }
                    else
                    {
                        contentInfoTextBox.Text = "none";
                        checkBoxApplySameVersionMode.Enabled = false;
                    }
                    buttonBack.Text = Localize.GetText("戻る");
                    buttonNext.Text = Localize.GetText("適用");
                    // Apply is enabled when any pack in any title will be applied, not only the
                    // selected one.
                    buttonNext.Enabled = GetApplyUpdatePackageList().Count > 0;
                }
            }
        }
        /// <summary>
        /// Counts every row that has been given a pack, hidden rows included. The info buttons show
        /// only when that count is at least 2 and the details area is visible. The selected row's
        /// button is disabled. A hidden button lets the checkbox widen to 253 px.
        /// </summary>
        private void UpdateInfoShowButton()
        {
            int useUpdatePackCount = 0;
            foreach (var x in productUIControlList)
            {
                useUpdatePackCount += (x.updatePack != null) ? 1 : 0;
            }
            var selectUICtrl = selectedUIControl;
            foreach (var x in productUIControlList)
            {
                x.infoShowButtonEnabled = (selectUICtrl != x);
                x.infoShowButtonVisible = useUpdatePackCount >= 2 && updateContentsGroupBox.Visible;
                if (!x.infoShowButtonVisible)
                {
                    x.control.applyCheckBox.Size = new Size(253, applyCheckBoxInitSize.Height);
                }
                else
                {
                    x.control.applyCheckBox.Size = applyCheckBoxInitSize;
                }
            }
        }
        /// <summary>
        /// Hides all rows and, on the first visit to a tab, selects that title's first pack for the
        /// details area, which assumes a non-empty list. It then shows and refills one row per
        /// pack. Packs beyond the seventh get no row.
        /// </summary>
        private void tabControlContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            var updatePackList = selectedContent;

            foreach (var x in productUIControlList)
            {
                x.visible = false;
            }
            if (!selectedUpdatePackHash.ContainsKey(updatePackList))
            {
                selectedUpdatePackHash[updatePackList] = updatePackList[0];
            }
            for (int i = 0; i < productUIControlList.Count; ++i)
            {
                if (updatePackList.Count <= i)
                {
                    break;
                }
                productUIControlList[i].visible = true;
                productUIControlList[i].Update(updatePackList[i]);
            }
            UpdateUI();
        }

        /// <summary>
        /// On the readme page this button exits; on the plan page it returns to the readme page.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (currentPageMode == PageMode.Main)
            {
                Close();
                return;
            }
            else if (currentPageMode == PageMode.ApplyPlans)
            {
                currentPageMode = PageMode.Main;
            }
            UpdateUI();
        }

        /// <summary>
        /// The first press switches to the plan page. The second confirms and runs the update for
        /// every applicable pack across all titles.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (currentPageMode == PageMode.Main)
            {
                currentPageMode = PageMode.ApplyPlans;
                UpdateUI();
            }
            else if (currentPageMode == PageMode.ApplyPlans)
            {
                var checkList = GetApplyUpdatePackageList();
                if (checkList == null || checkList.Count <= 0)
                {
                    MessageBox.Show("アップデートの必要はありません。", Localize.GetText("確認"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                var updateTarget = ConvertUpdatePackList(checkList);
                var text = Localize.GetText("アップデートを開始しますか？");
                foreach (var x in updateTarget)
                {
                    text += "\n\n" + x.Item1;
                    foreach (var x2 in x.Item2)
                    {
                        // Adds up fileSize for the work items that IsUpdateTarget accepts under
                        // the pack's current mode.
                        long size = 0;
                        string sizeText;
                        foreach (var workData in x2.UpdateWorkDataList)
                        {
                            if (workData.IsUpdateTarget(x2.updateMode))
                            {
                                size += workData.fileSize;
                            }
                        }
                        // The GB branch starts at 500,000,000 bytes, yet the divisions use 1024,
                        // with the first one or two done in integer arithmetic. The result is
                        // floored to two decimals. For example, 1,234,567 bytes → 1205 → 1.1767 →
                        // "1.17MB", and 500,000,000 bytes → "0.46GB". "G" formatting follows the
                        // current culture.
                        if (size >= 500 * 1000 * 1000)
                        {
                            var t = (size / 1024) / 1024 / 1024.0;
                            t = Math.Floor(t * 100) / 100;
                            sizeText = t.ToString("G") + "GB";
                        }
                        else
                        {
                            var t = (size / 1024) / 1024.0;
                            t = Math.Floor(t * 100) / 100;
                            sizeText = t.ToString("G") + "MB";
                        }
                        text += "\n    ->" + x2.initSetting.ApplicationName + " (必要容量:" + sizeText + ")";
                    }
                }
                if (MessageBox.Show(text, Localize.GetText("確認"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                {
                    return;
                }
                // The progress form runs modally and is disposed afterwards. Each applied pack
                // then rebuilds its work data, and UpdateUI redraws from the refreshed state.
                using (var x = new InstallProgressForm(updateTarget))
                {
                    x.ShowDialog(this);
                }
                foreach (var updatePack in checkList)
                {
                    updatePack.CreateWorkData();
                }
                UpdateUI();
            }
        }

        private void checkBoxApplySameVersionMode_CheckedChanged(object sender, EventArgs e)
        {
            // Only the pack shown in the details area changes mode. A Forced pack keeps its mode:
            // the checkbox is hidden for it, and UpdateUI unchecks it when such a pack is shown.
            if (selectedUIControl.updatePack.updateMode == UpdateManager.UpdateWorkData.UpdateMode.Forced)
            {
                return;
            }
            selectedUIControl.updatePack.updateMode =
                checkBoxApplySameVersionMode.Checked ?
                UpdateManager.UpdateWorkData.UpdateMode.SameVersion :
                UpdateManager.UpdateWorkData.UpdateMode.CheckUpdate;
            // Redraws so the plan text reflects the new mode.
            this.UpdateUI();
        }

        /// <summary>
        /// Opens a folder browser prefilled with the clicked row's current target and titled with
        /// the file that must exist there. An empty choice clears the target. If the new folder is
        /// rejected, the error is shown and the previous folder is restored; if that also fails,
        /// the target is cleared. UpdateUI runs in every case.
        /// </summary>
        private void updateTargetSelectButton_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            foreach (var x in productUIControlList)
            {
                if (sender == x.control.updateTargetDirectorySelectButton)
                {
                    var updatePack = x.updatePack;
                    var title = Localize.GetText("「%s」が存在するフォルダを指定して下さい。");
                    title = title.Replace("%s", updatePack.initSetting.CheckExistenceFileName);
                    var dialog = new Convert2_5Library.FolderBrowser();
                    var targetDirectory = updatePack.UpdateTargetDirectory;
                    dialog.DirectoryPath = targetDirectory;
                    if (dialog.ShowDialog(null, title) == DialogResult.OK)
                    {
                        if (string.IsNullOrEmpty(dialog.DirectoryPath))
                        {
                            updatePack.SetUpdateTargetDirectory(string.Empty);
                        }
                        else if (!updatePack.SetUpdateTargetDirectory(dialog.DirectoryPath))
                        {
                            MessageBox.Show(updatePack.UpdateTargetError, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            if (!updatePack.SetUpdateTargetDirectory(targetDirectory))
                            {
                                MessageBox.Show(updatePack.UpdateTargetError, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                updatePack.SetUpdateTargetDirectory(string.Empty);
                            }
                        }
                    }
                    break;
                }
            }
            this.UpdateUI();
        }
        /// <summary>
        /// Makes the clicked row's pack the one shown in details, but only if that pack belongs to
        /// the selected tab's list. Rows that keep a pack from another tab are ignored.
        /// </summary>
        private void updateTargetInfoShowButton_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            foreach (ProductUIControl x in productUIControlList)
            {
                if (sender == x.control.updateTargetInfoShowButton)
                {
                    var updateTargetList = selectedContent;
                    var getCurrentTargetList = false;
                    foreach (var updateTarget in updateTargetList)
                    {
                        if (x.updatePack == updateTarget)
                        {
                            getCurrentTargetList = true;
                            break;
                        }
                    }
                    if (getCurrentTargetList)
                    {
                        selectedUpdatePackHash[updateTargetList] = x.updatePack;
                        this.UpdateUI();
                    }
                    // Drops focus from the clicked button, which UpdateUI disables once its row
                    // becomes the selected one.
                    this.ActiveControl = null;
                    break;
                }
            }
        }
        /// <summary>
        /// Handles the designer checkbox through CheckedChanged and the copied ones through Click.
        /// It writes the check state back to the row's pack, then also makes that row the detail
        /// row through its info button when that button is enabled.
        /// </summary>
        private void updateTargetCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            foreach (ProductUIControl x in productUIControlList)
            {
                if (sender == x.control.applyCheckBox)
                {
                    // UpdateUI disables a row before unchecking it, so that programmatic uncheck
                    // arrives here with Enabled false and changes nothing.
                    if (!x.control.applyCheckBox.Enabled)
                    {
                        break;
                    }
                    x.updatePack.isApplyUserCheckBox = x.applyTargetCheck;
                    if (x.control.updateTargetInfoShowButton.Enabled)
                    {
                        updateTargetInfoShowButton_Click(x.control.updateTargetInfoShowButton, null);
                    }
                    else
                    {
                        this.UpdateUI();
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Wraps one row's controls and the pack last assigned to it. The string properties turn
        /// null into empty text.
        /// </summary>
        public class ProductUIControl
        {
            public class RawControl
            {
                public Panel productBlock;
                public CheckBox applyCheckBox;
                public TextBox updateTargetDirectoryTextBox;
                public Button updateTargetInfoShowButton;
                public Button updateTargetDirectorySelectButton;
            }
            public readonly RawControl control;
            public string productName
            {
                get
                {
                    if (string.IsNullOrEmpty(control.applyCheckBox.Text))
                    {
                        return string.Empty;
                    }
                    return control.applyCheckBox.Text;
                }
                set
                {
                    control.applyCheckBox.Text = !string.IsNullOrEmpty(value) ? value : string.Empty;
                }
            }
            public string updateTargetDirectory
            {
                get
                {
                    if (string.IsNullOrEmpty(control.updateTargetDirectoryTextBox.Text))
                    {
                        return string.Empty;
                    }
                    return control.updateTargetDirectoryTextBox.Text;
                }
                set
                {
                    control.updateTargetDirectoryTextBox.Text = !string.IsNullOrEmpty(value) ? value : string.Empty;
                }
            }
            public bool visible
            {
                get
                {
                    return control.productBlock.Visible;
                }
                set
                {
                    control.productBlock.Visible = value;
                }
            }
            public bool infoShowButtonVisible
            {
                get
                {
                    return control.updateTargetInfoShowButton.Visible;
                }
                set
                {
                    control.updateTargetInfoShowButton.Visible = value;
                }
            }
            public bool infoShowButtonEnabled
            {
                get
                {
                    return control.updateTargetInfoShowButton.Enabled;
                }
                set
                {
                    control.updateTargetInfoShowButton.Enabled = value;
                }
            }
            public bool applyTargetCheck
            {
                get
                {
                    return control.applyCheckBox.Checked;
                }
                set
                {
                    control.applyCheckBox.Checked = value;
                }
            }
            public bool applyTargetCheckBoxEnabled
            {
                get
                {
                    return control.applyCheckBox.Enabled;
                }
                set
                {
                    control.applyCheckBox.Enabled = value;
                }
            }
            /// <summary>
            /// Set only by Update. It is kept when the tab changes and the row is hidden.
            /// </summary>
            public UpdatePack updatePack { get; private set; }
            public ProductUIControl(RawControl control)
            {
                this.control = control;
            }
            /// <summary>
            /// Copies name, directory and user check into the row. Enabled state, colours and error
            /// text are left to UpdateUI.
            /// </summary>
            public void Update(UpdatePack updatePack)
            {
                this.updatePack = updatePack;
                this.productName = updatePack.TargetApplicationName;
                this.updateTargetDirectory = updatePack.UpdateTargetDirectory;
                this.applyTargetCheck = updatePack.isApplyUserCheckBox;
            }
        }

        /// <summary>
        /// In path-setting mode the target group box widens to 813 px and covers the hidden details
        /// area. Each row's path box at X 285 and its folder button at X 770 only come into view at
        /// this width. The Back/Next panel is disabled, and only this mode enables the folder
        /// buttons. UpdateInfoShowButton runs last because its visibility depends on the details
        /// area.
        /// </summary>
        private void SetPathSettingMode(bool settingMode)
        {
            if (settingMode)
            {
                updateTargetGroupBox.Size = new Size(813, updateTargetGroupBox.Size.Height);
                updateContentsGroupBox.Visible = false;
                nextButtonPanel.Enabled = false;
                foreach (var x in productUIControlList)
                {
                    x.control.updateTargetDirectorySelectButton.Enabled = true;
                }
                changeSettingPathModeButton.Text = Localize.GetText("戻る");
            }
            else
            {
                updateTargetGroupBox.Size = new Size(268, updateTargetGroupBox.Size.Height);
                updateContentsGroupBox.Visible = true;
                nextButtonPanel.Enabled = true;
                foreach (var x in productUIControlList)
                {
                    x.control.updateTargetDirectorySelectButton.Enabled = false;
                }
                changeSettingPathModeButton.Text = Localize.GetText("パス設定");
            }
            UpdateInfoShowButton();
        }

        private void changeSettingPathModeButton_Click(object sender, EventArgs e)
        {
            // The details area is visible exactly when not in path-setting mode, so passing its
            // visibility toggles the mode.
            SetPathSettingMode(updateContentsGroupBox.Visible);
        }
    }
}
