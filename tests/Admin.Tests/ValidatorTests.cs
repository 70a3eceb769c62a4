using FluentValidation;
using FluentValidation.Results;
using RALLAVIA.Admin.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using RALLAVIA.Admin.ServiceModel.Interfaces;
using ServiceStack;

namespace Admin.Tests;

/// <summary>
/// The validators run as the service host runs them before a request reaches its handler: the
/// failures' codes and messages are what the client gets back.
/// </summary>
public class ValidatorTests
{
    private static string[] Codes(ValidationResult result) => result.Errors.Select(e => e.ErrorCode).ToArray();

    private static string[] Messages(ValidationResult result) => result.Errors.Select(e => e.ErrorMessage).ToArray();

    private static AddAdvertisement NewAdvertisement() => new AddAdvertisement
    {
        FirstName = "Jan", LastName = "Smit", DisplayName = "jan", Email = "jan@example.nl",
        Action = AdvertisementAction.GiveAway, Title = "Fiets", Description = "Oude fiets",
        HouseNumber = 12, PostalCode = "3511AA", CountryCode = "nl", IdCategory = 3,
        Images = new List<ImageInfo> { new ImageInfo() },
    };

    private static readonly ICountryRepository Countries = Answering<ICountryRepository>.With(
        ("GetByCode", a => (string)a[0] == "NL" ? new Country { Id = 1, Code = "NL" } : null));

    /// <summary>
    /// Only category 3 exists; any other id gives null, which the validator reports as
    /// idCategoryInvalid.
    /// </summary>
    private static readonly ICategoryRepository Categories = Answering<ICategoryRepository>.With(
        ("GetById", a => (int)a[0] == 3 ? new Category { Id = 3, Name = "Fietsen" } : null));

    [Fact]
    public void AValidAdvertisementPassesWithItsCountryAndCategoryLookedUp()
    {
        var result = new AddAdvertisementValidator(Countries, Categories).Validate(NewAdvertisement());

        Assert.True(result.IsValid, string.Join(", ", Codes(result)));
    }

    [Fact]
    public void EachAdvertisementRuleReportsItsOwnCode()
    {
        // Builds a valid request, applies one change and returns the codes, so each assertion sees
        // only the rule that this change breaks.
        string[] CodesWith(Action<AddAdvertisement> change)
        {
            var request = NewAdvertisement();
            change(request);
            return Codes(new AddAdvertisementValidator(Countries, Categories).Validate(request));
        }

        // An empty request: every required field, but no format check on the missing e-mail and
        // no image rule, since the action is not GiveAway.
        Assert.Equal(
            new[] { "lastNameRequired", "emailRequired", "actionRequired", "titleRequired", "descriptionRequired",
                "houseNumberRequired", "postalCodeRequired", "firstNameRequired", "displayNameRequired" },
            Codes(new AddAdvertisementValidator(null, null).Validate(new AddAdvertisement())));
        // A malformed address gives only the format code, while a missing one gives only
        // emailRequired.
        Assert.Equal(new[] { "emailInvalid" }, CodesWith(r => r.Email = "jan.example.nl"));
        Assert.Equal(new[] { "postalCodeRequired" }, CodesWith(r => r.PostalCode = ""));
        Assert.Equal(new[] { "countryCodeInvalid" }, CodesWith(r => r.CountryCode = "xx"));
        Assert.Equal(new[] { "idCategoryInvalid" }, CodesWith(r => r.IdCategory = 99));
        // Id 0 counts as no category: it is not reported as invalid.
        Assert.Empty(CodesWith(r => r.IdCategory = 0));
        // GiveAway needs at least one image, whereas Sell needs none, not even a list.
        Assert.Equal(new[] { "atLeastOneImageMustBeSupplied" }, CodesWith(r => r.Images = new List<ImageInfo>()));
        Assert.Empty(CodesWith(r => { r.Action = AdvertisementAction.Sell; r.Images = null; }));
    }

    [Fact]
    public void CustomerValidatorFindsDuplicateEmailsThroughTheRepositoryTheHostHolds()
    {
        var stored = new Customer { Id = 7, IdCompany = 1, LastName = "Smit", Email = "jan@example.nl" };
        HostContext.Container.Register(Answering<ICustomerRepository>.With(("GetByIdCompanyAndEmail",
            a => (int)a[0] == stored.IdCompany && (string)a[1] == stored.Email ? stored : null)));
        var validator = new CustomerValidator();

        // A new customer (Id 0) with an address already taken in the same company is a duplicate.
        // The message is the Dutch text the client sees.
        var duplicate = validator.Validate(new SaveCustomer { IdCompany = 1, LastName = "Jansen", Email = "jan@example.nl" });
        Assert.Equal(new[] { "EmailAlreadyExists" }, Codes(duplicate));
        Assert.Equal(new[] { "Er bestaat al een customer met dit e-mailadres" }, Messages(duplicate));

        // The same address on the stored customer's own Id is no clash, and neither is the address
        // in another company.
        Assert.True(validator.Validate(new SaveCustomer { Id = 7, IdCompany = 1, LastName = "Smit", Email = "jan@example.nl" }).IsValid);
        Assert.True(validator.Validate(new SaveCustomer { IdCompany = 2, LastName = "Jansen", Email = "jan@example.nl" }).IsValid);
        Assert.Equal(new[] { "emailInvalid" }, Codes(validator.Validate(new SaveCustomer { IdCompany = 1, LastName = "Jansen", Email = "jan" })));
        // Stop at the first failing rule: the duplicate e-mail is not reported as well.
        Assert.Equal(new[] { "lastNameRequired" }, Codes(validator.Validate(new SaveCustomer { IdCompany = 1, Email = "jan@example.nl" })));
    }

    [Fact]
    public void StopCascadeReportsOnlyTheFirstFailingRule()
    {
        // Here the messages are the code strings, and the empty group reports only its first rule.
        Assert.Equal(new[] { "codeRequired" }, Messages(new GroupValidator().Validate(new SaveGroup())));
        Assert.Equal(new[] { "descriptionRequired" }, Messages(new GroupValidator().Validate(new SaveGroup { Code = "G1" })));
        Assert.True(new GroupValidator().Validate(new SaveGroup { Code = "G1", Description = "Groep" }).IsValid);
        // Without it every rule reports.
        Assert.Equal(new[] { "codeRequired", "descriptionRequired" }, Messages(new RoleValidator().Validate(new SaveRole())));
    }

    [Fact]
    public void LengthAndRangeRulesReportTheirMessages()
    {
        var search = new SearchValidator();
        Assert.True(search.Validate(new SaveSearch { Term = "fiets", Location = "Utrecht", MaxDistance = 10 }).IsValid);
        // An empty term breaks both its required rule and its length rule, and both report.
        Assert.Equal(new[] { "termRequired", "termLengthInvalid" }, Messages(search.Validate(new SaveSearch { Term = "", Location = "Utrecht", MaxDistance = 10 })));
        // The overlong location reports termLengthInvalid as its message.
        Assert.Equal(new[] { "termLengthInvalid" }, Messages(search.Validate(new SaveSearch { Term = "fiets", Location = new string('a', 256), MaxDistance = 10 })));
        // An unset MaxDistance counts as missing.
        Assert.Equal(new[] { "locationRequired", "maxDistanceRequired" }, Messages(search.Validate(new SaveSearch { Term = "fiets" })));

        var company = new CompanyValidator();
        // Code may be 50 characters long, but 51 fails, which is checked by property name.
        Assert.True(company.Validate(new SaveCompany { CompanyName = "Rallavia", Code = new string('c', 50) }).IsValid);
        Assert.Equal(new[] { "Code" }, company.Validate(new SaveCompany { CompanyName = "Rallavia", Code = new string('c', 51) }).Errors.Select(e => e.PropertyName));
        // Code is optional: an empty company reports only its missing name.
        Assert.Equal(new[] { "companyNameRequired" }, Messages(company.Validate(new SaveCompany())));
    }

    [Fact]
    public void EmailRulesWantOneAtSignAwayFromTheEnds()
    {
        var reset = new CustomerPasswordResetValidator();
        // One character on each side of the at sign is enough to pass; an address ending in the at
        // sign fails.
        Assert.True(reset.Validate(new CustomerPasswordReset { Email = "a@b" }).IsValid);
        Assert.Equal(new[] { "emailInvalid" }, Codes(reset.Validate(new CustomerPasswordReset { Email = "a@" })));
        Assert.Equal(new[] { "emailRequired" }, Codes(reset.Validate(new CustomerPasswordReset())));

        var create = new CustomerAuthCreateValidator();
        Assert.True(create.Validate(new CustomerAuthCreate { FirstName = "Jan", LastName = "Smit", Email = "jan@example.nl" }).IsValid);
        Assert.Equal(new[] { "lastNameRequired", "firstNameRequired", "emailRequired" }, Codes(create.Validate(new CustomerAuthCreate())));
        // Two at signs give exactly one failure.
        Assert.Single(create.Validate(new CustomerAuthCreate { FirstName = "Jan", LastName = "Smit", Email = "jan@@example.nl" }).Errors);
    }
}
