// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's premium code registrations and app versions.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using RALLAVIA.Common.Services;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The signed-in user's devices under premium codes (the codes themselves are bought outside
    /// the backend), and the versions of the apps.
    /// </summary>
    public class ProfileService : BaseService
    {
        public LanreVikStore Store { get; set; }

        [Authenticate]
        public PremiumCodeRegistration Post(AccountPremiumCodeRegisterRequest request)
        {
            return Store.RegisterDevice(MyUserId(), Session.Email, request.Code, request.DeviceTag);
        }

        [Authenticate]
        public bool Delete(AccountPremiumCodeRegistrationDeleteRequest request)
        {
            return Store.DeleteRegistration(MyUserId(), request.Id) ? true : throw HttpError.NotFound("No registration " + request.Id + ".");
        }

        public List<AppVersion> Get(GetAppVersionListRequest request)
        {
            return Store.AppVersions;
        }

        private int MyUserId()
        {
            return Store.AccountFor(IdCustomer.Value, Session.DisplayName, Session.AccountCreatedDate).UserId;
        }
    }
}
