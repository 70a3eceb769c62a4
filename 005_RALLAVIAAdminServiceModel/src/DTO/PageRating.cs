/*
 * One rating of a page from one IP address id, plus the aggregate fields Average and Count and a
 * creation date.
 */
using System;
using System.Dynamic;
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class PageRating : IHasId<int>
    {
        public int Id { get; set; }
        public int IdPage { get; set; }
        public int IdIPAddress { get; set; }
        public int Rating { get; set; }

        //-- Additional
        public double Average { get; set; }
        public int Count { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
