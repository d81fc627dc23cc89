/*
 * Builds WCF client channels to the business service over net.tcp with message security, and shuts
 * them down. Obtain gathers user-name and certificate credentials, an endpoint address carrying an
 * identity and a header, and a binding, then creates the channel from a factory. Callers hand each
 * channel from Obtain to Close when done.
 */
using System;
using EVROVEL.Policlinica.Common.WcfInterfaces;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Server
{
    class Connection
    {
        public static IBussinessAccessLayer Obtain(string userName, string password, string certificatePath, string serverBALUri)
        {
            // Holds the user name and password for message security and the client certificate
            // loaded from kgwcf.pfx under certificatePath. The service certificate is accepted if
            // peer- or chain-trusted, with no revocation check.
            System.ServiceModel.Description.ClientCredentials certificateData = new System.ServiceModel.Description.ClientCredentials();
            certificateData.UserName.UserName = userName;
            certificateData.UserName.Password = password;
            certificateData.ClientCertificate.Certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificatePath + "\\kgwcf.pfx", "");
            certificateData.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
            certificateData.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;

            // A header named after the service travels with every message sent to this address. It
            // uses serverBALUri as its namespace and 1 as its value.
            AddressHeader endpointIdentifier = AddressHeader.CreateAddressHeader("EVROVEL WCF Service", serverBALUri, 1);
            AddressHeader[] identifierCollection
                                                    = new AddressHeader[]{
                                                                            endpointIdentifier
                                                    };
            // The service's certificate must match this DNS identity, or the client rejects it.
            EndpointIdentity endpointDnsIdentifier = EndpointIdentity.CreateDnsIdentity("EVROVEL WCF Service");

            EndpointAddress serverEndpoint = new EndpointAddress(new Uri(serverBALUri), endpointDnsIdentifier, identifierCollection);

            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Certificate;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Basic128;

            ChannelFactory<IBussinessAccessLayer> factory = new ChannelFactory<IBussinessAccessLayer>(binding, serverEndpoint);
            // These credentials replace the factory's default ClientCredentials. The behaviour
            // collection keeps one entry per type, so adding without clearing would throw.
            factory.Endpoint.Behaviors.Clear();
            factory.Endpoint.Behaviors.Add(certificateData);

            IBussinessAccessLayer channel = factory.CreateChannel();
            // The factory is released with its channel, closed or aborted.
            ((ICommunicationObject)channel).Closed += delegate { factory.Abort(); };
            return channel;
        }

        public static void Close(IBussinessAccessLayer channel)
        {
            // A null channel is left alone.
            if (channel != null && ((IChannel)channel).State == CommunicationState.Opened)
            {
                ((IChannel)channel).Close();
            }
            else if (channel != null)
            {
                // A channel that is not open, as after a failed call, cannot be closed: it is aborted.
                ((IChannel)channel).Abort();
            }
        }
    }
}
