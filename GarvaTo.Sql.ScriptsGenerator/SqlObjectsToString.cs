using System;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.Management.Smo;

namespace GarvaTo.Sql.ScriptsGenerator
{
	class SqlObjectsToString
	{
		/// <summary>
		/// True for any SMO type name containing "char" or "binary", such as VarChar, NChar or
		/// VarBinary.
		/// </summary>
		public static bool HaveSize(DataType type)
		{
			string typeName = type.SqlDataType.ToString().ToLower();

			if
			(
				typeName.Contains("char") ||
				typeName.Contains("binary")
			)
			{ return true; }
			return false;
		}
		public static string GetDataType(DataType type)
		{
			StringBuilder st = new StringBuilder();

			// The leading space separates the type from the parameter name, as in "@Name
			// NVarChar(50)". A max type, of length -1, is written as its base type with (max).
			st.Append(" " + type.SqlDataType.ToString().Replace("Max", ""));

			if (HaveSize(type))
			{
				st.Append("(" + (type.MaximumLength == -1 ? "max" : type.MaximumLength.ToString()) + ")");
			}

			return st.ToString();
		}

		public static string GetParameterWithType(Column column)
		{
			StringBuilder st = new StringBuilder();

			// Column names carry no "@", so one is added here; parameter names are used as they
			// stand.
			st.Append("@" + column.Name);
			st.Append(GetDataType(column.DataType));

			// Identity columns are written as output parameters.
			if (column.Identity) st.Append(" OUT");

			return st.ToString();
		}

		public static string GetParameterWithType(StoredProcedureParameter parameter)
		{
			StringBuilder st = new StringBuilder();

			st.Append(parameter.Name);
			st.Append(GetDataType(parameter.DataType));

			if (parameter.IsOutputParameter) st.Append(" OUT");

			return st.ToString();
		}
	}
}
