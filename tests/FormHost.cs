using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Tests
{
	/// <summary>
	/// Runs forms the way a user does: a copy of the app folder (repo/app, laid out by the build) in
	/// a temporary folder, start.sh with commands on standard input; Run returns what the host printed.
	/// </summary>
	public sealed class FormHost : IDisposable
	{
		static readonly string Repo = FindRepo();
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "forms-" + Guid.NewGuid().ToString("N"));

		public FormHost() { Copy(Path.Combine(Repo, "app"), Dir); }

		static string FindRepo()
		{
			string d = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
			return d;
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
		}

		/// <summary>A file of the app folder copy.</summary>
		public string AppFile(string name) { return Path.Combine(Dir, name); }

		/// <summary>Opens form (a form's name or a file) and gives it the commands; "close" is added.</summary>
		public string Run(string form, params string[] commands)
		{
			return Exec("bash", "\"" + Path.Combine(Repo, "start.sh") + "\" \"" + form + "\"", string.Join("\n", commands) + "\nclose\n");
		}

		/// <summary>Runs SQL with sqlite3 on a database of the app folder copy; gives its output.</summary>
		public string Sql(string database, string sql) { return Exec("sqlite3", "\"" + AppFile(database) + "\"", sql); }

		string Exec(string program, string arguments, string input)
		{
			ProcessStartInfo info = new ProcessStartInfo(program, arguments)
			{
				UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
				StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = Dir
			};
			info.EnvironmentVariables["APP_DIR"] = Dir;
			using (Process p = Process.Start(info))
			{
				byte[] bytes = new UTF8Encoding(false).GetBytes(input);
				p.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		static TcpListener _server;

		/// <summary>
		/// Opens, once for the whole test run, the port where the settings point the clinic's server
		/// (localhost:9000): it takes each connection and drops it, so a form's server call fails in
		/// the call itself (Mono's net.tcp channel connects when made).
		/// </summary>
		public static void ServerPort()
		{
			lock (Repo)
				if (_server == null)
				{
					_server = new TcpListener(IPAddress.Loopback, 9000);
					_server.Start();
					Accept();
				}
		}

		static void Accept() { _server.BeginAcceptSocket(r => { _server.EndAcceptSocket(r).Close(); Accept(); }, null); }

		public void Dispose() { Directory.Delete(Dir, true); }
	}
}
