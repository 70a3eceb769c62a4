/*
 * Extends ServiceStack's user-auth repository with customer operations: account creation from a
 * new-account request, password reset and update, personal data, email confirmation, account
 * termination, last-update time and customer lookup. Only ConfirmEmail is asynchronous.
 */
using System;
using System.Threading.Tasks;
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack.Auth;

namespace RALLAVIA.Common.Interfaces
{

    public interface ICustomerAuthRepository : IUserAuthRepository
    {
        IUserAuth CreateUserAuth(NewCustomerAccount newUser);
        void SendPasswordResetEmail(string email, string passwordResetMethod);
        void UpdatePassword(string userAuthId, string newPassword);
        void UpdatePersonalData(string userAuthId, CustomerAuthPersonalData customer);
        DateTime? GetLastUpdate(int idCustomer);
        void TerminateAccount(string userAuthId);
        void SendConfirmEmail(string userAuthId);
        Task ConfirmEmail(string key);
        Customer GetCustomer(string userAuthId);
    }
}
