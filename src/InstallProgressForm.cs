/*
 * Shows progress while a list of named groups of update packs is installed one pack after another,
 * driving two progress bars, two status labels and the taskbar button's progress. The Shown
 * handler counts the packs and then awaits UpdateTask.UpdateProcess for each one. It passes
 * callbacks that send status text, progress, disk-change prompts and error text back into this
 * form. The setters marshal onto the UI thread when called from another thread. The cancel button,
 * the disk-change prompt and the running update share one CancellationTokenSource and the
 * callDialog flag. After the loop the form reports error, cancellation or completion, then closes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using UpdateCore;
using UpdaterCsCore;

namespace UpdaterCs
{
    public partial class InstallProgressForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// True only while a confirmation dialog from this form is open; the running update reads
        /// it through the () =&gt; callDialog callback.
        /// </summary>
        bool callDialog = false;
        /// <summary>
        /// Number of packs across all groups; the overall bar gets 1,000,000 steps per pack.
        /// </summary>
        int totalTaskCount = 0;
        /// <summary>
        /// Packs already passed, skipped ones included; it is the whole-number part of the overall
        /// progress value.
        /// </summary>
        int finishedTaskCount = 0;
        readonly TaskbarProgress taskbarProgress;
        /// <summary>
        /// Non-null only while the Shown handler runs, which is why both cancel paths check for
        /// null before cancelling.
        /// </summary>
        CancellationTokenSource cts = null;
        readonly IReadOnlyList<Tuple<string, IReadOnlyList<UpdatePack>>> updatePackageList;

        public InstallProgressForm(IReadOnlyList<Tuple<string, IReadOnlyList<UpdatePack>>> updatePackList)
        {
            InitializeComponent();
            updatePackageList = updatePackList;
            taskbarProgress = new TaskbarProgress(this);
        }
        private void InstallProgressForm_Load(object sender, EventArgs e)
        {
            int loopCount = 0;
            foreach (var u in updatePackageList)
                foreach (var _ in u.Item2)
                    loopCount++;
            // With exactly one pack the overall row is redundant. The single row moves into its
            // place, and the button and form shift by offsetY (41 - 93 = -52): the button goes
            // from y 149 to 97 and the form gets 52 pixels shorter. Later code checks whether the
            // overall label is visible to pick the label that receives the final status.
            if (loopCount == 1)
            {
                int offsetY = labelTotalTaskUpdateState.Location.Y - labelSingleTaskUpdateState.Location.Y;
                labelSingleTaskUpdateState.Location = labelTotalTaskUpdateState.Location;
                progressBarSingleTask.Location = progressBarTotalTask.Location;
                buttonCancel.Location = new System.Drawing.Point(buttonCancel.Location.X, buttonCancel.Location.Y + offsetY);
                Size = new System.Drawing.Size(Size.Width, Size.Height + offsetY);
                labelTotalTaskUpdateState.Visible = progressBarTotalTask.Visible = false;
            }
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Normal);
            // The designer text is used as the lookup key for the localized string.
            label1.Text = Localize.GetText(label1.Text);
            buttonCancel.Text = Localize.GetText(buttonCancel.Text);

        }

        private async void InstallProgressForm_Shown(object sender, EventArgs e)
        {
            // Empty means no failure so far. The error callback or a caught exception fills it,
            // and once it is set the remaining packs are not run.
            string errorMessage = string.Empty;
            cts = new CancellationTokenSource();

            bool isCancel;
            try
            {
                if (string.IsNullOrEmpty(errorMessage) && updatePackageList.Count > 0)
                {
                    // Counted again here because this total scales the overall progress bar.
                    finishedTaskCount = totalTaskCount = 0;
                    foreach (var u in updatePackageList)
                        foreach (var _ in u.Item2)
                            totalTaskCount++;
                    if (totalTaskCount > 0)
                    {
                        foreach (var u in updatePackageList)
                        {
                            string updateName = u.Item1;
                            foreach (var updatePack in u.Item2)
                            {
                                // A pack with no work data, or one reached after an error, is not
                                // run, but finishedTaskCount still advances so the overall bar
                                // stays aligned with the pack index.
                                if (string.IsNullOrEmpty(errorMessage) && updatePack.UpdateWorkDataList.Count > 0)
                                {
                                    this.Text = updateName + "->" + updatePack.TargetApplicationName;
                                    SetTotalTaskUpdateStateText(this.Text);

                                    // The isSingle flag routes text and progress to the
                                    // single-pack row or the overall row. Disk-change text goes
                                    // through a synchronous Invoke, so the prompt runs on the UI
                                    // thread and the calling thread waits for the answer.
                                    await UpdateTask.UpdateProcess(updatePack.updateManager, updatePack.updateMode, cts
                                        , () => callDialog
                                        , (string text, bool isSingle) => { if (isSingle) SetSingleTaskUpdateStateText(text); else SetTotalTaskUpdateStateText(text); }
                                        , (double progressValue, bool isSingle) => { if (isSingle) SetSingleTaskProgressValue(progressValue); else SetTotalProgressValue(progressValue); }
                                        , (string diskChangeText) => { Invoke(new SafeCallDiskChangeInfo(this.CallDiskChangeInfo), diskChangeText); }
                                        , (string errorText) => { errorMessage = errorText; });
                                }
                                finishedTaskCount++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole loop and is reported the same way as an error sent
                // through the callback.
                errorMessage = ex.Message;
            }

            // Read before disposal. Once cts is null, the cancel button and the disk prompt can no
            // longer cancel.
            isCancel = cts.IsCancellationRequested;
            cts.Dispose();
            cts = null;

            // An error takes precedence over a cancellation when both happened. When the overall
            // row is visible, the single label is cleared and the result goes on the overall
            // label; otherwise it goes on the single label.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Error);
                if (labelTotalTaskUpdateState.Visible)
                {
                    SetSingleTaskUpdateStateText(string.Empty);
                    SetTotalTaskUpdateStateText(Localize.GetText("エラー"));
                }
                else
                    SetSingleTaskUpdateStateText(Localize.GetText("エラー"));
                MessageBox.Show("エラーが発生したためインストールを中断しました\n" + errorMessage, Localize.GetText("エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (isCancel)
            {
                taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Paused);
                if (labelTotalTaskUpdateState.Visible)
                {
                    SetSingleTaskUpdateStateText(string.Empty);
                    SetTotalTaskUpdateStateText(Localize.GetText("キャンセル"));
                }
                else
                    SetSingleTaskUpdateStateText(Localize.GetText("キャンセル"));
                MessageBox.Show(Localize.GetText("アップデート作業が中断されました。"), Localize.GetText("確認"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (labelTotalTaskUpdateState.Visible)
                {
                    SetSingleTaskUpdateStateText(string.Empty);
                    SetTotalTaskUpdateStateText(Localize.GetText("完了"));
                }
                else
                    SetSingleTaskUpdateStateText(Localize.GetText("完了"));
                MessageBox.Show(Localize.GetText("アップデート作業が正常に完了しました。"), Localize.GetText("確認"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Clears the taskbar indicator after the user dismisses the result box, before the
            // form closes.
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.NoProgress);
            Close();
        }

        private delegate void SafeCallDiskChangeInfo(string text);
        /// <summary>
        /// Pauses the taskbar during the prompt. Any answer other than Yes cancels the running
        /// update, unless it was already cancelled or has finished.
        /// </summary>
        private void CallDiskChangeInfo(string text)
        {
            callDialog = true;
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Paused);
            if (MessageBox.Show(this, text, Localize.GetText("確認"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes && cts != null && !cts.IsCancellationRequested) cts.Cancel();
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Normal);
            callDialog = false;
        }

        private delegate void SafeSetProgressValueCallDelegate(double value);
        /// <summary>
        /// value is in pack units, clamped to 0..totalTaskCount. Example with 3 packs and value
        /// 1.25: Maximum is 3,000,000 and progress is 1.25 × 1,000,000 = 1,250,000, which is also
        /// sent to the taskbar.
        /// </summary>
        private void SetTotalProgressValue(double value)
        {
            if (progressBarTotalTask.InvokeRequired)
                progressBarTotalTask.Invoke(new SafeSetProgressValueCallDelegate(this.SetTotalProgressValue), value);
            else
                if (totalTaskCount > 0)
                {
                    progressBarTotalTask.Minimum = 0;
                    progressBarTotalTask.Maximum = 1000000 * totalTaskCount;
                    int progress = (int)(Math.Max(0, Math.Min(totalTaskCount, value)) * (progressBarTotalTask.Maximum / totalTaskCount));

                    progressBarTotalTask.Value = progress;
                    taskbarProgress.SetProgressValue(progress, progressBarTotalTask.Maximum);
                }
                else
                    progressBarTotalTask.Value = 0;
        }

        private delegate void SafeSetUpdateStateTextCallDelegate(string text);
        private void SetTotalTaskUpdateStateText(string text)
        {
            if (labelTotalTaskUpdateState.InvokeRequired)
                labelTotalTaskUpdateState.Invoke(new SafeSetUpdateStateTextCallDelegate(this.SetTotalTaskUpdateStateText), text);
            else
                labelTotalTaskUpdateState.Text = string.IsNullOrEmpty(text) ? string.Empty : text;
        }

        private void SetSingleTaskProgressValue(double value)
        {
            if (progressBarSingleTask.InvokeRequired)
                progressBarSingleTask.Invoke(new SafeSetProgressValueCallDelegate(this.SetSingleTaskProgressValue), value);
            else
            {
                progressBarSingleTask.Minimum = 0;
                progressBarSingleTask.Maximum = 1000000;

                // value is the current pack's fraction, clamped to 0..1. For example, 0.4 gives
                // 400,000 of 1,000,000.
                var progress = (int)(Math.Max(0, Math.Min(1, value)) * progressBarSingleTask.Maximum);

                progressBarSingleTask.Value = Math.Max(Math.Min(progressBarSingleTask.Maximum, progress), progressBarSingleTask.Minimum);
                // Adds the packs already passed. With 2 done and value 0.4, the overall value is
                // 2.4.
                SetTotalProgressValue(finishedTaskCount * 1.0 + value);
            }
        }

        private void SetSingleTaskUpdateStateText(string text)
        {
            if (labelSingleTaskUpdateState.InvokeRequired)
                labelSingleTaskUpdateState.Invoke(new SafeSetUpdateStateTextCallDelegate(this.SetSingleTaskUpdateStateText), text);
            else
                labelSingleTaskUpdateState.Text = string.IsNullOrEmpty(text) ? string.Empty : text;
        }

        private delegate void SafeSetCancelButtonEnabledCallDelegate(bool value);
        private void SetCancelButtonEnabled(bool value)
        {
            if (buttonCancel.InvokeRequired)
                buttonCancel.Invoke(new SafeSetCancelButtonEnabledCallDelegate(this.SetCancelButtonEnabled), value);
            else
                buttonCancel.Enabled = value;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Same pause-and-confirm pattern as CallDiskChangeInfo, except that only Yes cancels.
            callDialog = true;
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Paused);
            if (MessageBox.Show(Localize.GetText("アップデートを中断しますか？"), Localize.GetText("確認"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes && cts != null && !cts.IsCancellationRequested) cts.Cancel();
            taskbarProgress.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Normal);
            callDialog = false;
        }
    }
}
