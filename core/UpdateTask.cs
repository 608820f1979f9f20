/*
 * Runs one pack's copy on a thread-pool task and keeps the target's versions.txt in step with what
 * was copied. The work list is filtered with IsUpdateTarget once at the start. Each file is copied
 * and then recorded in an in-memory copy of the target's versions. That copy is written back in
 * finally only when at least one file was copied. All callbacks are invoked on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace UpdateCore
{
    public static class UpdateTask
    {
        /// <summary>
        /// Copies the pack's update targets to the target folder off the UI thread. It waits while
        /// isDialogOpen says a prompt is open, stops when cts is cancelled, and asks through
        /// diskChange for a missing source. The target's versions.txt records every file copied,
        /// also when the run stops early. Errors go to error and are not thrown.
        /// </summary>
        public static Task UpdateProcess(UpdateManager updateManager, UpdateManager.UpdateWorkData.UpdateMode updateMode, CancellationTokenSource cts,
            Func<bool> isDialogOpen, Action<string, bool> setText, Action<double, bool> setProgress, Action<string> diskChange, Action<string> error)
        {
            return Task.Run(() =>
            {
                // FindAll builds a new list here, so later changes to the work list do not affect
                // this run.
                var targetList = updateManager.UpdateWorkDataList.FindAll(x => x.IsUpdateTarget(updateMode));
                // Sizes were taken when CreateWorkData ran. A source that was missing then counts
                // as 0 bytes even after it is inserted.
                long totalSize = 0;
                long copiedSize = 0;
                foreach (var x in targetList)
                {
                    totalSize += x.fileSize;
                }
                var versionsPath = Path.Combine(updateManager.TargetDirectory, UpdateManager.VersionsFileName);
                Dictionary<string, int> versions = null;
                bool copied = false;
                try
                {
                    versions = UpdateManager.ReadVersions(versionsPath);
                    foreach (var workData in targetList)
                    {
                        // Blocks the worker, polling every 50 ms while a prompt is open, so no
                        // copy starts under an open dialog.
                        while (isDialogOpen())
                        {
                            Thread.Sleep(50);
                        }
                        if (cts.IsCancellationRequested)
                        {
                            return;
                        }
                        // diskChange is called again on each pass. The loop ends only when the
                        // source appears or cts is cancelled, for example inside the callback.
                        while (!File.Exists(workData.sourcePath))
                        {
                            diskChange(Localize.GetText("「%s」が見つかりません。\nこのファイルが入ったディスクを挿入して「はい」を押して下さい。").Replace("%s", workData.path));
                            if (cts.IsCancellationRequested)
                            {
                                return;
                            }
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(workData.targetPath));
                        File.Copy(workData.sourcePath, workData.targetPath, true);
                        // Recorded only after File.Copy returns, so a file whose copy throws stays
                        // out of versions.txt.
                        versions[workData.path] = workData.version;
                        copied = true;
                        copiedSize += workData.fileSize;
                        setText(workData.path, true);
                        // Progress is measured in bytes. With sizes 1 and 3, the first file
                        // reports 0.25 and the second 1. A total of 0 reports 1 at every step.
                        setProgress(totalSize > 0 ? (double)copiedSize / totalSize : 1, true);
                    }
                    setProgress(1, true);
                }
                catch (Exception ex)
                {
                    error(ex.Message);
                }
                finally
                {
                    // Skipped when nothing was copied, so a cancel or failure before the first
                    // copy leaves versions.txt untouched. Otherwise the entries read at the start,
                    // plus every copied file, are written, also after a cancel or an exception.
                    if (copied)
                    {
                        try
                        {
                            UpdateManager.WriteVersions(versionsPath, versions);
                        }
                        catch (Exception ex)
                        {
                            // A failed write is reported through error as well, so error can be
                            // called twice in one run.
                            error(ex.Message);
                        }
                    }
                }
            });
        }
    }
}
