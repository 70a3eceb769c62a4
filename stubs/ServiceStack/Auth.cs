// Stand-in for ServiceStack's auth contract types (not served by NuGet here).
namespace ServiceStack.Auth
{
    /// <summary>
    /// This stub is narrower than ServiceStack's IUserAuth, which also has extended profile fields
    /// such as FullName.
    /// </summary>
    public interface IUserAuth
    {
        int Id { get; set; }
        string UserName { get; set; }
        string Email { get; set; }
        string PrimaryEmail { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string DisplayName { get; set; }
        string Company { get; set; }
        string PhoneNumber { get; set; }
        string PostalCode { get; set; }
        string Address { get; set; }
        string City { get; set; }
        string Country { get; set; }
        string Language { get; set; }
        string PasswordHash { get; set; }
        string Salt { get; set; }
        List<string> Roles { get; set; }
        List<string> Permissions { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime ModifiedDate { get; set; }
    }
}
