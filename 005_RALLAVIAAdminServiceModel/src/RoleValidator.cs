/*
 * Validation rules for SaveRole: Code and Description are checked separately with NotEmpty. Each
 * failure adds its own message, codeRequired or descriptionRequired, so both can be reported at
 * once.
 */
using ServiceStack.FluentValidation;


namespace RALLAVIA.Admin.ServiceModel
{
    public class RoleValidator : AbstractValidator<SaveRole>
    {
        public RoleValidator()
        {
            RuleFor(r => r.Code).NotEmpty()
                .WithMessage("codeRequired");
            RuleFor(r => r.Description).NotEmpty()
                .WithMessage("descriptionRequired");
        }
    }
}
