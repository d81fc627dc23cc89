/*
 * InfoPath form code that filters a list of visits joined with visitors and opens related forms.
 * On load it finds the program directory, points the query adapter at the Access file database.mdb
 * there and saves the adapter's command as the base query. The Query button appends a where clause
 * from the query fields (a single date or a date range, then surname and name), adds an order by
 * and runs the query. Create and Open start a new form from a template or open a saved visit form,
 * both relative to that directory. OnLoad must run before any button handler, since it sets both
 * the directory and the base query.
 */
using System;
using System.Collections;
using System.Globalization;
using Microsoft.Office.Interop.InfoPath.SemiTrust;

namespace Журнал_приема
{
	[InfoPathNamespace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:q=\"http://schemas.microsoft.com/office/infopath/2003/ado/queryFields\" xmlns:d=\"http://schemas.microsoft.com/office/infopath/2003/ado/dataFields\" xmlns:dfs=\"http://schemas.microsoft.com/office/infopath/2003/dataFormSolution\" xmlns:xdado=\"http://schemas.microsoft.com/office/infopath/2003/adomapping\" xmlns:my=\"http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-03-03T10:51:56\" xmlns:xd=\"http://schemas.microsoft.com/office/infopath/2003\"")]
	public class FormCode
	{
		private Microsoft.Office.Interop.InfoPath.SemiTrust.XDocument thisXDocument;
		private Microsoft.Office.Interop.InfoPath.SemiTrust.Application thisApplication;
		
		/// <summary>
		/// Base command saved at load; each query starts from it, so filters from earlier clicks
		/// are not stacked.
		/// </summary>
		private string _sqlStatement;
		/// <summary>
		/// Program directory ending in a backslash, set in FormEvents_OnLoad.
		/// </summary>
		private string _path;
		
		public void _Startup(Microsoft.Office.Interop.InfoPath.SemiTrust.Application app, Microsoft.Office.Interop.InfoPath.SemiTrust.XDocument doc)
		{
			thisXDocument = doc;
			thisApplication = app;
		}
		
		public void _Shutdown()
		{
		}

		[InfoPathEventHandler(MatchPath="Query", EventType=InfoPathEventType.OnClick)]
		public void Query_OnClick(DocActionEvent e)
		{
			IEnumerator adaptersEnumerator;
			adaptersEnumerator = thisXDocument.DataAdapters.GetEnumerator();
			// Only the first adapter in the collection is taken; its command is the one rewritten.
			adaptersEnumerator.MoveNext();
			ADOAdapter ado = (ADOAdapter) adaptersEnumerator.Current;
			IXMLDOMDocument dom = thisXDocument.DOM;
			
			string sql = _sqlStatement;	//base command
			
			bool conditionDefined = false;

			// Program over query filter
			byte dateQueryType = byte.Parse(dom.selectSingleNode("dfs:myFields/my:Query/my:DateQueryType").text);
			string date, dateBegin, dateEnd;
			// 1 filters on one date and 2 on a range; any other value adds no date condition.
			if (dateQueryType == 1)
			{
				date = dom.selectSingleNode("dfs:myFields/my:Query/my:Date").text;
				if (!string.IsNullOrEmpty(date))
				{
					// Jet reads #...# date literals as month/day/year, so the date is reformatted
					// with the invariant culture, e.g. 25 March 2009 becomes #03/25/2009#.
					sql = string.Format("{0} where Visits.Date=#{1}#", sql, DateTime.Parse(date).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
					conditionDefined = true;
				}
			}
			else if (dateQueryType == 2)
			{
				dateBegin = dom.selectSingleNode("dfs:myFields/my:Query/my:DateBeginning").text;
				dateEnd = dom.selectSingleNode("dfs:myFields/my:Query/my:DateEnd").text;
				// The range is applied only when both ends are filled; one empty end adds no date
				// condition.
				if (!string.IsNullOrEmpty(dateBegin) && !string.IsNullOrEmpty(dateEnd))
				{
					sql = string.Format("{0} where Visits.Date>=#{1}# and Visits.Date<=#{2}#", sql, DateTime.Parse(dateBegin).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), DateTime.Parse(dateEnd).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
					conditionDefined = true;
				}
			}
			
			string surname = dom.selectSingleNode("dfs:myFields/my:Query/my:Surname").text;
			if (!string.IsNullOrEmpty(surname))
			{
				// Doubling quotes keeps the value inside the literal, e.g. O'Neil becomes
				// 'O''Neil'.
				surname = surname.Replace("'", "''");
				// conditionDefined records whether a where has already been written.
				if (conditionDefined)	//add "and" for filter
				{
					sql = string.Format("{0} and Visitors.Surname='{1}'", sql, surname);
				}
				else	//add "where" for filter
				{
					sql = string.Format("{0} where Visitors.Surname='{1}'", sql, surname);
					conditionDefined = true;
				}
			}
			string name = dom.selectSingleNode("dfs:myFields/my:Query/my:Name").text;
			if (!string.IsNullOrEmpty(name))
			{
				name = name.Replace("'", "''");
				if (conditionDefined)	//add "and" for filter
				{
					sql = string.Format("{0} and Visitors.Name='{1}'", sql, name);
				}
				else	//add "where" for filter
				{
					sql = string.Format("{0} where Visitors.Name='{1}'", sql, name);
					conditionDefined = true;
				}
			}
			
			// Ordering always goes last, after any filters.
			sql += " order by [Visits.Date], [Visitors.Surname], [Visitors.Name]";
			
			ado.Command = sql;
			// Runs the adapter's new command and refills the form's data.
			thisXDocument.Query();
		}

		[InfoPathEventHandler(MatchPath="Create", EventType=InfoPathEventType.OnClick)]
		public void Create_OnClick(DocActionEvent e)
		{
			//Create from path of current directory
			thisApplication.XDocuments.NewFromSolution(_path + "Форма приема.xsn");
		}
	
		[InfoPathEventHandler(MatchPath="Open", EventType=InfoPathEventType.OnClick)]
		public void Open_OnClick(DocActionEvent e)
		{
			// e.Source is the row holding the button; its Visits.Form attribute names the visit
			// form file.
			IXMLDOMNode node = e.Source.selectSingleNode("@Visits.Form");	//Attribute
			if (node != null && !string.IsNullOrEmpty(node.text))
			{
				//Open form of visit ("data" is directory of forms)
				thisApplication.XDocuments.Open(_path + "data\\" + node.text, 1);
			}	
		}

		[InfoPathEventHandler(EventType=InfoPathEventType.OnLoad)]
		public void FormEvents_OnLoad(DocReturnEvent e)
		{
			//Current directory
			_path = System.IO.Directory.GetCurrentDirectory();
			// The trailing backslash lets file names be appended directly.
			_path += "\\";
			
			//Access to main program's directory if "Debug" mode is enable
			if (_path.EndsWith("bin\\Debug\\"))
            {
                // Cuts 11 characters, the bin\Debug\ part plus the backslash before it, then the
                // next line cuts back to the last backslash, e.g. C:\a\proj\bin\Debug\ becomes
                // C:\a\proj and then C:\a\.
                _path = _path.Substring(0, _path.Length - 11);
                _path = _path.Substring(0, _path.LastIndexOf("\\") + 1);
			}
						
			//Connection string ("database.mdb" is DB in current dir)
			((ADOAdapter)thisXDocument.QueryAdapter).Connection =
                @"Provider=Microsoft.Jet.OLEDB.4.0; 
                Data Source=""" + _path + @"database.mdb"";
                User Id=admin; Password=;";

			// Read after the connection is set; Query_OnClick builds every query from this text.
			_sqlStatement = ((ADOAdapter)thisXDocument.QueryAdapter).Command;
		}
	}
}
