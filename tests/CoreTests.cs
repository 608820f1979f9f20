/*
 * Tests the core classes against real files in a fresh temporary folder, which Dispose deletes.
 * The tests cover INI parsing and grouping, target-folder checks, the three update modes with
 * their dialog text, command-line splitting and copying to the temp folder. One test switches the
 * static Localize language and restores it in finally, because every test in the process shares
 * that setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UpdateCore;
using UpdaterCsCore;
using Xunit;
using UpdateMode = UpdateCore.UpdateManager.UpdateWorkData.UpdateMode;

namespace UpdaterCs.Tests
{
    public static class TestFiles
    {
        public static string NewDirectory()
        {
            // A GUID-named folder keeps repeated or parallel runs from sharing files.
            var dir = Path.Combine(Path.GetTempPath(), "updatercs_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void Write(string root, string relativePath, string text)
        {
            var path = Path.Combine(root, relativePath);
            // Parent folders are created first, so one call can write a nested path such as
            // "data/a/versions.txt".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }

    public class CoreTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string work = TestFiles.NewDirectory();

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        [Fact]
        public void LoadSettingGroupsPacksByTitleAndReportsBrokenSections()
        {
            // Four sections. [a] and [b] share Title Suite and [tool] has its own. [broken] lacks
            // DataDirectory, so it gives the only error. All valid sections use the same data
            // folder.
            TestFiles.Write(work, "UpdateSetting.ini",
                "; comment\n[a]\nTitle=Suite\nApplicationName=App\nCheckExistenceFileName=app.ini\nDataDirectory=data/a\nLanguage=English\nReadme=readme.txt\nTargetDirectory=target\n\n" +
                "[tool]\nTitle=Tool\nApplicationName=Tool\nCheckExistenceFileName=tool.ini\nDataDirectory=data/a\n" +
                "[broken]\nTitle=Suite\nApplicationName=Broken\nCheckExistenceFileName=x\n" +
                "[b]\nTitle=Suite\nApplicationName=Addon\nCheckExistenceFileName=app.ini\nDataDirectory=data/a\nUpdateMode=Forced\n");
            // The backslash checks that ReadVersions turns the path into "bin/app.dat".
            TestFiles.Write(work, "data/a/versions.txt", "bin\\app.dat,2\n");
            TestFiles.Write(work, "readme.txt", "hello");
            // Only [a] names a target folder, and that folder holds app.ini, so [a] alone is
            // enabled.
            TestFiles.Write(work, "target/app.ini", "");
            var errors = new List<string>();

            var setting = UpdateSetting.LoadSetting(work, errors.Add);

            // Titles come in order of first appearance. [b] joins the Suite list after [a],
            // although [tool] and [broken] stand between them.
            Assert.Equal(new[] { "Suite", "Tool" }, setting.Keys.ToArray());
            Assert.Equal(new[] { "App", "Addon" }, setting["Suite"].Select(x => x.TargetApplicationName).ToArray());
            var app = setting["Suite"][0];
            Assert.Equal(Localize.Language.English, app.initSetting.ProductLanguage);
            Assert.Equal("hello", app.readmeText);
            Assert.True(app.isApply);
            Assert.Equal("bin/app.dat", app.UpdateWorkDataList.Single().path);
            Assert.Equal(UpdateMode.Forced, setting["Suite"][1].updateMode);
            Assert.False(setting["Tool"][0].isEnabled);
            Assert.Contains("broken", Assert.Single(errors));

            // The indexes are a=0, tool=1 and b=3, because the skipped [broken] still takes 2.
            // Sorting therefore gives App, Tool, Addon.
            var reversed = new List<UpdatePack> { setting["Tool"][0], setting["Suite"][1], setting["Suite"][0] };
            UpdateSetting.SortUpdatePackList(reversed);
            Assert.Equal(new[] { "App", "Tool", "Addon" }, reversed.Select(x => x.TargetApplicationName).ToArray());

            errors.Clear();
            // The data folder has no UpdateSetting.ini, so nothing loads and exactly one error is
            // reported.
            Assert.Empty(UpdateSetting.LoadSetting(Path.Combine(work, "data"), errors.Add));
            Assert.Single(errors);
        }

        [Fact]
        public void SetUpdateTargetDirectoryAcceptsOnlyFolderWithCheckFile()
        {
            TestFiles.Write(work, "data/versions.txt", "a.dat,1\n");
            TestFiles.Write(work, "good/app.ini", "");
            Directory.CreateDirectory(Path.Combine(work, "bad"));
            // The constructor calls SetUpdateTargetDirectory(""), so the new pack starts disabled
            // with the no-folder error.
            var pack = new UpdatePack("Suite", new InitSetting { ApplicationName = "App", CheckExistenceFileName = "app.ini" }, Path.Combine(work, "data"), "", UpdateMode.CheckUpdate, 0);
            Assert.False(pack.isEnabled);
            Assert.NotEqual(string.Empty, pack.UpdateTargetError);

            Assert.True(pack.SetUpdateTargetDirectory(Path.Combine(work, "good")));
            Assert.True(pack.isEnabled);
            Assert.Equal(string.Empty, pack.UpdateTargetError);
            // good/ has no versions.txt, so a.dat has no installed version and counts as a target
            // under CheckUpdate.
            Assert.True(pack.ExistApplyData);

            // A folder without app.ini returns false, disables the pack and empties the work list
            // that the good folder had filled.
            Assert.False(pack.SetUpdateTargetDirectory(Path.Combine(work, "bad")));
            Assert.False(pack.isApply);
            Assert.Contains("app.ini", pack.UpdateTargetError);
            Assert.Empty(pack.UpdateWorkDataList);

            // Clearing returns true but leaves the pack disabled.
            Assert.True(pack.SetUpdateTargetDirectory(string.Empty));
            Assert.False(pack.isEnabled);
        }

        [Fact]
        public void UpdateModesDecideWhichFilesAreUpdated()
        {
            // Every source file is at version 2. Against installed 1, 2, 3 and none, this gives
            // the older, same, newer and new cases in that order.
            TestFiles.Write(work, "data/versions.txt", "older.dat,2\nsame.dat,2\nnewer.dat,2\nnew.dat,2\n");
            TestFiles.Write(work, "data/older.dat", "12345");
            TestFiles.Write(work, "target/versions.txt", "older.dat,1\nsame.dat,2\nnewer.dat,3\n");
            var manager = new UpdateManager(Path.Combine(work, "data"));
            manager.CreateWorkData(Path.Combine(work, "target"));
            var data = manager.UpdateWorkDataList;

            Func<UpdateMode, bool[]> targets = mode => data.Select(x => x.IsUpdateTarget(mode)).ToArray();
            Assert.Equal(new[] { true, false, false, true }, targets(UpdateMode.CheckUpdate));
            Assert.Equal(new[] { true, true, false, true }, targets(UpdateMode.SameVersion));
            Assert.Equal(new[] { true, true, true, true }, targets(UpdateMode.Forced));
            // Only older.dat exists in the source folder. "12345" is 5 bytes, and the missing
            // new.dat has size 0.
            Assert.Equal(5, data[0].fileSize);
            Assert.Equal(0, data[3].fileSize);
            // Japanese marks are expected because Japanese is the language until it is switched
            // below.
            Assert.Equal("[更新] new.dat (- -> 2)", data[3].GetDialogText(UpdateMode.CheckUpdate));
            Assert.Equal("[スキップ] newer.dat (3 -> 2)", data[2].GetDialogText(UpdateMode.SameVersion));
            Localize.SetCurrentLanguage(Localize.Language.English);
            try
            {
                Assert.Equal("[Update] older.dat (1 -> 2)", data[0].GetDialogText(UpdateMode.Forced));
            }
            finally
            {
                Localize.SetCurrentLanguage(Localize.Language.Japanese);
            }
        }

        [Fact]
        public void CommandLineIsSplitAndRead()
        {
            // The quoted "/a b" stays one item without its quotes.
            var commandLine = Utility.CommandLineSplit("-workDirectory \"/a b\" -tmpcall yes");

            Assert.Equal(new[] { "-workDirectory", "/a b", "-tmpcall", "yes" }, commandLine.ToArray());
            Assert.Equal("/a b", Utility.GetCommandLineParameter(commandLine, "-workDirectory"));
            Assert.Null(Utility.GetCommandLineParameter(commandLine, "-other"));
            Assert.True(Utility.ExistsCommandLineParameter(commandLine, "-tmpcall"));
            // An empty command line gives no items.
            Assert.False(Utility.ExistsCommandLineParameter(Utility.CommandLineSplit(""), "-tmpcall"));
        }

        [Fact]
        public void CopyFileToTmpCopiesIntoTempFolder()
        {
            // Resolves to a tmp folder inside work under the temp path, so Dispose also deletes
            // the copies.
            var folder = Path.Combine(Path.GetFileName(work), "tmp");
            TestFiles.Write(work, "core.dll", "one");
            Utility.CopyFileToTmp(Path.Combine(work, "core.dll"), folder);
            // Changing the source before the second copy checks that the existing copy is
            // overwritten.
            TestFiles.Write(work, "core.dll", "two");

            var copy = Utility.CopyFileToTmp(Path.Combine(work, "core.dll"), folder);

            Assert.Equal(Path.Combine(Path.GetTempPath(), folder, "core.dll"), copy);
            Assert.Equal("two", File.ReadAllText(copy));
            // A missing source makes File.Copy throw, and CopyFileToTmp turns that into an empty
            // string.
            Assert.Equal(string.Empty, Utility.CopyFileToTmp(Path.Combine(work, "missing.dll"), folder));
        }
    }
}
