/*
 * FluentValidation rules for SaveSearch: Term and Location must be non-empty and 2 to 255
 * characters long, and MaxDistance must be above 0. Each rule reports a short message code.
 */
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    public class SearchValidator : AbstractValidator<SaveSearch>
    {
        public SearchValidator()
        {
            // The rules are separate, so an empty Term fails both the required and the length
            // rule, while a null Term fails only the required rule, because Length skips null.
            DefaultValidatorOptions.WithMessage<SaveSearch, string>(RuleFor(r => r.Term).NotEmpty(), "termRequired");
            DefaultValidatorOptions.WithMessage<SaveSearch, string>(RuleFor(r => r.Term).Length(2, 255), "termLengthInvalid");

            DefaultValidatorOptions.WithMessage<SaveSearch, string>(RuleFor(r => r.Location).NotEmpty(), "locationRequired");
            DefaultValidatorOptions.WithMessage<SaveSearch, string>(RuleFor(r => r.Location).Length(2, 255), "termLengthInvalid");

            DefaultValidatorOptions.WithMessage<SaveSearch, int>(RuleFor(r => r.MaxDistance).GreaterThan(0), "maxDistanceRequired");
        }
    }
}
