/*
 * Declares a WCF contract where In takes a user name and password bytes and returns a string.
 */
using System.ServiceModel;

namespace SharedEntities
{
    [ServiceContract]
    public interface ILogin
    {
        [OperationContract]
        string In(string userName, byte[] passwordvalue);
        [OperationContract]
        void Out(string session);
        [OperationContract]
        void Ping();
    }
}
