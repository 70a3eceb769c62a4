/*
 * Returns a company's features; by default only active ones are included.
 */
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICompanyFeatureRepository
    {
        List<Feature> GetFeatures(int idCompany, bool onlyActive = true);
    }
}
