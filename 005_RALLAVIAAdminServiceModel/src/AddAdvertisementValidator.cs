/*
 * Validates an AddAdvertisement request with FluentValidation rules, and each failed rule reports
 * its own error code. The presence checks on the contact, address and text fields are always
 * applied. The country and category lookups are registered only when the matching repository is
 * passed in, so a validator built with null repositories skips them. The image rule hands off to
 * ValidateImages, which requires images only when the action is GiveAway.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using RALLAVIA.Admin.ServiceModel.Interfaces;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    public class AddAdvertisementValidator : AbstractValidator<AddAdvertisement>
    {
        public AddAdvertisementValidator(ICountryRepository countryRepository, ICategoryRepository categoryRepository)
        {
            RuleFor(r => r.LastName).NotEmpty().WithErrorCode("lastNameRequired");
            RuleFor(r => r.Email).NotEmpty().WithErrorCode("emailRequired");
            // The When guard stops an empty email from also failing the format check, so a missing
            // email yields only emailRequired.
            RuleFor(r => r.Email).EmailAddress().When(a => !a.Email.IsNullOrEmpty()).WithErrorCode("emailInvalid");
            RuleFor(r => r.Action).NotEmpty().WithErrorCode("actionRequired");
            RuleFor(r => r.Title).NotEmpty().WithErrorCode("titleRequired");
            RuleFor(r => r.Description).NotEmpty().WithErrorCode("descriptionRequired");
            RuleFor(r => r.HouseNumber).NotEmpty().WithErrorCode("houseNumberRequired");
            RuleFor(r => r.PostalCode).NotEmpty().WithErrorCode("postalCodeRequired");
            RuleFor(r => r.FirstName).NotEmpty().WithErrorCode("firstNameRequired");
            RuleFor(r => r.DisplayName).NotEmpty().WithErrorCode("displayNameRequired");

            if (countryRepository != null)
            {
                // The code is uppercased before the lookup, so "nl" and "NL" resolve to the same
                // country; the When guard keeps null or empty codes away from ToUpper.
                RuleFor(r => r.CountryCode).Must(a => countryRepository.GetByCode(a.ToUpper()) != null).When(r => !r.CountryCode.IsNullOrEmpty()).WithErrorCode("countryCodeInvalid");
            }

            if (categoryRepository != null)
            {
                // Ids of zero or below are never looked up and pass this rule.
                RuleFor(r => r.IdCategory).Must(a => categoryRepository.GetById(a) != null).When(r => r.IdCategory > 0).WithErrorCode("idCategoryInvalid");
            }

            RuleFor(r => r.Images).Must((o, a) => ValidateImages(o, a)).WithErrorCode("atLeastOneImageMustBeSupplied");
        }

        /// <summary>
        /// Returns false only when Action is GiveAway and the list is null or empty; for every
        /// other action any image list passes.
        /// </summary>
        private bool ValidateImages(AddAdvertisement o, List<ImageInfo> a)
        {
            bool valid = a != null && a.Count > 0;

            switch (o.Action)
            {
                case AdvertisementAction.GiveAway:
                    return valid;
            }

            return true;
        }
    }
}
