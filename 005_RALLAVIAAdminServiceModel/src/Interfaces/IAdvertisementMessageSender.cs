/*
 * Sends messages about an advertisement between a customer and an advertiser, one method for each
 * direction. Both take the same arguments: optional log type and log ids, dynamic extra data and
 * the sending company.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IAdvertisementMessageSender
    {
        void SendMessageFromCustomerToAdvertiser(string message, int? idCustomerLogDataType, Advertisement advertisement, Customer customer, dynamic additionalData, Company companySender, int? idCustomerLog);
        void SendMessageFromAdvertiserToCustomer(string message, int? idCustomerLogDataType, Advertisement advertisement, Customer customer, dynamic additionalData, Company companySender, int? idCustomerLog);
    }
}
