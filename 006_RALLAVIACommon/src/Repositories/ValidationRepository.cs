/*
 * Looks up an address from the backend service by country code, postal code and house number,
 * turning any failure into a null result.
 */
using RALLAVIA.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Common.Repositories
{
	public class ValidationRepository : AdminRepository, IValidationRepository
	{
		public Address ValidatePostalCode(string CountryCode, string PostalCode, int HouseNumber, string HouseNumberAddition)
		{
            try
            {
                var jsonBackendServiceClient = GetBackendClient();

                var response = jsonBackendServiceClient.Get(new GetAddress()
                {
                    CountryCode = CountryCode,
                    PostalCode = PostalCode,
                    HouseNumber = HouseNumber,
                });

                return response.Address;
            }
            catch (System.Exception)
            {
                return null;
            }
		}
	}
}
