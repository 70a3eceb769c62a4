/*
 * Requires a non-empty Name on SaveCategoryFilter requests through one FluentValidation rule.
 */
namespace RALLAVIA.Admin.ServiceModel
{
    using ServiceStack.FluentValidation;

    /// <summary>
    /// Validation CategoryFilter
    /// </summary>
    public class CategoryFilterValidator : AbstractValidator<SaveCategoryFilter>
    {
        public CategoryFilterValidator() : base()
        {
            // With no WithMessage, a failure reports the library's default NotEmpty message.
            RuleFor(r => r.Name)
                .NotEmpty();
        }
    }
}
