/*
 * Watches the folder named by the first argument, including subfolders, and writes each created,
 * changed, deleted or renamed entry into a MonitorChangeLog, printing the row it gets back. The
 * watcher is enabled before RunTasks, which blocks until three WorkersCompany tasks have completed
 * and then prints the company's statistics rows. The sleep for the given seconds begins only after
 * that. The watcher's events share one log and the console, so Log takes a shared lock around
 * both.
 */
using System;
using System.IO;
using System.Threading;
using GarvaTo.ClassLibrary.IO;
using GarvaTo.ClassLibrary.Threading;

namespace GarvaTo.ClassLibrary.Example
{
    /// <summary>
    /// Watches a folder and logs each change through MonitorChangeLog, and runs a few tasks
    /// through WorkersCompany.
    /// </summary>
    class Program
    {
        /// <summary>
        /// FileSystemWatcher raises its events on thread-pool threads, so two changes can reach Log
        /// at once; this lock keeps each AddLogRow together with its console line.
        /// </summary>
        static readonly object sync = new object();

        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: GarvaTo.ClassLibrary.Example <folder> [seconds to watch, default 10]");
                return;
            }
            // A missing second argument gives 10 seconds; a non-numeric one makes int.Parse throw
            // FormatException before anything is watched.
            int seconds = args.Length > 1 ? int.Parse(args[1]) : 10;
            using (var log = new MonitorChangeLog())
            using (var watcher = new FileSystemWatcher(args[0]))
            {
                watcher.IncludeSubdirectories = true;
                // Directory.Exists is asked when the event arrives, so a deleted folder no longer
                // exists and is logged with IsFolder false.
                FileSystemEventHandler changed = (sender, e) => Log(log, new MonitorAlarmEventArgs(e, Directory.Exists(e.FullPath), watcher));
                watcher.Created += changed;
                watcher.Changed += changed;
                watcher.Deleted += changed;
                // Renamed takes a RenamedEventHandler, so the shared FileSystemEventHandler above
                // cannot be attached to it.
                watcher.Renamed += (sender, e) => Log(log, new MonitorAlarmEventArgs(e, Directory.Exists(e.FullPath), watcher));
                watcher.EnableRaisingEvents = true;
                Console.WriteLine("Watching " + Path.GetFullPath(args[0]) + " for " + seconds + " seconds.");
                RunTasks();
                // RunTasks has already blocked until its tasks finished, so an argument of 10
                // keeps watching for 10 000 ms after the task output.
                Thread.Sleep(seconds * 1000);
            }
        }

        static void Log(MonitorChangeLog log, MonitorAlarmEventArgs e)
        {
            lock (sync)
            {
                var row = log.AddLogRow(e.OldFullPath, e.FullPath, e.IsFolder, e.ChangeType.ToString(), e.Watcher);
                Console.WriteLine("Change {0}: {1} {2} in {3}{4}{5}", row.RecordId, row.ChangeType, row.FileName, row.VirtualFolder,
                    row.IsFolder ? " (folder)" : "", row.FileNameOld == null ? "" : " (was " + row.FileNameOld + ")");
            }
        }

        static void RunTasks()
        {
            using (var company = new WorkersCompany("Example"))
            using (var done = new CountdownEvent(3))
            {
                company.DoTask += (sender, e) =>
                {
                    // Progress goes 25, 50, 75, 100, with 100 ms before each report, so one task
                    // takes about 400 ms.
                    for (int percent = 25; percent <= 100; percent += 25)
                    {
                        Thread.Sleep(100);
                        ((Worker)sender).ReportProgress(percent);
                    }
                    // The result echoes the argument, for example "task 2", which the
                    // TaskCompleted handler prints.
                    e.Result = e.Argument;
                };
                company.TaskProgressChanged += (sender, e) => Console.WriteLine("Worker {0}: {1}%", ((Worker)sender).Id, e.ProgressPercentage);
                company.TaskCompleted += (sender, e) =>
                {
                    Console.WriteLine("Worker {0}: {1} completed", ((Worker)sender).Id, e.Result);
                    // The countdown starts at 3, one for each task added below, so Wait returns
                    // only after the third completion; a task that never completes leaves Wait
                    // blocked.
                    done.Signal();
                };
                for (int i = 1; i <= 3; i++)
                    company.AddTask(company.MakeReservation(), "task " + i);
                done.Wait();
                Thread.Sleep(200);
                Console.WriteLine("WorkerId  ProgressState  Progress  CompletedTasks");
                foreach (WorkersStatistics.WorkersRow row in company.Statistics.Rows)
                    Console.WriteLine("{0,-9} {1,-14} {2,-9} {3}", row.WorkerId, row.ProgressState, row.Progress, row.CompletedTasks);
            }
        }
    }
}
