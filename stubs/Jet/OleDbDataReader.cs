// Stands in for the Jet OLE DB engine (Microsoft.Jet.OLEDB.4.0, Windows only): the rows of a
// query, read from SQLite as Jet gives them (Long as Int32, DATETIME columns as DateTime, NULL as
// DBNull).
extern alias sysdata;
using System.Collections;
using sysdata::System.Data;
using sysdata::System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly SqliteDataReader _reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			_reader = reader;
		}

		internal static object FromSqlite(object value)
		{
			return value is long ? (object)(int)(long)value : value;
		}

		// The table a column comes from (empty for an expression).
		public string GetTableName(int ordinal) => _reader.GetSchemaTable().Rows[ordinal]["BaseTableName"] as string ?? "";

		public override object GetValue(int ordinal) => FromSqlite(_reader.GetValue(ordinal));
		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}
		public override Type GetFieldType(int ordinal)
		{
			Type type = _reader.GetFieldType(ordinal);
			return type == typeof(long) ? typeof(int) : type;
		}
		/// <summary>
		/// Convert.ToInt32 accepts whatever the column holds, such as text, a real or an Int64,
		/// where the real OleDbDataReader throws InvalidCastException for a column that is not
		/// Int32.
		/// </summary>
		public override int GetInt32(int ordinal) => Convert.ToInt32(_reader.GetValue(ordinal));
		public override object this[int ordinal] => GetValue(ordinal);
		public override object this[string name] => GetValue(GetOrdinal(name));

		public override bool Read() => _reader.Read();
		public override bool NextResult() => _reader.NextResult();
		public override void Close() => _reader.Close();
		public override int FieldCount => _reader.FieldCount;
		public override bool HasRows => _reader.HasRows;
		public override bool IsClosed => _reader.IsClosed;
		public override int RecordsAffected => _reader.RecordsAffected;
		public override int Depth => _reader.Depth;
		public override string GetName(int ordinal) => _reader.GetName(ordinal);
		public override int GetOrdinal(string name) => _reader.GetOrdinal(name);
		public override string GetDataTypeName(int ordinal) => _reader.GetDataTypeName(ordinal);
		public override DataTable GetSchemaTable() => _reader.GetSchemaTable();
		public override bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);
		public override string GetString(int ordinal) => _reader.GetString(ordinal);
		public override DateTime GetDateTime(int ordinal) => _reader.GetDateTime(ordinal);
		public override bool GetBoolean(int ordinal) => _reader.GetBoolean(ordinal);
		public override byte GetByte(int ordinal) => _reader.GetByte(ordinal);
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar(int ordinal) => _reader.GetChar(ordinal);
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		public override decimal GetDecimal(int ordinal) => _reader.GetDecimal(ordinal);
		public override double GetDouble(int ordinal) => _reader.GetDouble(ordinal);
		public override float GetFloat(int ordinal) => _reader.GetFloat(ordinal);
		public override Guid GetGuid(int ordinal) => _reader.GetGuid(ordinal);
		public override short GetInt16(int ordinal) => _reader.GetInt16(ordinal);
		public override long GetInt64(int ordinal) => _reader.GetInt64(ordinal);
		public override IEnumerator GetEnumerator() => new DbEnumerator(this);
	}
}
