/*
 * Data carriers for addresses with no logic of their own. Address holds a full location with
 * coordinates and an optional list of StreetInfo entries, StreetInfo pairs a street name with
 * optional coordinates, and AddressDetail keeps only the province, municipality and city names
 * with their codes.
 */
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Address
    {
        public string Street { get; set; }
        public int? HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string CityCode { get; set; }
        public string Province { get; set; }
        public string ProvinceCode { get; set; }
        public string MunicipalityCode { get; set; }
        public string Municipality { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// Lat and Lng are not nullable, so an address without coordinates reads as 0, 0;
        /// StreetInfo uses nullable values instead.
        /// </summary>
        public double Lat { get; set; }
        public double Lng { get; set; }
        public List<StreetInfo> Streets { get; set; }

    }
    public class StreetInfo
    {
        public string Street { get; set; }
        public double? Lat { get; set; }
        public double? Lng { get; set; }
    }

    public class AddressDetail
    {
        public string ProvinceCode { get; set; }
        public string Province { get; set; }
        public string MunicipalityCode { get; set; }
        public string Municipality { get; set; }
        public string CityCode { get; set; }
        public string City { get; set; }
    }
}
