/*
 * Validates SaveCompany requests: CompanyName is required and Code is capped in length.
 */
namespace RALLAVIA.Admin.ServiceModel
{
    using ServiceStack.FluentValidation;

    /// <summary>
    /// Validation Company
    /// </summary>
    public class CompanyValidator : AbstractValidator<SaveCompany>
    {
        public CompanyValidator() : base()
        {
            RuleFor(r => r.CompanyName).NotEmpty().WithMessage("companyNameRequired");
            // An empty Code passes and a null Code is skipped, but a 51-character Code fails.
            RuleFor(r => r.Code).Length(0, 50);
        }
    }
}
