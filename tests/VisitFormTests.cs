/*
 * End-to-end tests of the visit form, run through FormHost. Each test seeds visitors with sqlite3,
 * runs the form with scripted commands, and compares the host output reduced by Out to its
 * meaningful lines joined with "|", or reads back the database and the saved files. Save picks the
 * first seeded visitor, runs extra commands, submits and returns the new file name; later steps
 * reopen that file or chain a new visit to it with Previous. Cmds lets several commands share one
 * string, so the fixed command strings can be spliced into others.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>Форма приема (the visit form), run from the start command.</summary>
	public class VisitFormTests
	{
		const string Form = "Форма приема";
		/// <summary>
		/// The first visitor has a Guid, which the upload test relies on; the second has NULL
		/// there, an empty SNILS and the policy 34 111222.
		/// </summary>
		const string People = "insert into Visitors (Guid, Number, Policy, Surname, Name, FatherName, Birthday, Gender, SNILS, Address) values " +
			"('6f1b3a52-0000-4000-8000-000000000001', 101, '12 345678', 'Петров', 'Иван', 'Сергеевич', '1970-05-01 00:00:00', 1, '123-456-789 00', 'Москва'), " +
			"(NULL, 102, '34 111222', 'Иванова', 'Анна', 'Петровна', '1985-11-20 00:00:00', 2, '', 'Клин');";
		/// <summary>
		/// These commands find the first visitor by surname and choose the first row of the
		/// Visitors list; every Save starts with them.
		/// </summary>
		static readonly string[] Petrov = { "set //my:Surname Петров", "click Query", "click Choose Visitors://d:Visitors" };
		/// <summary>
		/// These open the list of earlier visits and pick its first row, which links the current
		/// visit to that row.
		/// </summary>
		const string Previous = "click ChoosePreviousVisit;click ChoosePreviousVisitNow Visits://d:Visits";
		/// <summary>
		/// These add a disability certificate with type, series and number, ending with "set
		/// //my:DDAction " so the caller appends the action code.
		/// </summary>
		const string Certificate = "insert //my:DisabilityData;set //my:DDType 1;set //my:DDSeries АБ;set //my:DDNumber 123;set //my:DDAction ";

		/// <summary>What the host printed, but OPEN lines and the empty-signature alert, one value a "|".</summary>
		static string Out(string o)
		{
			// Empty lines, OPEN lines and the alert matched by that text fragment are dropped, so
			// the expected strings hold only values and other alerts.
			return string.Join("|", o.Split('\n').Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("OPEN ") && !l.Contains("рекомендуется заполнить")));
		}

		/// <summary>Commands, several in a string with ";" between them.</summary>
		static string[] Cmds(params string[] parts) { return parts.SelectMany(p => p.Split(';')).ToArray(); }

		/// <summary>Saves a visit of Петров made by the commands; gives the saved file's name.</summary>
		static string Save(FormHost host, params string[] commands)
		{
			// The file name is printed after submit, so it is the name that saving gave.
			string o = host.Run(Form, Petrov.Concat(Cmds(commands)).Concat(new[] { "submit", "print //my:File/text()" }).ToArray());
			Assert.DoesNotContain("ERROR", o);
			// The name is the last whitespace-free token ending in .xml at the very end of the
			// output.
			return Regex.Match(o, @"\S+\.xml(?=\s*$)").Value;
		}

		[Fact]
		public void NewVisitTakesSettingsAndMakesCouponRowsOnce()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// A bare print shows the whole form's data, which the asserts search.
				string o = host.Run(Form, "print");
				Assert.Contains("ALERT: Перед началом работы с формой приема рекомендуется заполнить персональные данные", o);
				Assert.Contains("<my:LPU>0101001</my:LPU><my:LPUFullSignature>Городская поликлиника № 1, Терапевтическое отделение</my:LPUFullSignature>", o);
				// Each of the four coupon row groups starts with five rows.
				foreach (string rows in new[] { "DoctorVisits", "PersonnelVisits", "DoctorServices", "PersonnelServices" })
					Assert.Equal(5, Regex.Matches(o, "<my:" + rows + ">").Count);
				// The diagnosis rows are numbered 1 to 4.
				Assert.Equal("1234", string.Concat(Regex.Matches(o, "<my:DiagnosisNumber>(\\d) . <").Cast<Match>().Select(m => m.Groups[1].Value)));
				// The optional sections are absent until they are inserted.
				Assert.DoesNotMatch("my:(LymphNode|Joints|Symptoms|Edemas|TestAppointments|AdviceAppointments|Prescriptions|DisabilityData)", o);
				// The host inserts a missing section at its place, from the manifest.
				string sections = host.Run(Form, "insert //my:Edemas", "insert //my:LymphNode", "insert //my:DisabilityData", "insert //my:Prescriptions", "print");
				// Sections land in manifest order, not command order: LymphNode comes before
				// Edemas at the end of Examination, although Edemas was inserted first.
				Assert.Contains("<my:ClinicalDiagnosis></my:ClinicalDiagnosis><my:LymphNode /><my:Edemas /></my:Examination>", sections);
				// DisabilityData goes after Prescriptions and before ICDCodeQuery, with its
				// children created empty.
				Assert.Matches("<my:PrescriptionId /></my:Prescriptions><my:DisabilityData><my:DDType />.*</my:DisabilityData><my:ICDCodeQuery", sections);

				host.Sql("database.mdb", "update Settings set Signature = 'Иванов И.И.';");
				// A visit is saved, and the saved file is then opened again by its path.
				string again = host.Run(host.AppFile("data/" + Save(host, "set //my:Date 2026-01-05")), "print");
				// The reopened visit shows the signature set before saving, raises no alert and
				// still has five rows, so the rows are not made again on reopening.
				Assert.DoesNotMatch("ALERT|ERROR", again);
				Assert.Contains("<my:Signature>Иванов И.И.</my:Signature>", again);
				Assert.Equal(5, Regex.Matches(again, "<my:DoctorVisits>").Count);
			}
		}

		[Fact]
		public void QueryFindsVisitorsByEachFieldOrTheFirst50()
		{
			using (FormHost host = new FormHost())
			{
				// Sixty more visitors with only a surname are added, so a query with no filter has
				// 62 rows to cut down.
				host.Sql("database.mdb", People + "with recursive n(i) as (select 1 union all select i + 1 from n where i < 60) insert into Visitors (Surname) select 'Пациент' from n;");
				const string ids = "print Visitors://d:Visitors[position() < 3]/@VisitorId";
				// Each query sets one field and clears it (a set with no value) before the next,
				// so each search uses that one field alone.
				string o = host.Run(Form, "click Query", ids, "set //my:Policy 34 111222", "click Query", ids, "set //my:Policy",
					"set //my:Surname Петров", "click Query", ids, "set //my:Surname", "set //my:Patient/my:Name Анна", "click Query", ids,
					"set //my:Patient/my:Name", "set //my:Number 101", "click Query", ids);
				// Traced: no filter lists visitors 1 and 2 first, the policy finds 2, the surname
				// finds 1, the first name finds 2 and card number 101 finds 1.
				Assert.Equal("1 2 2 1 2 1", string.Join(" ", Regex.Matches(o, "VisitorId=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
				// A query with nothing set returns at most 50 of the 62 visitors.
				Assert.Equal(50, Regex.Matches(host.Run(Form, "click Query", "print Visitors://d:Visitors"), "<d:Visitors ").Count);
			}
		}

		[Fact]
		public void ChooseFillsPatientAndCoupon()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// The union of paths is printed in document order, the patient block first and
				// then the coupon fields.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "print //my:Patient/*/text()|//my:CardNumber/text()|//my:FIOST/text()|//my:PolicySeriesST/text()|" +
					"//my:PolicyST/text()|//my:BirthdayST/text()|//my:GenderST/text()|//my:SNILSST/text()|//my:Registration/text()"));
				// Coupon part: the card number, full name, policy split at the space into series
				// 12 and number 345678, birthday, gender as the letter М, SNILS and address.
				Assert.Equal("1|6f1b3a52-0000-4000-8000-000000000001|101|12 345678|Петров|Иван|Сергеевич|1970-05-01|1|123-456-789 00|Москва|Петров Иван Сергеевич|" +
					"101|Петров Иван Сергеевич|12|345678|1970-05-01|М|123-456-789 00|Москва", Out(o));
			}
		}

		[Fact]
		public void CreatePatientNowChecksInsertsThenUpdates()
		{
			using (FormHost host = new FormHost())
			{
				// Fields are filled one at a time, and each click shows the next check that fails:
				// card number below 1, surname, name, an unreadable birthday, a birthday in 2999,
				// gender. The last click inserts the patient.
				string o = host.Run(Form, "set //my:Number 0", "click CreatePatientNow", "set //my:Number 7", "click CreatePatientNow",
					"set //my:Surname Сидоров", "click CreatePatientNow", "set //my:Patient/my:Name Олег", "set //my:Birthday вчера", "click CreatePatientNow",
					"set //my:Birthday 2999-01-01", "click CreatePatientNow", "set //my:Birthday 1960-02-03", "click CreatePatientNow",
					"set //my:Gender 1", "click CreatePatientNow", "print //my:Patient/my:Id/text()|//my:FIOST/text()");
				// Card number 7 passes the first check, and both the unreadable birthday and the
				// future one give the same message.
				Assert.Equal("ALERT: Невозможно добавить пациента. Номер амбулаторной карты не может быть меньше 1|ALERT: Невозможно добавить пациента. Фамилия не найдена|" +
					"ALERT: Невозможно добавить пациента. Имя не найдено|ALERT: Невозможно добавить пациента. Дата рождения не найдена|" +
					"ALERT: Невозможно добавить пациента. Дата рождения не найдена|ALERT: Невозможно добавить пациента. Пол не найден|1|Сидоров Олег", Out(o));
				// A fresh form with the same surname, name, birthday and gender, but no card
				// number, plus an address: the table still has one row, now with an empty Number
				// and the address, so the existing visitor was updated rather than a new one
				// added.
				host.Run(Form, "set //my:Surname Сидоров", "set //my:Patient/my:Name Олег", "set //my:Birthday 1960-02-03", "set //my:Gender 1", "set //my:Address Тверь", "click CreatePatientNow");
				Assert.Equal("1||Тверь", host.Sql("database.mdb", "select VisitorId, Number, Address from Visitors;").Trim());
			}
		}

		[Fact]
		public void ServerCallsNeedSettingsThenEndInTheFormsAlert()
		{
			FormHost.ServerPort();
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// Without a login and password in Settings, the server call stops before
				// connecting.
				Assert.Contains("ALERT: Сервер не настроен.", host.Run(Form, "click QueryServer"));
				host.Sql("database.mdb", "update Settings set Login = 'doctor', Password = 'secret';");
				// With credentials set, the call reaches the listener on port 9000, which drops
				// the connection, and the form shows its connection alert.
				Assert.Contains("ALERT: Ошибка при попытке связи с сервером", host.Run(Form, "set //my:Surname Петров", "click QueryServer"));
				// Петров has a server Guid: after the local save his visit's upload ends in the host's error dialog.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "set //my:Date 2026-01-05", "submit"));
				// The failed upload shows as ERROR, yet the visit row saved before it stays:
				// Visits holds one row.
				Assert.Contains("ERROR: ", o);
				Assert.Equal("1", host.Sql("database.mdb", "select count(*) from Visits;").Trim());
			}
		}

		[Fact]
		public void IcdFindChooseLookUpAndRows()
		{
			using (FormHost host = new FormHost())
			{
				// Traced: the phrase finds J20.9; the prefix J0 finds four codes; choosing the
				// second fills code, name and an id; Z99.9 gives an alert; the lower-case i10 is
				// found, and later prints show it stored as I10.
				string o = host.Run(Form, "set //my:ICDPhraseQuery бронхит", "click FindICDCodes", "print icd://@Code", "set //my:ICDPhraseQuery",
					"set //my:ICDCodeQuery J0", "click FindICDCodes", "print icd://@Code", "view Поиск МКБ", "click ChooseICD icd://d:icd[2]", "print //my:ICD/*/text()",
					"set //my:ICDDiagnosis Z99.9", "print //my:ICD/*/text()", "set //my:ICDDiagnosis i10", "print //my:ICDDiagnosisReadable/text()",
					"insert //my:ICD", "insert //my:ICD", "insert //my:ICD", "insert //my:ICD", "print //my:ICDDiagnosis/text()",
					"remove //my:ICD[4]", "remove //my:ICD[3]", "remove //my:ICD[2]", "remove //my:ICD", "print //my:ICDDiagnosis/text()");
				Assert.Matches("^Code=\"J20.9\"\\|Code=\"J00\"\\|Code=\"J02.9\"\\|Code=\"J03.9\"\\|Code=\"J06.9\"\\|J02.9\\|Острый фарингит неуточненный\\|[0-9A-F-]{36}\\|" +
					"ALERT: Код Z99.9 не найден\\|Эссенциальная \\[первичная\\] гипертензия\\|I10\\|I10\\|I10\\|I10\\|I10$", Out(o));
			}
		}

		[Fact]
		public void PreparationFindChooseAndLookUp()
		{
			using (FormHost host = new FormHost())
			{
				// The fragment амокс finds two drugs; choosing the first fills the prescription;
				// the partial title ибупр is completed to the full name with a numeric id; an
				// unknown title gives an alert.
				string o = host.Run(Form, "set //my:PreparationQuery амокс", "click FindPreparation", "print Preparation://@Description", "view Поиск препарата",
					"click ChoosePreparation Preparation://d:Preparation", "print //my:Prescriptions/*/text()", "set //my:PrescriptionTitle ибупр",
					"print //my:PrescriptionTitle/text()|//my:PrescriptionId/text()", "set //my:PrescriptionTitle Чай", "print //my:Prescriptions/*/text()");
				Assert.Matches("^Description=\"Амоксициллин\"\\|Description=\"Амоксициллин \\+ Клавулановая кислота\"\\|Амоксициллин\\|1\\|1\\|" +
					"Ибупрофен\\|\\d+\\|ALERT: Препарат Чай не найден\\|1\\|1$", Out(o));
			}
		}

		[Fact]
		public void PreviousVisitCarriesCertificateDiagnosesAndCase()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// The first visit, on the 5th, has diagnosis J20.9, case c1 and a certificate with
				// action 1, opened on the 5th and closed on the 9th.
				string first = Save(host, "set //my:Date 2026-01-05;set //my:ICDDiagnosis J20.9;set //my:CaseInfoId c1;" + Certificate + "1",
					"set //my:DDOpeningDate 2026-01-05;set //my:DDClosingDate 2026-01-09");
				// Rows for another visitor and for a later date are added directly, yet the list
				// of earlier visits shows only the saved first visit.
				host.Sql("database.mdb", "insert into Visits ([Date], VisitorId, Form) values ('2026-01-04 00:00:00', 2, 'other.xml'), ('2026-01-12 00:00:00', 1, 'later.xml');");
				// ChoosePreviousVisit before a date is set raises an alert; once the 10th is set,
				// it lists the earlier visits.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "click ChoosePreviousVisit;set //my:Date 2026-01-10;click ChoosePreviousVisit;print Visits://@Form",
					"click ChoosePreviousVisitNow Visits://d:Visits", "print //my:ICD/*/text()|//my:DisabilityData/*/text()|//my:PreviousFile/text()|//my:CaseInfoId/text()"));
				// Carried over: the diagnosis with its name and id, the certificate type, series
				// and number, a date of the 10th (the new visit's date, not the 5th), the previous
				// file name and the case id.
				Assert.Matches("^ALERT: Сначала укажите дату приема\\|Form=\"" + first + "\"\\|J20.9\\|Острый бронхит неуточненный\\|[0-9A-F-]{36}\\|" +
					"1\\|АБ\\|123\\|2026-01-10\\|" + first + "\\|c1$", Out(o));
			}
		}

		[Fact]
		public void SaveWritesFileAndRowThenUpdatesAndLinksPrevious()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// The saved row gets the date, the visitor id, the file name, the code with its
				// name, the illness nature 1 and the case 2.
				string first = Save(host, "set //my:Date 2026-01-05;set //my:ICDDiagnosis J20.9;set //my:DiagnosisIllnessNature 1;set //my:Case 2");
				Assert.True(File.Exists(host.AppFile("data/" + first)));
				Assert.Equal("2026-01-05 00:00:00|1|" + first + "|J20.9|Острый бронхит неуточненный|1|2",
					host.Sql("database.mdb", "select [Date], VisitorId, Form, ICD, Diagnosis, IllnessNature, [Case] from Visits;").Trim());
				// Reopening the file and submitting changes the same row rather than adding one,
				// and clearing the illness nature empties its column.
				Assert.DoesNotContain("ERROR", host.Run(host.AppFile("data/" + first), "set //my:ICDDiagnosis I10", "set //my:DiagnosisIllnessNature", "submit"));
				Assert.Equal("1|I10|", host.Sql("database.mdb", "select count(*), max(ICD), max(IllnessNature) from Visits;").Trim());

				// A second visit linked to the first writes its own file name into NextFile of the
				// first visit's file.
				string second = Save(host, "set //my:Date 2026-01-10;" + Previous);
				Assert.Contains("<my:NextFile>" + second + "</my:NextFile>", File.ReadAllText(host.AppFile("data/" + first)));
			}
		}

		[Fact]
		public void StatCouponIsFilledFromTheChainOldestFirst()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// The first visit has types 1 and 1, diagnosis J20.9 and a certificate opened on
				// the 5th and closed on the 9th.
				Save(host, "set //my:Date 2026-01-05;set //my:Type 1;set //my:Type2 1;set //my:ICDDiagnosis J20.9;" + Certificate + "1",
					"set //my:DDOpeningDate 2026-01-05;set //my:DDClosingDate 2026-01-09");
				// The second visit, on the 10th and linked to the first, changes the certificate
				// action to 3 and its closing date to the 12th, and adds a second diagnosis, I10.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "set //my:Date 2026-01-10;set //my:Type 3;set //my:Type2 2;" + Previous,
					"set //my:DDAction 3;set //my:DDClosingDate 2026-01-12",
					"insert //my:ICD;set //my:ICD[2]/my:ICDDiagnosis I10;view Стат талон",
					"print //my:OpeningDate/text()|//my:AppealPurpose/text()|//my:AppealType/text()|//my:DVDate/text()|//my:DiagnosisICD/text()|" +
					"//my:DisabilityFormSeries/text()|//my:DisabilityFormNumber/text()|//my:DisabilityOpeningDate/text()|//my:DisabilityClosingDate/text()|//my:ClosingDate/text()"));
				// Traced, in document order: opening date 5th, appeal codes 1 and 1, visit dates
				// 5th then 10th, diagnoses J20.9 then I10, series and number, certificate dates
				// 5th and 12th, and a closing date of the 12th.
				Assert.Equal("2026-01-05|1|1|2026-01-05|2026-01-10|J20.9|I10|АБ|123|2026-01-05|2026-01-12|2026-01-12", Out(o));
			}
		}

		[Fact]
		public void CouponMapsTypesToAppealAndVisitCodes()
		{
			using (FormHost host = new FormHost())
			{
				// Type and Type2 give AppealPurpose, AppealType, DVPlace and DVPurpose.
				string[,] cases = { { "1", "1", "1|2|1|1" }, { "2", "2", "3|2|2|2" }, { "3", "3", "4|1|1|3" }, { "4", "4", "4|1|2|4" },
					{ "5", "5", "4|2|3|5" }, { "7", "6", "1|0|0|5" }, { "", "7", "0|0|0|0" } };
				// Worked case: Type 2 with Type2 2 gives purpose 3, appeal type 2, place 2 and
				// visit purpose 2, while Type 7 with Type2 6 gives 1, 0, 0 and 5.
				for (int i = 0; i < cases.GetLength(0); i++)
				{
					// Each case is a separate host run with nothing submitted, so no value carries
					// over from the previous case.
					string o = host.Run(Form, "set //my:Type " + cases[i, 0], "set //my:Type2 " + cases[i, 1], "view Стат талон",
						"print //my:AppealPurpose/text()|//my:AppealType/text()|//my:DoctorVisits[1]/my:DVPlace/text()|//my:DoctorVisits[1]/my:DVPurpose/text()");
					Assert.Equal(cases[i, 2], Out(o));
				}
				// The coupon is made anew on each switch to it, its appeal type too.
				Assert.Equal("1|2", Out(host.Run(Form, "set //my:Type 3", "view Стат талон", "print //my:AppealType/text()", "view Форма приема",
					"set //my:Type 1", "view Стат талон", "print //my:AppealType/text()")));
			}
		}

		[Fact]
		public void CouponTakesFiveVisitsAndFourDiagnoses()
		{
			using (FormHost host = new FormHost())
			{
				// The fifth visit has two codes for the last diagnosis row; the sixth (this one) finds no visit row.
				host.Sql("database.mdb", People);
				// The fifth visit adds a second diagnosis row, E66.0, after E11.9.
				string[] codes = { "A09", "B01.9", "E10.9", "A09", "E11.9;insert //my:ICD;set //my:ICD[2]/my:ICDDiagnosis E66.0" };
				// Visits are saved on the 1st to the 5th, each one after the first linked to the
				// visit before it, so the chain is five visits long.
				for (int i = 0; i < 5; i++)
					Save(host, "set //my:Date 2026-01-0" + (i + 1) + (i == 0 ? "" : ";" + Previous) + ";set //my:ICDDiagnosis " + codes[i]);
				// The sixth visit, on the 9th, is linked to the fifth.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "set //my:Date 2026-01-09;" + Previous + ";view Стат талон", "print //my:DVDate/text()|//my:DiagnosisICD/text()"));
				// The diagnosis rows take the first four distinct codes in order, A09 only once,
				// so E66.0, the fifth distinct code, is left out.
				Assert.Equal("2026-01-01|2026-01-02|2026-01-03|2026-01-04|2026-01-05|A09|B01.9|E10.9|E11.9", Out(o));
			}
		}

		[Fact]
		public void CouponAlertsOnCertificateClosedInEarlierVisit()
		{
			using (FormHost host = new FormHost())
			{
				host.Sql("database.mdb", People);
				// The first visit closes the certificate: action 3, opened on the 1st and closed
				// on the 5th.
				Save(host, "set //my:Date 2026-01-05;" + Certificate + "3", "set //my:DDOpeningDate 2026-01-01;set //my:DDClosingDate 2026-01-05");
				// The second visit, on the 9th, opens the same series and number again with action
				// 1.
				string o = host.Run(Form, Cmds(string.Join(";", Petrov), "set //my:Date 2026-01-09;" + Previous + ";" + Certificate + "1", "set //my:DDOpeningDate 2026-01-09;view Стат талон",
					"print //my:DisabilityOpeningDate/text()|//my:ClosingDate/text()"));
				// Both alerts appear, closed first and then opened; the coupon still shows the new
				// opening date, the 9th, and the closing date of the 5th from the first visit.
				Assert.Equal("ALERT: Обнаружено, что данный лист нетрудоспособности был уже закрыт в одном из предыдущих посещений.|" +
					"ALERT: Обнаружено, что данный лист нетрудоспособности был уже открыт в одном из предыдущих посещений.|2026-01-09|2026-01-05", Out(o));
			}
		}
	}
}
