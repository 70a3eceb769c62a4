/*
 * Checks that a SaveCategory request carries a non-empty Name.
 */
namespace RALLAVIA.Admin.ServiceModel
{
    using ServiceStack.FluentValidation;

    /// <summary>
    /// Validation Category
    /// </summary>
    public class CategoryValidator : AbstractValidator<SaveCategory>
    {
        public CategoryValidator() : base()
        {
            // A failure reports categoryNameRequired instead of the library's default message.
            RuleFor(r => r.Name)
                .NotEmpty().WithMessage("categoryNameRequired");
        }
    }
}
