/*
 * Validation rule for SaveMessageReview: an IdMessageReviewState that is empty or left at its
 * default fails NotEmpty and reports the message IdMessageReviewStateRequired.
 */
using ServiceStack.FluentValidation;


namespace RALLAVIA.Admin.ServiceModel
{
    public class MessageReviewValidator : AbstractValidator<SaveMessageReview>
    {
        public MessageReviewValidator()
        {
            RuleFor(r => r.IdMessageReviewState).NotEmpty()
                .WithMessage("IdMessageReviewStateRequired");
        }
    }
}
