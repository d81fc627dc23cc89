/*
 * A WCF client proxy for the IFiles service; each method passes its arguments unchanged over the
 * ClientBase channel and returns the service's reply.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SharedEntities
{
    public class FilesClient : ClientBase<IFiles>, IFiles
    {
        /// <summary>
        /// Uses the binding and address given in code; the parameterless constructor takes the
        /// IFiles endpoint from configuration instead.
        /// </summary>
        public FilesClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        public FilesClient()
            : base()
        {
        }

        #region IFiles Members

        public byte[] Download(System.Guid id)
        {
            return this.Channel.Download(id);
        }

        public Guid? Upload(string title, string docType, string objectClass, Guid objectId, Guid? Id, byte[] data)
        {
            return this.Channel.Upload(title, docType, objectClass, objectId, Id, data);
        }

        

        #endregion


        #region IFiles Members


        public void Ping()
        {
            Channel.Ping();
        }

        #endregion
    }
}
