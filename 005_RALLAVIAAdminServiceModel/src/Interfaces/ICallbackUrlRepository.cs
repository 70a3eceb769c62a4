/*
 * Callback URL storage; lookup by company and URL runs on a connection the caller passes in.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common.Interfaces;
using ServiceStack;
using System.Data;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICallbackUrlRepository : IDbRepository<CallbackUrl>, IRequestListRepository<GetCallbackUrls, CallbackUrl>
    {
        CallbackUrl GetByIdCompanyAndUrl(int idCompany, string url, IDbConnection db);
    }
}
