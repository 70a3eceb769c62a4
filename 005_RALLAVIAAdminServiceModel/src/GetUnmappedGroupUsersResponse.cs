/*
 * Reply type that carries a list of User objects on top of the common ResponseBase fields.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    public class GetUnmappedGroupUsersResponse : ResponseBase
    {
        public List<User> Items { get; set; }

    }
}
