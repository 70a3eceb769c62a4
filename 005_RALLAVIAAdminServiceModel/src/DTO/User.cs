/*
 * Account data for an admin user: name, gender, email, active and lockout flags, API key, login
 * and password-change dates, and an optional company.
 */
using ServiceStack;
using ServiceStack.Model;
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class User : IHasId<int>
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public bool IsActive { get; set; }
        public string ApiKey { get; set; }
        /// <summary>
        /// These dates are nullable, so an account can lack a login, lockout or password change
        /// date.
        /// </summary>
        public DateTime? LastLoginDate {get; set;}
        public DateTime? LastLockoutDate { get; set; }
        public bool NeedPasswordChange { get; set; }
        public bool IsLockedOut { get; set; }
        public DateTime? LastPasswordChangeDate { get; set; }
        /// <summary>
        /// IdCompany is nullable, so a user need not belong to a company.
        /// </summary>
        public int? IdCompany { get; set; }
        public string CompanyName { get;  set; }
        public bool LoginViaEmail { get; set; }
        /// <summary>
        /// Computed on each read; for example, First and Last give "First Last". A null part
        /// formats as empty and leaves a stray space.
        /// </summary>
        public string FullName { get { return string.Format("{0} {1}", FirstName, LastName); } }
    }
}
