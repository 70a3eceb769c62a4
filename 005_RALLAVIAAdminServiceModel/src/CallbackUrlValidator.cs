/*
 * Declares the FluentValidation rules that a SaveCallbackUrl request must pass.
 */
namespace RALLAVIA.Admin.ServiceModel
{
    using ServiceStack.FluentValidation;

    /// <summary>
    /// Validation CallbackUrl
    /// </summary>
    public class CallbackUrlValidator : AbstractValidator<SaveCallbackUrl>
    {
        public CallbackUrlValidator() :base()
        {
            // NotEmpty fails on a null, empty or whitespace-only Url and reports urleRequired.
            RuleFor(r => r.Url).NotEmpty().WithMessage("urleRequired");
        }
    }
}
