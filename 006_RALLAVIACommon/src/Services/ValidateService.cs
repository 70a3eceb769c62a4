/*
 * Answers postal code lookups by passing the country, postal code, parsed house number and
 * addition to the injected validation repository.
 */
using RALLAVIA.Common.Interfaces;
using RALLAVIA.Common.ServiceModel;
using ServiceStack;
using ServiceStack.Data;
using ServiceStack.Logging;
using ServiceStack.OrmLite;
using System;

namespace RALLAVIA.Common.Services
{
    public class ValidateService : BaseService
    {
        public IValidationRepository validationRepository { get; set; } 
        public object Any(ValidatePostalcodeRequest request)
        {
            // A missing house number returns null, and any failure, including a non-numeric number
            // that int.Parse rejects, also returns null instead of an error.
            if(request.HouseNumber.IsNullOrEmpty())
            {
                return null;
            }

            try
            {
                return validationRepository.ValidatePostalCode(request.CountryCode, request.PostalCode, int.Parse(request.HouseNumber), request.HouseNumberAddition);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
