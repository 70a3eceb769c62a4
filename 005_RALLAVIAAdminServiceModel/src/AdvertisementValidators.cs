/*
 * Both message requests, from customer to advertiser and from advertiser to customer, are rejected
 * with error code messageRequired when Message is empty; no other field is checked here.
 */
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    public class AdvertisementSendMessageFromCustomerToAdvertiserRequestValidator : AbstractValidator<AdvertisementSendMessageFromCustomerToAdvertiserRequest>
    {
        public AdvertisementSendMessageFromCustomerToAdvertiserRequestValidator()
        {
            RuleFor(r => r.Message).NotEmpty().WithErrorCode("messageRequired");
        }
    }

    public class AdvertisementSendMessageFromAdvertiserToCustomerRequestValidator : AbstractValidator<AdvertisementSendMessageFromAdvertiserToCustomerRequest>
    {
        public AdvertisementSendMessageFromAdvertiserToCustomerRequestValidator()
        {
            RuleFor(r => r.Message).NotEmpty().WithErrorCode("messageRequired");
        }
    }
}
