// Stand-in for Microsoft.SqlServer.Management.Smo and the SQL Server behind it: a database is the
// file <name>.sql in ServerConnection.DataFolder, and its tables and procedures are read from the
// batches of that file (see ScriptReader).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public enum SqlDataType
    {
        None, BigInt, Binary, Bit, Char, DateTime, Decimal, Float, Image, Int, Money, NChar, NText,
        NVarChar, NVarCharMax, Real, SmallDateTime, SmallInt, SmallMoney, Text, Timestamp, TinyInt,
        UniqueIdentifier, UserDefinedDataType, UserDefinedType, VarBinary, VarBinaryMax, VarChar,
        VarCharMax, Variant, Xml, SysName, Numeric, Date, Time, DateTimeOffset, DateTime2,
        HierarchyId, Geometry, Geography
    }

    public class DataType
    {
        public DataType(SqlDataType sqlDataType, int maximumLength)
        {
            SqlDataType = sqlDataType;
            MaximumLength = maximumLength;
        }

        public SqlDataType SqlDataType { get; private set; }
        public int MaximumLength { get; private set; }
    }

    public abstract class NamedSmoObject
    {
        public string Name { get; internal set; }
    }

    /// <summary>
    /// A collection read by position or by name (names compare without case, as on the server).
    /// </summary>
    public class SmoCollection<T> : IEnumerable<T> where T : NamedSmoObject
    {
        readonly List<T> m_items;

        internal SmoCollection(IEnumerable<T> items)
        {
            m_items = items.ToList();
        }

        public int Count { get { return m_items.Count; } }
        public T this[int index] { get { return m_items[index]; } }
        public T this[string name]
        {
            get { return m_items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public IEnumerator<T> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Server
    {
        public Server(ServerConnection connection)
        {
            ConnectionContext = connection;
        }

        public ServerConnection ConnectionContext { get; private set; }

        SmoCollection<Database> m_databases;
        /// <summary>
        /// The database files of the folder, by name, listed on first use as SMO does. Throws when
        /// the server is not reachable.
        /// </summary>
        public SmoCollection<Database> Databases
        {
            get
            {
                if (m_databases == null)
                {
                    ConnectionContext.CheckServer();
                    m_databases = new SmoCollection<Database>(Directory.GetFiles(ServerConnection.DataFolder, "*.sql")
                        .Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                        .Select(n => new Database(this, n)));
                }
                return m_databases;
            }
        }

        public void SetDefaultInitFields(Type typeObject, bool allFields)
        {
            // Every field is read at once here, so there is nothing to set.
        }
    }

    public class Database : NamedSmoObject
    {
        public Database(Server server, string name)
        {
            Name = name;
        }

        string FilePath { get { return Path.Combine(ServerConnection.DataFolder, Name + ".sql"); } }

        public void Create()
        {
            File.WriteAllText(FilePath, string.Empty);
        }

        public void Drop()
        {
            File.Delete(FilePath);
        }

        /// <summary>
        /// Appends the script, ended by its own GO, to the database file.
        /// </summary>
        public void ExecuteNonQuery(string sqlCommand, ExecutionTypes executionType)
        {
            File.AppendAllText(FilePath, sqlCommand + "\r\nGO\r\n");
            m_tables = null;
        }

        SmoCollection<Table> m_tables;
        SmoCollection<StoredProcedure> m_storedProcedures;

        /// <summary>
        /// Reads the file's tables and procedures once, until a script is appended.
        /// </summary>
        void Read()
        {
            if (m_tables != null) return;
            var reader = new ScriptReader(File.ReadAllText(FilePath));
            m_tables = new SmoCollection<Table>(reader.Tables);
            m_storedProcedures = new SmoCollection<StoredProcedure>(reader.StoredProcedures);
        }

        public SmoCollection<Table> Tables { get { Read(); return m_tables; } }
        public SmoCollection<StoredProcedure> StoredProcedures { get { Read(); return m_storedProcedures; } }
    }

    public class Table : NamedSmoObject
    {
        internal Table(string schema, string name, List<Column> columns)
        {
            Schema = schema;
            Name = name;
            Columns = new SmoCollection<Column>(columns);
        }

        public string Schema { get; private set; }
        public bool IsSystemObject { get { return false; } }
        public SmoCollection<Column> Columns { get; private set; }
    }

    public class Column : NamedSmoObject
    {
        public DataType DataType { get; internal set; }
        public bool Nullable { get; internal set; }
        public bool Identity { get; internal set; }
        public bool InPrimaryKey { get; internal set; }
    }

    public class StoredProcedureParameter : NamedSmoObject
    {
        public DataType DataType { get; internal set; }
        public bool IsOutputParameter { get; internal set; }
    }

    public class ScriptingOptions
    {
        public bool Permissions { get; set; }
        public bool IncludeIfNotExists { get; set; }
        public bool ScriptDrops { get; set; }
        public bool AppendToFile { get; set; }
    }

    public class StoredProcedure : NamedSmoObject
    {
        readonly string m_text;

        internal StoredProcedure(string schema, string name, string text, string textHeader, bool isEncrypted, List<StoredProcedureParameter> parameters)
        {
            Schema = schema;
            Name = name;
            m_text = text;
            TextHeader = textHeader;
            IsEncrypted = isEncrypted;
            Parameters = new SmoCollection<StoredProcedureParameter>(parameters);
        }

        public string Schema { get; private set; }
        public bool IsSystemObject { get { return false; } }
        public bool IsEncrypted { get; private set; }
        /// <summary>
        /// The text as created, comment lines above CREATE included, up to its AS.
        /// </summary>
        public string TextHeader { get; private set; }
        public SmoCollection<StoredProcedureParameter> Parameters { get; private set; }

        /// <summary>
        /// With ScriptDrops, the DROP of the procedure (guarded by IF EXISTS when
        /// IncludeIfNotExists); else its text as it was created.
        /// </summary>
        public StringCollection Script(ScriptingOptions scriptingOptions)
        {
            var script = new StringCollection();
            string fullName = "[" + Schema + "].[" + Name + "]";
            if (!scriptingOptions.ScriptDrops)
                script.Add(m_text);
            else if (scriptingOptions.IncludeIfNotExists)
                script.Add("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'" + fullName + "') AND type in (N'P', N'PC'))\r\nDROP PROCEDURE " + fullName);
            else
                script.Add("DROP PROCEDURE " + fullName);
            return script;
        }
    }
}
