/*
 * Bid storage contract: list the bids on an advertisement within a company, and place a bid with a
 * decimal amount for a customer.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IBidRepository : IDbRepository<Bid>
    {
        List<Bid> GetListByAdvertisement(int idAdvertisement, int idCompany);
        Bid MakeBid(int idAdvertisement, int idCustomer, decimal amount, int idCompany);
    }
}
