/*
 * Extends the authenticated session with the customer's address, preference and profile fields. On
 * successful authentication the base handling runs first. The customer record is then fetched from
 * the backend client by the numeric UserAuthId and copied onto the session. IsComplete reports
 * whether a house number and postal code are present.
 */
using RALLAVIA.Admin.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using RALLAVIA.Common.Interfaces;
using System;
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.Auth;
using ServiceStack.Web;

namespace RALLAVIA.Common
{
    public class UserSession : AuthUserSession
    {
        /// <summary>
        /// Optional
        /// </summary>
        public string HouseNumberAddition { get; set; }
        public int HouseNumber { get; set; }
        public bool ShowPhoneNumber { get; set; }
        public bool SubscribeToNewsLetter { get; set; }
        public bool SubcribeToAds { get; set; }
        public int IdCustomerState { get; set; }
        /// <summary>
        /// New sessions start in list view with zero unread messages.
        /// </summary>
        public string ViewStyle { get; set; } = "list";
        public int UnreadmessageCount { get; set; } = 0;
        public string Street { get; set; }
        public int IdCountry { get; set; }
        /// <summary>
        /// Within this class these three are set only from the customer record in OnAuthenticated.
        /// </summary>
        public string ProfilePictureFilename { get; private set; }
        public string CoverPhotoFilename { get; private set; }
        public string ProfileText { get; private set; }
        public DateTime AccountCreatedDate { get; set; }

        public IJsonBackendServiceClient GetClient()
        {
            return HostContext.Resolve<IJsonBackendServiceClient>();
        }

        public override void OnCreated(IRequest httpReq)
        {
            base.OnCreated(httpReq);
        }

        public override void OnAuthenticated(IServiceBase authService, IAuthSession session, IAuthTokens tokens, Dictionary<string, string> authInfo)
        {
            base.OnAuthenticated(authService, session, tokens, authInfo);

            IJsonBackendServiceClient client = this.GetClient();
            // Values are written to the session passed in, cast to UserSession, rather than to
            // this instance.
            UserSession userSession = session as UserSession;

            GetCustomerResponse response = client.Get(new GetCustomer() { Id = int.Parse(session.UserAuthId) });

            Customer customer = response.Customer;

            userSession.Street = this.Street;
            // A missing house number becomes 0, which IsComplete treats as incomplete.
            userSession.HouseNumber = customer.HouseNumber.HasValue ? customer.HouseNumber.Value : 0;
            userSession.HouseNumberAddition = customer.HouseNumberAddition;
            userSession.ShowPhoneNumber = customer.ShowPhoneNumber;
            userSession.IdCustomerState = customer.IdCustomerState;
            userSession.AccountCreatedDate = customer.CreatedDate;
            userSession.IdCountry = customer.IdCountry;
            userSession.Language = customer.Language;
            userSession.ProfilePictureFilename = customer.ProfilePictureFilename;
            userSession.CoverPhotoFilename = customer.CoverPhotoFilename;
            userSession.ProfileText = customer.ProfileText;
        }

        /// <summary>
        /// Check the session if it is complete.
        /// The criteria should be the same as used for the save-method 
        /// </summary>
        /// <returns></returns>
        public bool IsComplete()
        {
            // A zero house number or an empty PostalCode, a field inherited from AuthUserSession,
            // makes the session incomplete.
            if (this.HouseNumber == 0)
                return false;
            else if (string.IsNullOrEmpty(this.PostalCode))
                return false;
            else
                return true;
        }
    }
}
