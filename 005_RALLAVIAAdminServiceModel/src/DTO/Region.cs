/*
 * Id and name pair for a region.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Region
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
