/*
 * Records one display of an advertisement within a visitor session, with its creation time and an
 * integer Id through IHasId.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Impression : IHasId<int>
    {
        public int Id { get; set; }
        public int IdAdvertisement { get; set; }
        public int IdVisitorSession { get; set; }
        public DateTime Created { get; set; }
    }
}
