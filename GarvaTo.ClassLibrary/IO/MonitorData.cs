/*
 * Defines a typed DataSet whose Changes table holds one row per logged file-system change. The
 * table's overrides of NewRowFromBuilder and GetRowType make each row it builds a ChangesRow, so
 * NewChangesRow can cast NewRow's result. A new row stays detached until AddChangesRow puts it
 * into the table. The row's properties read and write the named columns, with strings reading as
 * null when unset.
 */
using System;
using System.Data;

namespace GarvaTo.ClassLibrary.IO
{
    /// <summary>
    /// Typed DataSet of the file changes that MonitorChangeLog keeps.
    /// </summary>
    public class MonitorData : DataSet
    {
        /// <summary>
        /// One row a logged change; RecordId is assigned by the table when the row is added.
        /// </summary>
        public class ChangesDataTable : DataTable
        {
            public ChangesDataTable()
                : base("Changes")
            {
                // AutoIncrement keeps the default seed 0 and step 1, so the table numbers its
                // first row 0 and the next 1; RecordId has no setter, so its value comes only from
                // this column.
                DataColumn recordId = Columns.Add("RecordId", typeof(int));
                recordId.AutoIncrement = true;
                Columns.Add("VirtualFolder", typeof(string));
                Columns.Add("VirtualFolderOld", typeof(string));
                Columns.Add("FileFullName", typeof(string));
                Columns.Add("FileFullNameOld", typeof(string));
                Columns.Add("FileName", typeof(string));
                Columns.Add("FileNameOld", typeof(string));
                Columns.Add("ChangeType", typeof(string));
                Columns.Add("NotifyFilter", typeof(string));
                // IsFolder, RecordCreated and IsCompleted have no DefaultValue and hold DBNull
                // until set, so they must be assigned before their getters are read, since casting
                // DBNull throws InvalidCastException.
                Columns.Add("IsFolder", typeof(bool));
                Columns.Add("RecordCreated", typeof(DateTime));
                Columns.Add("IsCompleted", typeof(bool));
                // As the primary key, RecordId lets Rows.Find look rows up by it and makes
                // Rows.Add throw ConstraintException on a repeated id.
                PrimaryKey = new DataColumn[] { recordId };
            }

            /// <summary>
            /// The row comes back detached; it is in the table only after AddChangesRow.
            /// </summary>
            public ChangesRow NewChangesRow()
            {
                return (ChangesRow)NewRow();
            }

            public void AddChangesRow(ChangesRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// DataTable calls this for every row it creates, which is what makes the casts to
            /// ChangesRow valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ChangesRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ChangesRow);
            }
        }

        public class ChangesRow : DataRow
        {
            internal ChangesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int RecordId { get { return (int)this["RecordId"]; } }
            /// <summary>
            /// The string getters use as, so an unset (DBNull) column reads as null instead of
            /// throwing.
            /// </summary>
            public string VirtualFolder { get { return this["VirtualFolder"] as string; } set { this["VirtualFolder"] = value; } }
            public string VirtualFolderOld { get { return this["VirtualFolderOld"] as string; } set { this["VirtualFolderOld"] = value; } }
            public string FileFullName { get { return this["FileFullName"] as string; } set { this["FileFullName"] = value; } }
            public string FileFullNameOld { get { return this["FileFullNameOld"] as string; } set { this["FileFullNameOld"] = value; } }
            public string FileName { get { return this["FileName"] as string; } set { this["FileName"] = value; } }
            public string FileNameOld { get { return this["FileNameOld"] as string; } set { this["FileNameOld"] = value; } }
            public string ChangeType { get { return this["ChangeType"] as string; } set { this["ChangeType"] = value; } }
            public string NotifyFilter { get { return this["NotifyFilter"] as string; } set { this["NotifyFilter"] = value; } }
            public bool IsFolder { get { return (bool)this["IsFolder"]; } set { this["IsFolder"] = value; } }
            public DateTime RecordCreated { get { return (DateTime)this["RecordCreated"]; } set { this["RecordCreated"] = value; } }
            public bool IsCompleted { get { return (bool)this["IsCompleted"]; } set { this["IsCompleted"] = value; } }
        }
    }
}
