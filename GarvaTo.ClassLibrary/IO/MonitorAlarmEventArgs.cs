using System;
using System.IO;

namespace GarvaTo.ClassLibrary.IO
{
    /// <summary>
    /// Carries one file system change together with whether the target is a folder and which
    /// watcher raised it. Every property is settable, so a handler can adjust the values before
    /// passing them on.
    /// </summary>
    public class MonitorAlarmEventArgs : EventArgs
    {
        #region <alarm variables>

        WatcherChangeTypes m_changeType;
        /// <summary>
        /// Gets the type of change that occurred.
        /// </summary>
        public WatcherChangeTypes ChangeType
        {
            get { return m_changeType; }
            set { m_changeType = value; }
        }

        string m_fullPath;
        /// <summary>
        /// Gets the path of the directory where the change occurred.
        /// </summary>
        public string FullPath
        {
            get { return m_fullPath; }
            set { m_fullPath = value; }
        }

        string m_name;
        /// <summary>
        /// Gets the name of the file or directory that changed.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        string m_oldFullPath;
        /// <summary>
        /// Gets the original path of the file or directory where the change occurred.
        /// </summary>
        public string OldFullPath
        {
            get { return m_oldFullPath; }
            set { m_oldFullPath = value; }
        }

        string m_oldName;
        /// <summary>
        /// Gets the old name of the file or directory that was changed.
        /// </summary>
        public string OldName
        {
            get { return m_oldName; }
            set { m_oldName = value; }
        }


        /// <summary>
        /// Supplied by the caller rather than read from the event, because the event itself does
        /// not say whether the path is a file or a folder.
        /// </summary>
        bool m_isFolder;
        /// <summary>
        /// Gets the information is file or folder.
        /// </summary>
        public bool IsFolder
        {
            get { return m_isFolder; }
            set { m_isFolder = value; }
        }

        FileSystemWatcher m_watcher;
        /// <summary>
        /// Gets the source watcher.
        /// </summary>
        public FileSystemWatcher Watcher
        {
            get { return m_watcher; }
            set { m_watcher = value; }
        }

        #endregion
        #region <constructor>
        /// <summary>
        /// Rename constructor: copies both the new and the old path and name from the rename event.
        /// </summary>
        public MonitorAlarmEventArgs(RenamedEventArgs e, bool isFolder, FileSystemWatcher watcher)
        {
            if (e == null) throw new ArgumentNullException("e");
            m_changeType = e.ChangeType;
            m_fullPath = e.FullPath;
            m_name = e.Name;
            m_oldFullPath = e.OldFullPath;
            m_oldName = e.OldName;
            m_isFolder = isFolder;
            m_watcher = watcher;
        }

        /// <summary>
        /// Plain change constructor: OldFullPath and OldName stay null, since a non-rename event
        /// carries no previous name.
        /// </summary>
        public MonitorAlarmEventArgs(FileSystemEventArgs e, bool isFolder, FileSystemWatcher watcher)
        {
            if (e == null) throw new ArgumentNullException("e");
            m_changeType = e.ChangeType;
            m_fullPath = e.FullPath;
            m_name = e.Name;
            m_isFolder = isFolder;
            m_watcher = watcher;
        }
        #endregion
    }
}
