/*
 * Extends City with the list of its zipcodes, for combined responses.
 */
using System.Collections.Generic;
using ServiceStack.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CityWithZipcodes : City
    {
        public List<ZipcodeBase> Zipcodes { get; set; }
    }
}
