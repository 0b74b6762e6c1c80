/*
 * Defines a typed DataSet whose Workers table keeps one row per worker, keyed by an
 * auto-incremented WorkerId. As in MonitorData, the row-builder overrides make each row a
 * WorkersRow. Rows are built detached by NewWorkersRow, added with AddWorkersRow, looked up by id
 * through the primary key and removed outright.
 */
using System;
using System.Data;

namespace GarvaTo.ClassLibrary.Threading
{
    /// <summary>
    /// Typed DataSet of the statistics that WorkersCompany keeps, one row a hired worker.
    /// </summary>
    public class WorkersStatistics : DataSet
    {
        /// <summary>
        /// WorkerId is the key, assigned by the table; a new row is idle and has no task counted.
        /// </summary>
        public class WorkersDataTable : DataTable
        {
            public WorkersDataTable()
                : base("Workers")
            {
                // Seed 0 and step 1 are the defaults, so the first row gets WorkerId 0 and the
                // next gets 1, never the -1 that a Worker holds before it is hired.
                DataColumn workerId = Columns.Add("WorkerId", typeof(int));
                workerId.AutoIncrement = true;
                Columns.Add("ProgressState", typeof(string));
                // Progress, CompletedTasks and IsBusy default to 0, 0 and false, so a new row
                // reads as idle with no task counted. RecordCreated and RecordModified have no
                // default, and their getters throw InvalidCastException until they are set.
                Columns.Add("Progress", typeof(int)).DefaultValue = 0;
                Columns.Add("CompletedTasks", typeof(int)).DefaultValue = 0;
                Columns.Add("IsBusy", typeof(bool)).DefaultValue = false;
                Columns.Add("Message", typeof(string));
                Columns.Add("RecordCreated", typeof(DateTime));
                Columns.Add("RecordModified", typeof(DateTime));
                PrimaryKey = new DataColumn[] { workerId };
            }

            public WorkersRow NewWorkersRow()
            {
                return (WorkersRow)NewRow();
            }

            public void AddWorkersRow(WorkersRow row)
            {
                Rows.Add(row);
            }

            public void RemoveWorkersRow(WorkersRow row)
            {
                // Rows.Remove takes the row out at once instead of marking it deleted, so
                // FindByWorkerId afterwards gives null for that id.
                Rows.Remove(row);
            }

            public WorkersRow FindByWorkerId(int workerId)
            {
                // Rows.Find searches the primary key set in the constructor and gives null for an
                // unknown id, which the cast passes through.
                return (WorkersRow)Rows.Find(workerId);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WorkersRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(WorkersRow);
            }
        }

        public class WorkersRow : DataRow
        {
            internal WorkersRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int WorkerId { get { return (int)this["WorkerId"]; } }
            public string ProgressState { get { return this["ProgressState"] as string; } set { this["ProgressState"] = value; } }
            public int Progress { get { return (int)this["Progress"]; } set { this["Progress"] = value; } }
            public int CompletedTasks { get { return (int)this["CompletedTasks"]; } set { this["CompletedTasks"] = value; } }
            public bool IsBusy { get { return (bool)this["IsBusy"]; } set { this["IsBusy"] = value; } }
            public string Message { get { return this["Message"] as string; } set { this["Message"] = value; } }
            public DateTime RecordCreated { get { return (DateTime)this["RecordCreated"]; } set { this["RecordCreated"] = value; } }
            public DateTime RecordModified { get { return (DateTime)this["RecordModified"]; } set { this["RecordModified"] = value; } }
        }
    }
}
