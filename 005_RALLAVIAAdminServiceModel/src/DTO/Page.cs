/*
 * Integer-keyed page record identified by its location string.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Page : IHasId<int>
    {
        public int Id { get; set; }
        public string Location { get; set; }
    }
}
