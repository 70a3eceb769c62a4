/*
 * Page rating storage contract, looked up by an IP address and location pair or listed per IP
 * address.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPageRatingRepository : IDbRepository<PageRating>
    {
        PageRating Get(string IPAddress, string Location);
        List<PageRating> ListByIPAddress(string IPAddress);
    }
}
