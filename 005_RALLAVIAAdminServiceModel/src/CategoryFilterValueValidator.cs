/*
 * Validates SaveCategoryFilterValue requests, whose only checked rule is a non-empty Name.
 */
namespace RALLAVIA.Admin.ServiceModel
{
    using ServiceStack.FluentValidation;

    /// <summary>
    /// Validation CategoryFilterValue
    /// </summary>
    public class CategoryFilterValueValidator : AbstractValidator<SaveCategoryFilterValue>
    {
        public CategoryFilterValueValidator() : base()
        {
            // A null, empty or whitespace Name fails, and the default message applies because none
            // is set.
            RuleFor(r => r.Name)
                .NotEmpty();
        }
    }
}
