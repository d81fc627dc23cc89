// Stands in for the Jet OLE DB engine (Microsoft.Jet.OLEDB.4.0, Windows only): the command turns
// the Jet SQL it is given into SQLite's and runs it on the connection's SQLite file.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Date = 7
	}

	public sealed class OleDbParameter
	{
		public string ParameterName { get; set; }
		public object Value { get; set; }
	}

	public sealed class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

		public OleDbParameter Add(string name, OleDbType type)
		{
			return AddWithValue(name, null);
		}

		public OleDbParameter AddWithValue(string name, object value)
		{
			var parameter = new OleDbParameter { ParameterName = name, Value = value };
			Items.Add(parameter);
			return parameter;
		}
	}

	public sealed class OleDbCommand
	{
		// Dates are stored as this text, so that comparisons with #...# literals work.
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		private readonly string _text;
		private readonly OleDbConnection _connection;

		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			_text = commandText;
			_connection = connection;
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = Prepare())
				return command.ExecuteNonQuery();
		}

		// null when no row comes back; Jet's Long comes back as Int32.
		public object ExecuteScalar()
		{
			using (SqliteCommand command = Prepare())
				return OleDbDataReader.FromSqlite(command.ExecuteScalar());
		}

		public OleDbDataReader ExecuteReader()
		{
			using (SqliteCommand command = Prepare())
				return new OleDbDataReader(command.ExecuteReader());
		}

		private SqliteCommand Prepare()
		{
			var command = new SqliteCommand(ToSqlite(_text), _connection.Sqlite);
			// "?" placeholders bind by position, in the order the parameters were added.
			foreach (OleDbParameter parameter in Parameters.Items)
			{
				object value = parameter.Value;
				if (value is DateTime)
					value = ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
				command.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
			}
			return command;
		}

		// select top N ... -> select ... limit N; #MM/dd/yyyy# -> 'yyyy-MM-dd HH:mm:ss';
		// [Table.Column] -> [Table].[Column] (but not an alias after "as"); quoted text stays.
		private static string ToSqlite(string sql)
		{
			sql = Regex.Replace(sql, @"'(?:[^']|'')*'|#([^#']*)#|(\bas\s+)?\[([^\].]+)\.([^\]]+)\]", m =>
			{
				if (m.Groups[1].Success)
					return "'" + DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture).ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
				if (m.Groups[3].Success && !m.Groups[2].Success)
					return "[" + m.Groups[3].Value + "].[" + m.Groups[4].Value + "]";
				return m.Value;
			}, RegexOptions.IgnoreCase);
			Match top = Regex.Match(sql, @"^(\s*select\s+)top\s+(\d+)\s+", RegexOptions.IgnoreCase);
			if (top.Success)
				sql = top.Groups[1].Value + sql.Substring(top.Length) + " limit " + top.Groups[2].Value;
			return sql;
		}
	}
}
