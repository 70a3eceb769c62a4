/*
 * ServiceStack request and response contracts for user administration: getting one user or a new
 * one, listing, saving, deleting, changing a password, reading allowed companies, and listing,
 * adding and removing group links. Each request binds its routes and declares its response type
 * through IReturn, so client and service share one typed contract. Some requests answer with
 * ResponseBase, and others with their own class that holds data and a ResponseStatus.
 * UserValidator adds name checks for SaveUser.
 */
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Both routes bind to this request; /user gets Id from the query string or leaves it 0, while
    /// /user/{Id} fills it from the path.
    /// </summary>
    [Route("/user", Verbs = "GET", Summary = "Opvragen details van een gebruiker", Priority = 1)]
    [Route("/user/{Id}", Verbs = "GET", Summary = "Opvragen details van een gebruiker", Priority = 2)]
    public class GetUser : IReturn<GetUserResponse>
    {
        /// <summary>
        /// Gebruikers Id
        /// </summary>
        public int Id { get; set; }
    }

    public class GetUserResponse : IHasResponseStatus
    {
        public User User { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Takes no input; the response wraps a single User, the same shape that SaveUser posts back.
    /// </summary>
    [Route("/user/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe gebruiker", Priority = 1)]
    public class GetNewUser : IReturn<GetNewUserResponse>
    {
    }

    public class GetNewUserResponse : IHasResponseStatus
    {
        public User User { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Inherits its list query options from RequestList, is answered with a ResponseList of User,
    /// and accepts both GET and POST.
    /// </summary>
    [Route("/user/list", Verbs = "GET, POST", Summary = "Opvragen lijst met gebruiker")]
    public class GetUsers : RequestList, IReturn<ResponseList<User>>
    {
    }

    /// <summary>
    /// Derives from User, so the posted body is the user's own fields with no wrapper; this same
    /// object is what UserValidator checks.
    /// </summary>
    [Route("/user/save", Verbs = "POST", Summary = "Gebruiker opslaan")]
    public class SaveUser : User, IReturn<SaveUserResponse>
    {
    }

    public class SaveUserResponse : IHasResponseStatus
    {
        public User User { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Id can come from the path in /user/delete/{Id}, or from the body or query on /user/delete.
    /// </summary>
    [Route("/user/delete", Verbs = "POST", Summary = "Gebruiker verwijderen")]
    [Route("/user/delete/{Id}", Verbs = "POST", Summary = "Gebruiker verwijderen")]
    public class DeleteUser : IReturn<ResponseBase>
    {
        /// <summary>
        /// Id van de gebruiker
        /// </summary>
        public int Id { get; set; }
    }

    [Route("/user/changepassword", Verbs = "POST", Summary = "Wachtwoord van gebruiker aanpassen")]
    public class ChangePassword : IReturn<ResponseBase>
    {
        /// <summary>
        /// Id van de gebruiker
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Nieuw wachtwoord
        /// </summary>
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Names the user through Id rather than IdUser as the group requests do; the response lists
    /// AllowedCompany items.
    /// </summary>
    [Route("/user/allowedcompanies", Verbs = "GET", Summary = "Opvragen toegstane bedrijven van een gebruiker", Priority = 1)]
    public class GetUserAllowedCompanies : IReturn<GetUserAllowedCompaniesResponse>
    {
        /// <summary>
        /// Id van de gebruiker
        /// </summary>
        public int Id { get; set; }
    }

    public class GetUserAllowedCompaniesResponse : IHasResponseStatus
    {
        public List<AllowedCompany> Items { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/user/groups/unmapped", Verbs = "GET", Summary = "Opvragen lijst met niet gekoppelde groepen van een gebruiker")]
    public class GetUnmappedUserGroups : IReturn<GetUnmappedUserGroupsResponse>
    {
        /// <summary>
        /// Het id van de gebruiker
        /// </summary>
        public int IdUser { get; set; }
    }

    /// <summary>
    /// The group responses derive from ResponseBase rather than declaring their own ResponseStatus,
    /// and add only the Items list.
    /// </summary>
    public class GetUnmappedUserGroupsResponse : ResponseBase
    {
        public List<Group> Items { get; set; }
    }

    [Route("/user/groups/list", Verbs = "GET", Summary = "Opvragen lijst met groepen van een gebruiker")]
    public class GetUserGroups : IReturn<GetUserGroupsResponse>
    {
        /// <summary>
        /// Het id van de gebruiker
        /// </summary>
        public int IdUser { get; set; }
    }

    public class GetUserGroupsResponse : ResponseBase
    {
        public List<Group> Items { get; set; }
    }

    /// <summary>
    /// GroupIds links several groups in one call, whereas DeleteUserGroup removes exactly one
    /// through IdGroup.
    /// </summary>
    [Route("/user/groups/add", Verbs = "POST", Summary = "Groepen toekennen aan gebruiker")]
    public class AddUserGroups : IReturn<ResponseBase>
    {
        /// <summary>
        /// Het id van de user
        /// </summary>
        public int IdUser { get; set; }
        /// <summary>
        /// Een lijst met groep id's
        /// </summary>
        public List<int> GroupIds { get; set; }
    }

    [Route("/user/groups/delete", Verbs = "POST", Summary = "Groep van gebruiker verwijderen")]
    public class DeleteUserGroup : IReturn<ResponseBase>
    {
        /// <summary>
        /// Het id van de user
        /// </summary>
        public int IdUser { get; set; }
        /// <summary>
        /// Het id van de groep 
        /// </summary>
        public int IdGroup { get; set; }
    }

    /// <summary>
    /// FirstName and LastName must not be null, empty or whitespace; each failure reports a message
    /// code (firstNameRequired, lastNameRequired) rather than prose.
    /// </summary>
    public class UserValidator : AbstractValidator<SaveUser>
    {
        public UserValidator()
        {
            DefaultValidatorOptions.WithMessage<SaveUser, string>(RuleFor(r => r.FirstName).NotEmpty(), "firstNameRequired");
            DefaultValidatorOptions.WithMessage<SaveUser, string>(RuleFor(r => r.LastName).NotEmpty(), "lastNameRequired");
        }
    }
}
