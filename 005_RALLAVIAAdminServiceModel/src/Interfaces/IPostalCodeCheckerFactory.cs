/*
 * Picks an IPostalCodeChecker by country id, with an optional raiseException flag.
 */
namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPostalCodeCheckerFactory
    {
        IPostalCodeChecker GetChecker(int idCountry, bool raiseException = false);
    }
}
