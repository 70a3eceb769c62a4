/*
 * Resolves an Address from a postal code, optional house number and optional street.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPostalCodeChecker
    {
        Address GetAddressByPostalCode(string postalCode, int? houseNumber, string street = "");
    }
}
