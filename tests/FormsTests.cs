/*
 * End-to-end tests of the forms, run through FormHost. Each test copies the app folder afresh,
 * seeds its database with sqlite3, runs a form with scripted commands and then checks the text the
 * host printed or the database and files left behind. The host prints OPEN for files it opens,
 * ALERT for the form's messages and ERROR for failures, and the tests match these as text. The
 * connection test first calls FormHost.ServerPort so that something listens on port 9000.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>The forms Журнал приема, Пациенты, Настройки and Настройка выпадающих списков, run from the start command.</summary>
	public class FormsTests
	{
		/// <summary>
		/// The Visits rows refer to visitors by VisitorId 1 to 3, which are taken to follow insert
		/// order; two visitors share a surname, so a surname search alone matches both.
		/// </summary>
		const string People = "insert into Visitors (Guid, Number, Surname, Name, Birthday, Gender) values " +
			"('6f1b3a52-0000-4000-8000-000000000001', 101, 'Петров', 'Иван', '1970-05-01 00:00:00', 1), " +
			"('6f1b3a52-0000-4000-8000-000000000002', 102, 'Иванова', 'Анна', '1985-11-20 00:00:00', 2), " +
			"('6f1b3a52-0000-4000-8000-000000000003', 103, 'Иванова', 'Мария', '1990-01-02 00:00:00', 2);";
		/// <summary>
		/// There are five visits: a, b and c on the 15th, d on the 14th and e on the 20th. The
		/// one-letter file names let the order of the log be read straight off the output.
		/// </summary>
		const string Visits = People + "insert into Visits ([Date], VisitorId, Form) values ('2024-03-15 00:00:00', 1, 'a.xml'), " +
			"('2024-03-15 00:00:00', 3, 'b.xml'), ('2024-03-15 00:00:00', 2, 'c.xml'), ('2024-03-14 00:00:00', 2, 'd.xml'), ('2024-03-20 00:00:00', 1, 'e.xml');";
		const string OptionsAlert = "ALERT: Изменение существующих значений";
		const string BlankAlert = "ALERT: Вы открыли бланк настройки выпадающих списков";

		[Fact]
		public void VisitsLogQueriesByDateRangeAndNameInOrder()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", Visits);
				string o = host.Run("Журнал приема",
					"set //my:Date 2024-03-15", "click Query", "print //@Visits.Form",
					"set //my:DateQueryType 2", "set //my:DateBeginning 2024-03-14", "set //my:DateEnd 2024-03-15", "click Query", "print //@Visits.Form",
					"set //my:DateQueryType 0", "set //my:Surname Иванова", "set //my:Name Анна", "click Query", "print //@Visits.Form",
					"set //my:DateQueryType 1", "click Query", "print //@Visits.Form");
				// Split by query: date 15th gives c b a; the range 14th to 15th gives d c b a;
				// type 0 with surname and first name gives d c, that visitor's two visits; type 1
				// with the same names gives only c, which matches the single date set first.
				Assert.Equal("c b a d c b a d c c", string.Join(" ", Regex.Matches(o, "Visits.Form=\"(\\w)").Cast<Match>().Select(m => m.Groups[1].Value)));
			}
		}

		[Fact]
		public void VisitsLogCreateOpensNewVisitForm()
		{
			using (FormHost host = new FormHost())
			{
				string o = host.Run("Журнал приема", "click Create", "print /*");
				// The expected path joins Dir and the form folder with a backslash, the way the
				// host prints paths.
				Assert.Contains("OPEN " + host.Dir + "\\Форма приема.xsn", o);
				Assert.Contains("<my:Root", o);
				Assert.DoesNotContain("ERROR", o);
			}
		}

		[Fact]
		public void VisitsLogOpenOpensSavedVisit()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People + "insert into Visits ([Date], VisitorId, Form) values ('2024-03-15 00:00:00', 1, 'v.xml');");
				// The saved visit is a copy of the form's own template data, placed under data/,
				// which is where the open path below points.
				File.Copy(host.AppFile("Форма приема.xsn/template.xml"), host.AppFile("data/v.xml"));
				// Query fills the list, and Open then acts on the first d:Visits row that it
				// returns.
				string o = host.Run("Журнал приема", "click Query", "click Open //d:Visits", "print /*");
				Assert.Contains("OPEN " + host.Dir + "\\data\\v.xml", o);
				Assert.Contains("<my:Root", o);
			}
		}

		[Fact]
		public void PatientsShowsVisitors()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				string o = host.Run("Пациенты", "print //d:Visitors/@Surname");
				// Visitors appear in insert order, not sorted by surname.
				Assert.Equal(new[] { "Петров", "Иванова", "Иванова" }, Regex.Matches(o, "Surname=\"(\\w+)").Cast<Match>().Select(m => m.Groups[1].Value));
			}
		}

		[Fact]
		public void DropDownSettingsAlertOnOpenAndForBlank()
		{
			using (FormHost host = new FormHost())
			{
				// The blank form is opened by name and the saved options file by its file name, so
				// the two alert sets can be compared.
				string blank = host.Run("Настройка выпадающих списков");
				string options = host.Run("DropDownListBoxOptions.xml");
				Assert.Contains(BlankAlert, blank);
				Assert.Contains(OptionsAlert, blank);
				Assert.DoesNotContain(BlankAlert, options);
				Assert.Contains(OptionsAlert, options);
			}
		}

		[Fact]
		public void DropDownSettingsSubmitSavesOptions()
		{
			using (FormHost host = new FormHost())
			{
				// Submit writes the edited lists back to the same file in the app copy, which is
				// then read from disk.
				host.Run("DropDownListBoxOptions.xml", "insert //list[2]/item[1]", "set //list[2]/item[2] ингаляционно", "submit");
				Assert.Contains("<item>ингаляционно</item>", File.ReadAllText(host.AppFile("DropDownListBoxOptions.xml")));
			}
		}

		[Fact]
		public void SettingsShowsSettingsRow()
		{
			using (FormHost host = new FormHost())
			{
				// Settings holds one row, as the single result line later shows; the print puts
				// Login first, with the server address the settings already hold.
				host.Sql("database.mdb", "update Settings set Login = 'doctor';");
				Assert.Matches("<d:Settings Login=\"doctor\" .*ServerUri=\"net.tcp://localhost:9000/BAL\"", host.Run("Настройки", "print //d:Settings"));
				// Changes made in the form and submitted are written back to the Settings row.
				host.Run("Настройки", "set //d:Settings/@Login nurse", "set //d:Settings/@Signature Кузнецова Е.В.", "submit");
				Assert.Equal("nurse|Кузнецова Е.В.", host.Sql("database.mdb", "select Login, Signature from Settings;").Trim());
				// A new visit form then takes the saved signature, and once a signature is set no
				// alert appears.
				string o = host.Run("Форма приема", "print //my:Signature");
				Assert.DoesNotContain("ALERT", o);
				Assert.Contains(">Кузнецова Е.В.</my:Signature>", o);
			}
		}

		[Fact]
		public void SettingsTestConnectionChecksAndPings()
		{
			// The port must be listening so that the last click reaches a socket and fails inside
			// the call, which gives the connection alert instead of an address error.
			FormHost.ServerPort();
			using (FormHost host = new FormHost())
			{
				// The checks run in order: an empty login, then an empty password, then an address
				// without a port, which is refused as an address error, and finally a full
				// address, which reaches the listener and fails.
				string o = host.Run("Настройки", "click TestConnection //d:Settings",
					"set //@Login doctor", "click TestConnection //d:Settings",
					"set //@Password secret", "set //@ServerUri net.tcp://localhost/BAL", "click TestConnection //d:Settings",
					"set //@ServerUri net.tcp://localhost:9000/BAL", "click TestConnection //d:Settings");
				string[] alerts = o.Split('\n').Where(l => l.StartsWith("ALERT: ")).ToArray();
				// Each click gives exactly one alert, four in all.
				Assert.Equal(4, alerts.Length);
				Assert.StartsWith("ALERT: Логин не может быть пустым", alerts[0]);
				Assert.StartsWith("ALERT: Пароль не может быть пустым", alerts[1]);
				Assert.StartsWith("ALERT: Ошибка в адресе сервера", alerts[2]);
				Assert.StartsWith("ALERT: Ошибка при попытке связи с сервером", alerts[3]);
			}
		}

		[Fact]
		public void SettingsOpensDropDownSettings()
		{
			using (FormHost host = new FormHost())
			{
				// The button opens the options file from the app copy and raises the same alert as
				// opening that file directly.
				string o = host.Run("Настройки", "click OpenDropDownSettings //d:Settings", "print //displayname");
				Assert.Contains("OPEN " + host.Dir + "\\DropDownListBoxOptions.xml", o);
				Assert.Contains(OptionsAlert, o);
				Assert.Contains("<displayname>Амбулаторный прием</displayname>", o);
			}
		}
	}
}
