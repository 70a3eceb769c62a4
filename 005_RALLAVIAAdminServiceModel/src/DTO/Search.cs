/*
 * A customer's saved search within a company: term, location, maximum distance and creation time.
 * MaxDistance is a plain int with no unit given.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Search : IHasId<int>
    {
        public int Id { get; set; }
        public int IdCustomer { get; set; }
        public string Term { get; set; }
        public string Location { get; set; }
        public int MaxDistance { get; set; }
        public DateTime Created { get; set; }
        public int IdCompany { get; set; }
    }
}
