// Stands in for the Jet OLE DB engine (Microsoft.Jet.OLEDB.4.0, Windows only): the connection
// opens the SQLite file named by the Data Source of the Jet connection string.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : IDisposable
	{
		internal readonly SqliteConnection Sqlite;

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetLike));
			SqliteFunction.RegisterFunction(typeof(JetNoCase));
		}

		public OleDbConnection(string connectionString)
		{
			// Data Source="C:\dir\database.mdb"; the path is built with backslashes.
			string path = Regex.Match(connectionString, "Data Source\\s*=\\s*\"?([^\";]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
			var builder = new SqliteConnectionStringBuilder();
			builder.DataSource = path.Replace('\\', '/');
			builder.FailIfMissing = true;
			Sqlite = new SqliteConnection(builder.ToString());
		}

		public void Open()
		{
			Sqlite.Open();
		}

		public void Close()
		{
			Sqlite.Close();
		}

		public void Dispose()
		{
			Sqlite.Dispose();
		}

		// Jet compares text in LIKE without regard to case, Cyrillic included (SQLite's own LIKE
		// folds only ASCII).
		[SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
		private class JetLike : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] is DBNull || args[1] is DBNull)
					return null;
				string pattern = "^" + Regex.Escape(Convert.ToString(args[0])).Replace("%", ".*").Replace("_", ".") + "$";
				return Regex.IsMatch(Convert.ToString(args[1]), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline) ? 1 : 0;
			}
		}

		// Jet's = and order by on text ignore case too: the text columns that the forms compare
		// are declared "collate nocase", and NOCASE folds Cyrillic here.
		[SqliteFunction(Name = "nocase", FuncType = FunctionType.Collation)]
		private class JetNoCase : SqliteFunction
		{
			public override int Compare(string param1, string param2)
			{
				return String.Compare(param1, param2, StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
