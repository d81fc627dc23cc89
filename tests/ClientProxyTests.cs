/*
 * Each test opens a StandInService for one contract and passes its Binding and Address to the
 * proxy under test, which makes a single call. Call then checks the action of the one recorded
 * request and returns the text of each child of the request's body wrapper, in argument order. The
 * tests compare those texts with the serialized arguments: Guid text, DateTime in ISO form, bytes
 * as base64, bool as "true" and null as empty.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ServiceStandIn;
using SharedEntities;
using SharedEntities.DataPager;
using Xunit;

// Each of 007's client proxies sends its call to the stand-in service: the request arrives with the
// operation's action and the arguments passed.
public class ClientProxyTests
{
	/// <summary>
	/// A fixed Guid, so the text expected in the body is known in advance.
	/// </summary>
	static readonly Guid Id = new Guid("5d1f2c3e-0000-4000-8000-00000000abcd");
	/// <summary>
	/// Month is 2024-03-01 at midnight and Month.AddDays(30) is 2024-03-31, so the request carries
	/// "2024-03-01T00:00:00" and "2024-03-31T00:00:00"; an unspecified-kind DateTime is written
	/// without an offset.
	/// </summary>
	static readonly DateTime Month = new DateTime(2024, 3, 1);

	// Opens the stand-in for the contract (at address, or on a free local port), makes the call,
	// checks the one request that arrived and returns its arguments as text.
	static string[] Call<TContract>(string operation, Action<Binding, EndpointAddress> call, Uri address = null)
	{
		// The using closes the host even when an assertion inside fails, so the port is released.
		using (var service = new StandInService(typeof(TContract), address))
		{
			call(service.Binding, service.Address);
			// Single throws when no request arrived or when more than one did.
			var request = service.Requests.Single();
			// Expects the default tempuri.org contract namespace, with the interface's type name
			// as the contract name.
			Assert.Equal("http://tempuri.org/" + typeof(TContract).Name + "/" + operation, request.Action);
			// Value concatenates all text under an element, so a structured argument comes back as
			// one run of text.
			return request.Body.Elements().Select(e => e.Value).ToArray();
		}
	}

	[Fact]
	public void SchedulerClient_GetScheduleData()
	{
		Assert.Equal(new[] { Id.ToString(), "2024-03-01T00:00:00", "2024-03-31T00:00:00" }, Call<IScheduler>("GetScheduleData",
			(b, a) => { using (var c = new SchedulerClient(b, a)) c.GetScheduleData(Id, Month, Month.AddDays(30)); }));
	}

	[Fact]
	public void LoginClient_In()
	{
		// The bytes {1, 2, 3} arrive as base64, which Convert.ToBase64String gives as "AQID".
		Assert.Equal(new[] { "ivanov", Convert.ToBase64String(new byte[] { 1, 2, 3 }) }, Call<ILogin>("In",
			(b, a) => { using (var c = new LoginClient(b, a)) c.In("ivanov", new byte[] { 1, 2, 3 }); }));
	}

	[Fact]
	public void DocumentClient_GetFieldHistory()
	{
		Assert.Equal(new[] { "Person_Allergie", Id.ToString(), "Description" }, Call<IDocument>("GetFieldHistory",
			(b, a) => { using (var c = new DocumentClient(b, a)) c.GetFieldHistory("Person_Allergie", Id, "Description"); }));
	}

	[Fact]
	public void ReportBuilderClient_GetUserReports()
	{
		Assert.Equal(new[] { Id.ToString() }, Call<IReportBuilder>("GetUserReports",
			(b, a) => { using (var c = new ReportBuilderClient(b, a)) c.GetUserReports(Id); }));
	}

	[Fact]
	public void QueryClient_ExecuteQuery()
	{
		var args = Call<IQuery>("ExecuteQuery",
			(b, a) => { using (var c = new QueryClient(b, a)) c.ExecuteQuery("Patients", new[] { new NameValue("LastName", "Иванов") }); });
		Assert.Equal("Patients", args[0]);
		Assert.Contains("LastName", args[1]);
		Assert.Contains("Иванов", args[1]);
	}

	[Fact]
	public void ReportsClient_GetVopDiary()
	{
		Assert.Equal(new[] { "2024-03-01T00:00:00", Id.ToString(), "true" }, Call<IReports>("GetVopDiary",
			(b, a) => { using (var c = new ReportsClient(b, a)) c.GetVopDiary(Month, Id, true); }));
	}

	[Fact]
	public void KioskClient_GetPatientScheduleByQuantity_from_configuration()
	{
		using (var c = new KioskClient())
			Assert.Equal(new[] { "0001234567", "14" }, Call<IKiosk>("GetPatientScheduleByQuantity",
				(b, a) => c.GetPatientScheduleByQuantity("0001234567", 14), c.Endpoint.Address.Uri));
	}

	[Fact]
	public void FilesClient_Upload()
	{
		// The null argument arrives as an element with empty text, and the bytes {1, 2, 3} arrive
		// as "AQID".
		Assert.Equal(new[] { "Заключение", "pdf", "Visit", Id.ToString(), "", "AQID" }, Call<IFiles>("Upload",
			(b, a) => { using (var c = new FilesClient(b, a)) c.Upload("Заключение", "pdf", "Visit", Id, null, new byte[] { 1, 2, 3 }); }));
	}
}
