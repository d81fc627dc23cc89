// Stand-in for the clinic's application services behind 007's client proxies (SchedulerClient,
// LoginClient, DocumentClient, ReportBuilderClient, QueryClient, ReportsClient, KioskClient,
// FilesClient), which are not part of this project. Opened for a contract on localhost over
// BasicHttpBinding, it answers any operation with an empty response element and keeps each
// request it received (action and body).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Linq;

namespace ServiceStandIn
{
	[ServiceContract]
	public interface IAnyOperation
	{
		[OperationContract(Action = "*", ReplyAction = "*")]
		Message Process(Message request);
	}

	public class Request
	{
		public string Action;
		public XElement Body;
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, AddressFilterMode = AddressFilterMode.Any, IncludeExceptionDetailInFaults = true)]
	public class StandInService : IAnyOperation, IDisposable
	{
		readonly ContractDescription contract;
		readonly ServiceHost host;
		public readonly List<Request> Requests = new List<Request>();
		public readonly Binding Binding = new BasicHttpBinding();
		public readonly EndpointAddress Address;

		/// <summary>Opens the service for the contract at the address, or on a free port of 127.0.0.1.</summary>
		public StandInService(Type contractType, Uri address = null)
		{
			contract = ContractDescription.GetContract(contractType);
			if (address == null)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				address = new Uri("http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/" + contract.Name);
				probe.Stop();
			}
			Address = new EndpointAddress(address);
			host = new ServiceHost(this);
			host.AddServiceEndpoint(typeof(IAnyOperation), Binding, address);
			host.Open();
		}

		public Message Process(Message request)
		{
			var action = request.Headers.Action;
			lock (Requests)
				Requests.Add(new Request { Action = action, Body = (XElement)XNode.ReadFrom(request.GetReaderAtBodyContents()) });
			var reply = contract.Operations.Select(o => o.Messages).First(m => m[0].Action == action)[1];
			var body = new XElement(XName.Get(reply.Body.WrapperName, reply.Body.WrapperNamespace));
			return Message.CreateMessage(request.Version, reply.Action, body.CreateReader());
		}

		public void Dispose()
		{
			host.Close();
		}
	}
}
