/*
 * Request and response types for ending an account through a POST to /customerauth/terminate; the
 * reply reports whether termination succeeded, with a ServiceStack status for errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    //---------- Service voor het beeindigen van een account --------------------//

    [Route("/customerauth/terminate", Verbs = "POST", Summary = "Account beeindigen", Priority = 1)]
    public class CustomerAuthTerminate : IReturn<CustomerAuthTerminateResponse>
    {
        public string UserAuthId { get; set; }
        /// <summary>
        /// Defaults to RequestedByCustomer when the client sends no reason.
        /// </summary>
        public TerminationReason TerminationReason { get; set; } = TerminationReason.RequestedByCustomer;
    }

    public class CustomerAuthTerminateResponse : IHasResponseStatus
    {
        public bool IsTerminated { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
