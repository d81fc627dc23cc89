/*
 * Declares a WCF contract that maps a list of role strings to a list of profile strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SharedEntities
{
    [ServiceContract]
    public interface IProfileManager
    {
        [OperationContract]
        List<String> GetProfilesByRoles(List<String> roles);

        [OperationContract]
        void Ping();
    }
}
