/*
 * Stores one set of advertisement field values (text, price, address, expiry, filters, delivery
 * options and images), tied to an advertisement through IdAdvertisement and stamped with
 * ChangeCreated.
 */
using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class AdvertisementChange : IHasId<int>
    {
        /// <summary>
        /// With OrmLite, AutoIncrement lets the database assign Id on insert, so callers leave it
        /// unset for new rows and read it back afterwards.
        /// </summary>
        [AutoIncrement]
        public int Id { get; set; }
        public int IdAdvertisement { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool AllowBids { get; set; }
        public decimal Price { get; set; }
        public string Street { get; set; }
        public int HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool AllowRemarks { get; set; }
        public string Brand { get; set; }
        public string Type { get; set; }
        public string FilterValues { get; set; }
        public List<string> DeliveryOptionCodes { get; set; }
        public List<AdvertisementImage> Images { get; set; }
        public string DeliveryExpenses { get; set; }
        public DateTime ChangeCreated { get; set; }
    }
}
