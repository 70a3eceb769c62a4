/*
 * Adds a city id to the zipcode fields inherited from ZipcodeBase.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Zipcode : ZipcodeBase
    {
        public int IdCity { get; set; }
    }
}
