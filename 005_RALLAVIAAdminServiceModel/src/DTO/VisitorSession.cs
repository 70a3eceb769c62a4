/*
 * One visitor session: a session id string, the IP address both as an id and as text, and the
 * creation time. IdCustomer is nullable, so a session can exist without a customer.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class VisitorSession : IHasId<int>
    {
        public int Id { get; set; }
        public int? IdCustomer { get; set; }
        public string SessionId { get; set; }
        public int IdIPAddress { get; set; }
        public string IPAddress { get; set; }
        public DateTime Created { get; set; }
    }
}
