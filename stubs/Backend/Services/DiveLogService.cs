// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's dive log services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using RALLAVIA.Common.Services;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The dive log routes: the latest logs (of a spot), the signed-in diver's own logs, adding a
    /// log and feedback on one, and the partners shown between pages of logs.
    /// </summary>
    public class DiveLogService : BaseService
    {
        public LanreVikStore Store { get; set; }

        public List<DiveLogInfo> Get(DivelogListRequest request)
        {
            return Store.LatestDiveLogs(request.Skip ?? 0, request.Take ?? 10, request.OrderByDiveDate, request.SpotReference);
        }

        /// <summary>
        /// The account's own logs; SearchValue is looked for in the spot's name.
        /// </summary>
        [Authenticate]
        public ResponseList<DiveLogInfo> Get(AccountDiveLogsRequest request)
        {
            return Store.DiveLogsOf(MyAccount(), request.SearchValue, request.SearchDate, request.Skip, request.Take);
        }

        [Authenticate]
        public DiveLog Post(DiveLogAddRequest request)
        {
            return Store.AddDiveLog(MyAccount(), request);
        }

        [Authenticate]
        public DiveLogFeedback Post(DiveLogFeedbackRequest request)
        {
            return Store.AddFeedback(MyAccount(), request.Reference, request.Text);
        }

        public List<Partner> Get(PartnerListRequest request)
        {
            return Store.ActivePartners();
        }

        private Account MyAccount()
        {
            return Store.AccountFor(IdCustomer.Value, Session.DisplayName, Session.AccountCreatedDate);
        }
    }
}
