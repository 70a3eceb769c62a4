/*
 * Validation rule for SaveNewsLetter: a Description that is null, empty or left at its default
 * fails NotEmpty and reports descriptionRequired.
 */
using ServiceStack.FluentValidation;


namespace RALLAVIA.Admin.ServiceModel
{
    public class NewsLetterValidator : AbstractValidator<SaveNewsLetter>
    {
        public NewsLetterValidator()
        {
            RuleFor(r => r.Description).NotEmpty()
                .WithMessage("descriptionRequired");

        }
    }
}
