/*
 * Exercises three parts of the class library in-process: the rows MonitorChangeLog records from
 * file system events, the timer that sweeps its stale rows, and the worker pool of WorkersCompany
 * with its statistics rows. The assembly attribute turns off parallel test runs for the whole test
 * assembly. Tests that set the process-wide SQL_STANDIN_DIR variable, or that drive a window,
 * therefore run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GarvaTo.ClassLibrary.IO;
using GarvaTo.ClassLibrary.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ClassLibraryTests
    {
        /// <summary>
        /// Used only as a path string inside the event arguments and row paths; the tests never
        /// create this folder.
        /// </summary>
        static string Folder = Path.Combine(Path.GetTempPath(), "monitored");

        [Fact]
        public void LogsRenameAndPlainChange()
        {
            using (var watcher = new FileSystemWatcher())
            using (var log = new MonitorChangeLog())
            {
                // The event arguments take the directory, the new name and the old name, and the
                // bool marks a folder, as the IsFolder assertions below show: false here, true for
                // the plain change.
                var rename = new MonitorAlarmEventArgs(new RenamedEventArgs(WatcherChangeTypes.Renamed, Folder, "new.txt", "old.txt"), false, watcher);
                var renamed = log.AddLogRow(rename.OldFullPath, rename.FullPath, rename.IsFolder, rename.ChangeType.ToString(), rename.Watcher);
                var change = new MonitorAlarmEventArgs(new FileSystemEventArgs(WatcherChangeTypes.Changed, Folder, "data"), true, watcher);
                var changed = log.AddLogRow(change.OldFullPath, change.FullPath, change.IsFolder, change.ChangeType.ToString(), change.Watcher);

                // Each row lands in both the table and its view. The rename row splits each full
                // path into folder and name and counts as completed. The plain change has no old
                // path, so its old name and old folder stay null and it is not completed.
                Assert.Equal(2, log.Table.Rows.Count);
                Assert.Equal(2, log.View.Count);
                Assert.Equal(Folder, renamed.VirtualFolder);
                Assert.Equal(Folder, renamed.VirtualFolderOld);
                Assert.Equal("new.txt", renamed.FileName);
                Assert.Equal("old.txt", renamed.FileNameOld);
                Assert.Equal("Renamed", renamed.ChangeType);
                Assert.True(renamed.IsCompleted);
                Assert.Equal("data", changed.FileName);
                Assert.Null(changed.FileNameOld);
                Assert.Null(changed.VirtualFolderOld);
                Assert.True(changed.IsFolder);
                Assert.False(changed.IsCompleted);
                // The row keeps the watcher's NotifyFilter as text, and LastRecordId follows the
                // newest row, whose id differs from the first.
                Assert.Equal(watcher.NotifyFilter.ToString(), changed.NotifyFilter);
                Assert.Equal(changed.RecordId, log.LastRecordId);
                Assert.NotEqual(renamed.RecordId, changed.RecordId);
                // With both the old path and the watcher null, the call is expected to throw
                // ArgumentNullException rather than add a row.
                Assert.Throws<ArgumentNullException>(() => log.AddLogRow(null, rename.FullPath, false, "Created", null));
            }
        }

        [Fact]
        public void CleanTimerRemovesOnlyRowsOlderThanTimeout()
        {
            using (var watcher = new FileSystemWatcher())
            using (var log = new MonitorChangeLog())
            {
                // Many old rows keep the sweep busy on its pool thread while new rows are added.
                for (int i = 0; i < 5000; i++)
                    log.AddLogRow(null, Path.Combine(Folder, "old.txt"), false, "Created", watcher).RecordCreated = DateTime.Now - log.AutocleanTimeout - TimeSpan.FromMinutes(1);
                // fresh is the only row younger than AutocleanTimeout, because each of the 5000
                // rows above is backdated one minute past it.
                var fresh = log.AddLogRow(null, Path.Combine(Folder, "new.txt"), false, "Created", watcher);
                // A 50 ms interval starts the sweep soon. The loop adds a row on each pass and
                // counts in added every row not backdated, starting with fresh. For example, after
                // 3 passes the table holds 5004 rows and added is 4. Once the sweep has removed
                // the 5000 old rows, the count equals added and the loop ends, or it ends after
                // five seconds.
                log.CleanTimer.Interval = 50;
                int added = 1;
                for (var wait = Stopwatch.StartNew(); wait.ElapsedMilliseconds < 5000 && log.Table.Rows.Count > added; added++)
                    log.AddLogRow(null, Path.Combine(Folder, "new.txt"), false, "Created", watcher);
                // Equality shows that only the backdated rows went, none of those added while the
                // sweep ran, and that fresh kept its place at the top.
                Assert.Equal(added, log.Table.Rows.Count);
                Assert.Same(fresh, log.Table.Rows[0]);
            }
        }

        [Fact]
        public void WorkerPoolRunsReusesAndLimitsWorkers()
        {
            using (var company = new WorkersCompany("Test"))
            using (var progressed = new AutoResetEvent(false))
            using (var completed = new AutoResetEvent(false))
            using (var gate = new ManualResetEvent(false))
            {
                // With a limit of one, a second reservation must return null while the first
                // worker is held.
                company.WorkersLimit = 1;
                string stateInTask = null;
                object result = null;
                // The handler runs on the worker. It reads the state the statistics row shows
                // mid-task, reports 50 percent, and then either waits on gate and cancels, or
                // returns the argument followed by " done".
                company.DoTask += (sender, e) =>
                {
                    var worker = (Worker)sender;
                    stateInTask = company.Statistics.FindByWorkerId(worker.Id).ProgressState;
                    worker.ReportProgress(50);
                    if ((string)e.Argument == "cancel")
                    {
                        gate.WaitOne(5000);
                        e.Cancel = true;
                    }
                    else e.Result = e.Argument + " done";
                };
                company.TaskProgressChanged += (sender, e) => progressed.Set();
                company.TaskCompleted += (sender, e) => { result = e.Cancelled ? "cancelled" : e.Result; completed.Set(); };

                // A reserved worker shows Reserved before it has any task.
                var first = company.MakeReservation();
                Assert.Equal("Reserved", company.Statistics.FindByWorkerId(first.Id).ProgressState);
                Assert.Null(company.MakeReservation());
                Assert.True(company.AddTask(first, "task"));
                // completed is awaited before progressed. AutoResetEvent keeps its signal until it
                // is waited on, so the order of the two waits does not matter.
                Assert.True(completed.WaitOne(5000));
                Assert.True(progressed.WaitOne(5000));
                // This row is fetched once and checked again after the second task, so the
                // statistics row is expected to be updated in place.
                var row = company.Statistics.FindByWorkerId(first.Id);
                Assert.Equal("Working", stateInTask);
                Assert.Equal("task done", result);
                Assert.Equal("Completed", row.ProgressState);
                Assert.Equal(50, row.Progress);
                Assert.Equal(1, row.CompletedTasks);
                Assert.False(row.IsBusy);

                // After completing, the same worker is handed out again. While it runs the cancel
                // task, it accepts no second task and allows no new reservation.
                var again = company.MakeReservation();
                Assert.Same(first, again);
                Assert.True(company.AddTask(again, "cancel"));
                Assert.False(company.AddTask(again, "again"));
                Assert.Null(company.MakeReservation());
                // Releasing gate lets the handler set Cancel. The completed handler then sees
                // Cancelled, and CompletedTasks also counts the cancelled task, reaching 2.
                gate.Set();
                Assert.True(completed.WaitOne(5000));
                Assert.Equal("cancelled", result);
                Assert.Equal("Cancelled", row.ProgressState);
                Assert.Equal(2, row.CompletedTasks);
                Assert.Single(company.WorkersList);
            }
        }
    }
}
