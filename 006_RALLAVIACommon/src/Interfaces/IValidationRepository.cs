/*
 * Contract for checking a postal address and returning the matching Address.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Common.Interfaces
{
	public interface IValidationRepository
	{
		Address ValidatePostalCode(string CountryCode, string PostalCode, int HouseNumber, string HouseNumberAddition);
	}
}
