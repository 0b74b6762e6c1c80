/*
 * Keeps a short-lived, in-memory log of file system changes in a typed changes table, with a
 * DataView over it for filtering. AddLogRow turns a change into a row, splitting each path through
 * the PathConvert helper and stamping the row with its creation time. A timer ticking every minute
 * removes rows older than the autoclean timeout of ten minutes, so each entry lives for ten to
 * eleven minutes. AddLogRow and the sweep both lock the table, because the sweep runs on a timer
 * thread.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Permissions;
using System.Globalization;

namespace GarvaTo.ClassLibrary.IO
{
    public class MonitorChangeLog : IDisposable
    {
        #region <variables>

        /// <summary>
        /// Each row is one logged change; within this class the table is only written under a lock
        /// on itself, which the timer sweep shares.
        /// </summary>
        MonitorData.ChangesDataTable m_table;
        public MonitorData.ChangesDataTable Table
        {
            get { return m_table; }
        }

        DataView m_view;
        public DataView View { get { return m_view; } }

        PathConvert m_pathConverter;
        public PathConvert PathConverter { get { return m_pathConverter; } }

        /// <summary>
        /// Holds -1 until the first row is added, then the RecordId read from the most recently
        /// added row.
        /// </summary>
        int m_lastRecordId;
        public int LastRecordId
        {
            get { return m_lastRecordId; }
        }

        #endregion
        #region <constructor>
        public MonitorChangeLog()
            : base()
        {
            m_lastRecordId = -1;
            m_autocleanTimeout = new TimeSpan(0, 10, 0);
            m_pathConverter = new PathConvert();
            m_table = new MonitorData.ChangesDataTable();
            m_view = new DataView();
            m_view.Table = m_table;

            //--------------------------------------------------
            // Create timer to avoid duplicate changes.
            //--------------------------------------------------
            m_cleanTimer = new System.Timers.Timer();
            m_cleanTimer.Elapsed += new System.Timers.ElapsedEventHandler(CleanTimer_Elapsed);
            m_cleanTimer.AutoReset = true;
            // With a one-minute tick and a ten-minute timeout, a row created at 12:00:30 survives
            // the 12:10:00 tick (cutoff 12:00:00) and is removed at the 12:11:00 tick (cutoff
            // 12:01:00).
            m_cleanTimer.Interval = new TimeSpan(0, 1, 0).TotalMilliseconds;
            m_cleanTimer.Enabled = true;
        }

        TimeSpan m_autocleanTimeout;
        /// <summary>
        /// Amount of minutes the alarm stay in the watcher. 
        /// This is to remove duplicate entries that may occurt, while files are changed by something else like 'cygwin.exe'.
        /// This also helps to increase its performance greatly.
        /// </summary>
        public TimeSpan AutocleanTimeout
        {
            get { return m_autocleanTimeout; }
        }

        System.Timers.Timer m_cleanTimer;
        public System.Timers.Timer CleanTimer { get { return m_cleanTimer; } }

        /// <summary>
        /// Time is up, delete alarm.
        /// </summary>
        void CleanTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The sweep runs on a pool thread, so it holds the table's lock, as AddLogRow does.
            lock (m_table)
            {
                DateTime dateTo = DateTime.Now.Subtract(m_autocleanTimeout);
                // The cutoff is written in invariant format between # delimiters, the DataTable
                // filter syntax for date literals, so the filter parses the same under any
                // culture; at 12:30:00 it selects rows created before 12:20:00.
                DataRow[] rows = m_table.Select("RecordCreated < #"
                + (dateTo.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo)) + "#");
                bool needRefresh = false;
                for (int i = 0; i < rows.Length; i++)
                {
                    // Rows.Remove takes each row out of the table at once rather than marking it
                    // deleted.
                    m_table.Rows.Remove(rows[i]);
                    needRefresh = true;

                }
                // AcceptChanges runs only when at least one row was removed, and it also commits
                // the pending state of every remaining row.
                if (needRefresh) m_table.AcceptChanges();
            }
        }

        #endregion
        #region <public>

        /// <summary>
        /// Add file change information to the log table.
        /// </summary>
        /// <param name="fullPathOld">Old file full name.</param>
        /// <param name="fullPath">File full name.</param>
        /// <param name="changeType">Changed type.</param>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public MonitorData.ChangesRow AddLogRow(string fullPathOld, string fullPath, bool isFolder, string changeType, FileSystemWatcher watcher)
        {
            if (watcher == null) throw new ArgumentNullException("watcher");
            //--------------------------------------------------
            // Add new row.
            //--------------------------------------------------
            lock (m_table)
            {
                MonitorData.ChangesRow row = m_table.NewChangesRow();
                row.VirtualFolder = m_pathConverter.GetParentFolderVirtual(fullPath);
                row.VirtualFolderOld = m_pathConverter.GetParentFolderVirtual(fullPathOld); ;
                row.FileFullName = fullPath;
                row.FileFullNameOld = fullPathOld;
                row.FileNameOld = m_pathConverter.GetFileName(fullPathOld);
                row.FileName = m_pathConverter.GetFileName(fullPath);
                row.ChangeType = changeType;
                row.NotifyFilter = watcher.NotifyFilter.ToString();
                row.IsFolder = isFolder;
                row.RecordCreated = DateTime.Now;
                // Every change type except "Changed" is marked completed as soon as it is logged.
                row.IsCompleted = (changeType != "Changed");
                m_table.AddChangesRow(row);
                m_lastRecordId = row.RecordId;
                return row;
            }
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is disposed ahead of the table and view that its sweep works on.
                m_cleanTimer.Dispose();
                m_view.Dispose();
                m_table.Dispose();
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
