/*
 * Runs UpdateTask.UpdateProcess from start to end on a small fixture and waits for it, recording
 * every text, progress value and error that the callbacks receive. Each test builds the same
 * source and target folders through CreateManager and then changes one thing: cancellation, a
 * missing source or a blocked target path. Every run uses CheckUpdate and a dialog check that
 * returns false.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UpdateCore;
using Xunit;
using UpdateMode = UpdateCore.UpdateManager.UpdateWorkData.UpdateMode;

namespace UpdaterCs.Tests
{
    public class UpdateTaskTests : System.IDisposable
    {
        private readonly string work = TestFiles.NewDirectory();
        private readonly List<string> texts = new List<string>();
        private readonly List<double> progress = new List<double>();
        private readonly List<string> errors = new List<string>();

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        private UpdateManager CreateManager()
        {
            // c.dat and bin/a.dat are new to the target, at 1 and 3 bytes. b.dat is at the same
            // version and is skipped. other.dat exists only in the target and must survive the
            // rewrite.
            TestFiles.Write(work, "data/versions.txt", "c.dat,3\nb.dat,1\nbin/a.dat,2\n");
            TestFiles.Write(work, "data/bin/a.dat", "aaa");
            TestFiles.Write(work, "data/b.dat", "b");
            TestFiles.Write(work, "data/c.dat", "c");
            TestFiles.Write(work, "target/versions.txt", "b.dat,1\nother.dat,7\n");
            var manager = new UpdateManager(Path.Combine(work, "data"));
            manager.CreateWorkData(Path.Combine(work, "target"));
            return manager;
        }

        private void Run(UpdateManager manager, CancellationTokenSource cts, System.Action<string> diskChange)
        {
            // Wait blocks until the task ends. Errors never surface here because UpdateProcess
            // reports them through the callback.
            UpdateTask.UpdateProcess(manager, UpdateMode.CheckUpdate, cts, () => false,
                (text, isSingle) => texts.Add(text), (value, isSingle) => progress.Add(value), diskChange, errors.Add).Wait();
        }

        private string Target(string path)
        {
            return Path.Combine(work, "target", path);
        }

        [Fact]
        public void CopiesUpdateTargetsAndRecordsVersions()
        {
            // Every source exists, so any diskChange call fails the test.
            Run(CreateManager(), new CancellationTokenSource(), text => Assert.Fail(text));

            Assert.Empty(errors);
            Assert.Equal("aaa", File.ReadAllText(Target("bin/a.dat")));
            Assert.False(File.Exists(Target("b.dat")));
            Assert.Equal(new[] { "c.dat", "bin/a.dat" }, texts);
            // c.dat gives 1 of 4 bytes, which is 0.25. bin/a.dat brings the total to 1, and the
            // closing call adds another 1.
            Assert.Equal(new[] { 0.25, 1, 1 }, progress);
            // The expected order is the entries read at the start, then the copied files in copy
            // order.
            Assert.Equal(new[] { "b.dat,1", "other.dat,7", "c.dat,3", "bin/a.dat,2" }, File.ReadAllLines(Target("versions.txt")));
        }

        [Fact]
        public void CancelledRunCopiesNothing()
        {
            var cts = new CancellationTokenSource();
            // Cancelled before the run starts, so the first check returns and nothing is copied or
            // written.
            cts.Cancel();

            Run(CreateManager(), cts, text => { });

            Assert.False(File.Exists(Target("bin/a.dat")));
            Assert.Equal(new[] { "b.dat,1", "other.dat,7" }, File.ReadAllLines(Target("versions.txt")));
        }

        [Fact]
        public void MissingSourceIsAskedForThroughDiskChange()
        {
            var manager = CreateManager();
            File.Delete(Path.Combine(work, "data/c.dat"));
            var asked = new List<string>();

            // The callback restores the file, so the loop ends after one prompt and the restored
            // content is copied.
            Run(manager, new CancellationTokenSource(), text => { asked.Add(text); TestFiles.Write(work, "data/c.dat", "inserted"); });

            Assert.Contains("c.dat", Assert.Single(asked));
            Assert.Equal("inserted", File.ReadAllText(Target("c.dat")));
        }

        [Fact]
        public void UnwritableTargetReportsErrorAndKeepsCopiedVersions()
        {
            var manager = CreateManager();
            // A file named bin makes CreateDirectory fail for bin/a.dat. By then c.dat has already
            // been copied.
            TestFiles.Write(work, "target/bin", "a file where a folder must be");

            Run(manager, new CancellationTokenSource(), text => { });

            Assert.Single(errors);
            // c.dat was recorded before the failure, so finally still writes it, while bin/a.dat
            // stays out.
            Assert.Equal(new[] { "b.dat,1", "other.dat,7", "c.dat,3" }, File.ReadAllLines(Target("versions.txt")));
        }
    }
}
