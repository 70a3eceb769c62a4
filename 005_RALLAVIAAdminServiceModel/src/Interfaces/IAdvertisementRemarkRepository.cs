/*
 * Reads remarks by id or by advertisement, and adds a remark written by a customer on an
 * advertisement within a company.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IAdvertisementRemarkRepository
    {
        AdvertisementRemark GetById(int id);
        List<AdvertisementRemark> GetByIdAdvertisement(int idAdvertisement);
        AdvertisementRemark AddAdvertisementRemark(int idAdvertisement, int idCustomer, string remark, int idCompany);
    }
}
