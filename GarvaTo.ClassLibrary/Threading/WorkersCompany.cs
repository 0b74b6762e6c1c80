/*
 * Runs tasks on a growing pool of Worker objects, keeping each worker's state in a row of a
 * statistics table keyed by the same id as the worker list. A caller first calls MakeReservation,
 * which picks a worker whose row is not busy or hires a new one while the count is under
 * WorkersLimit, and then AddTask, which starts that reserved worker with an argument. The worker's
 * start, progress and completion events update its row and are then passed on through DoTask,
 * TaskProgressChanged and TaskCompleted. A row's ProgressState moves from Reserved to Tasked,
 * Working and then Completed or Cancelled, and IsBusy stays true from reservation until
 * completion. Most list and table access happens under the writer lock, taken with a ten-second
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarvaTo.ClassLibrary.Threading
{
    public class WorkersCompany : IDisposable
    {
        /// <summary>
        /// Keys are the WorkerId of each worker's statistics row; hireWorker and fireWorker change
        /// the list and the table together.
        /// </summary>
        SortedList<int, Worker> m_workersList;
        /// <summary>
        /// Working Workers.
        /// </summary>
        public SortedList<int, Worker> WorkersList
        {
            get { return m_workersList; }
        }

        WorkersStatistics.WorkersDataTable m_statistics;
        public WorkersStatistics.WorkersDataTable Statistics
        {
            get { return m_statistics; }
        }

        /// <summary>
        /// ReaderWriterLock throws an ApplicationException when the writer lock cannot be taken
        /// within this timeout.
        /// </summary>
        TimeSpan lockerTimeout;
        ReaderWriterLock m_locker;
        public ReaderWriterLock Locker
        {
            get { return m_locker; }
        }

        string m_name;
        /// <summary>
        /// Company Name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        int m_workersLimit;
        public int WorkersLimit
        {
            get { return m_workersLimit; }
            set { m_workersLimit = value; }
        }

        /// <summary>
        /// With 4 processors this gives 100 workers, which is also the default WorkersLimit.
        /// </summary>
        public int WorkersLimitMaxValue
        {
            get
            {
                // Standard: plus 25 workers per processor.
                return 25 * Environment.ProcessorCount;
            }
        }

        #region <events>

        event DoWorkEventHandler DoWork;
        /// <summary>
        /// The public events wrap private delegates, and their accessors are synchronized on the
        /// instance so subscriptions from several threads do not race.
        /// </summary>
        public event DoWorkEventHandler DoTask
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { DoWork += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { DoWork -= value; }
        }

        event ProgressChangedEventHandler ProgressChanged;
        public event ProgressChangedEventHandler TaskProgressChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ProgressChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ProgressChanged -= value; }
        }

        event RunWorkerCompletedEventHandler RunWorkerCompleted;
        public event RunWorkerCompletedEventHandler TaskCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { RunWorkerCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { RunWorkerCompleted -= value; }
        }

        #endregion

        #region Private Methods

        public WorkersCompany()
        {
            InitWorkersCompany(string.Empty);
        }

        public WorkersCompany(string name)
        {
            InitWorkersCompany(name);
        }

        private void InitWorkersCompany(string name)
        {
            m_name = name;
            m_workersLimit = WorkersLimitMaxValue;
            m_workersList = new SortedList<int, Worker>();
            lockerTimeout = new TimeSpan(0, 0, 10);
            m_locker = new ReaderWriterLock();
            m_statistics = new WorkersStatistics.WorkersDataTable();
            m_locker.AcquireWriterLock(lockerTimeout);
            try
            {
            }
            finally
            {
                m_locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Creates the worker's statistics row first and takes the row's WorkerId as the worker's
        /// Id, so list key and row key match, then subscribes to the worker's three events. It
        /// returns null if the list already holds the worker's current Id. MakeReservation calls it
        /// while already holding the writer lock, which ReaderWriterLock allows on the same thread;
        /// the release here only lowers the nesting count.
        /// </summary>
        private WorkersStatistics.WorkersRow hireWorker(Worker worker)
        {
            WorkersStatistics.WorkersRow workerRow = null;
            m_locker.AcquireWriterLock(lockerTimeout);
            if (!m_workersList.ContainsKey(worker.Id))
            {
                workerRow = m_statistics.NewWorkersRow();
                workerRow.ProgressState = string.Empty;
                workerRow.RecordCreated = DateTime.Now;
                workerRow.RecordModified = workerRow.RecordCreated;
                m_statistics.AddWorkersRow(workerRow);
                m_statistics.AcceptChanges();
                worker.Id = workerRow.WorkerId;
                m_workersList.Add(worker.Id, worker);
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            }
            m_locker.ReleaseWriterLock();
            return workerRow;
        }

        /// <summary>
        /// Removes the worker from the list and its statistics row together, and returns false when
        /// the worker's Id is not in the list.
        /// </summary>
        private bool fireWorker(Worker worker)
        {
            bool isDeleted = false;
            m_locker.AcquireWriterLock(lockerTimeout);
            if (m_workersList.ContainsKey(worker.Id))
            {
                m_workersList.Remove(worker.Id);
                m_statistics.RemoveWorkersRow(m_statistics.FindByWorkerId(worker.Id));
                m_statistics.AcceptChanges();
                isDeleted = true;
            }
            m_locker.ReleaseWriterLock();
            return isDeleted;
        }

        /// <summary>
        /// Marks the row Working and records the worker thread's name as its message before the
        /// caller's DoTask handlers run.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_locker.AcquireWriterLock(lockerTimeout);
            Worker worker = (Worker)sender;
            WorkersStatistics.WorkersRow workerRow = m_statistics.FindByWorkerId(worker.Id);
            workerRow.Message = worker.Thread.Name;
            workerRow.ProgressState = "Working";
            m_locker.ReleaseWriterLock();
            // Subscribers are raised after the writer lock is released, so the lock is not held
            // while caller code runs.
            if (DoWork != null) DoWork(sender, e);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            m_locker.AcquireWriterLock(lockerTimeout);
            Worker worker = (Worker)sender;
            WorkersStatistics.WorkersRow workerRow = m_statistics.FindByWorkerId(worker.Id);
            workerRow.Progress = e.ProgressPercentage;
            workerRow.RecordModified = DateTime.Now;
            m_locker.ReleaseWriterLock();
            if (ProgressChanged != null) ProgressChanged(sender, e);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_locker.AcquireWriterLock(lockerTimeout);
            Worker worker = (Worker)sender;
            WorkersStatistics.WorkersRow workerRow = m_statistics.FindByWorkerId(worker.Id);
            // CompletedTasks counts every finished run, cancelled or not; clearing IsBusy makes
            // the worker selectable again by MakeReservation's "IsBusy = False" filter.
            workerRow.CompletedTasks += 1;
            if (e.Cancelled)
            {
                workerRow.ProgressState = "Cancelled";
            }
            else
            {
                workerRow.ProgressState = "Completed";
            }
            workerRow.IsBusy = false;
            workerRow.RecordModified = DateTime.Now;
            m_locker.ReleaseWriterLock();
            if (RunWorkerCompleted != null) RunWorkerCompleted(sender, e);
        }

        public bool AddTask(Worker worker, object argument)
        {
            bool isAdded = false;
            m_locker.AcquireWriterLock(lockerTimeout);
            // Find worker.
            WorkersStatistics.WorkersRow workerRow = m_statistics.FindByWorkerId(worker.Id);
            // Only a worker reserved through MakeReservation is tasked and started; the return value
            // reports whether that happened.
            if (workerRow.ProgressState == "Reserved")
            {
                workerRow.IsBusy = true;
                workerRow.ProgressState = "Tasked";
                isAdded = true;
            }
            m_locker.ReleaseWriterLock();
            // The worker is started only after the writer lock is released, so worker_DoWork can
            // take it when the run begins.
            if (isAdded) worker.RunWorkerAsync(argument);
            return isAdded;
        }

        /// <summary>
        /// Returns null when every worker is busy and the list has reached WorkersLimit; with a
        /// limit of 2 and two busy workers, nothing is reserved. A non-null result has to be passed
        /// to AddTask to start, since only rows in the Reserved state are tasked.
        /// </summary>
        public Worker MakeReservation()
        {
            m_locker.AcquireWriterLock(lockerTimeout);
            // The first row this select returns is reused before any new worker is hired.
            WorkersStatistics.WorkersRow[] workerRows = (WorkersStatistics.WorkersRow[])m_statistics.Select("IsBusy = False");
            WorkersStatistics.WorkersRow workerRow = null;
            Worker worker = null;
            // If free worker was found then
            if (workerRows.Length > 0)
            {
                // Get first worker and worker instance.
                workerRow = workerRows[0];
                // The list is indexed by the row's WorkerId, the same key hireWorker stored it
                // under.
                worker = m_workersList[workerRow.WorkerId];
            }
            else if (m_workersList.Count < WorkersLimit)
            {
                // Add new worker to company.
                worker = new Worker();
                workerRow = hireWorker(worker);
            }
            if (worker != null)
            {
                // A reserved worker counts as busy, so no other caller reserves it before its task
                // is added.
                workerRow.IsBusy = true;
                workerRow.ProgressState = "Reserved";
            }
            m_locker.ReleaseWriterLock();
            // Return working worker
            return worker;
        }
        #endregion
        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_statistics.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
