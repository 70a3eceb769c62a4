/*
 * Request DTOs for dive logs: lists, lookups, changes and a blank log with default values. The add
 * and update DTOs take their body fields from DiveLogForInsertRequest and DiveLogForUpdateRequest
 * and add only a route and a return type. List and lookup requests return DiveLogInfo, while add,
 * update and the details lookup return the full DiveLog.
 */
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// Here the second Route argument is the verbs string. OrderByDiveDate is a plain bool, so
    /// leaving it out gives false.
    /// </summary>
    [Route("/divelogs/latest", "GET", Summary = "Get the latest dive logs (optionally pass spot reference)")]
    public class LatestDivelogsRequest : IReturn<List<DiveLogInfo>>
    {
        public int? Count { get; set; }
        public string Culture { get; set; }
        public bool OrderByDiveDate { get; set; }
        public string SpotReference { get; set; }
    }

    [Route("/divelogs/reference/generate", "GET", Summary = "Get a new reference to be used for a dive logdive")]
    public class DivelogGenerateReferenceRequest : IReturn<string>
    {
        /// <summary>
        /// Length is a plain int, so an omitted value binds as 0.
        /// </summary>
        public int Length { get; set; }
    }

    [Route("/divelogs/list", "GET", Summary = "Get a list of dive logs (optionally pass spot reference)")]
    public class DivelogListRequest : IReturn<List<DiveLogInfo>>
    {
        /// <summary>
        /// Skip and Take are nullable here, unlike the plain ints in RequestList, so omitted values
        /// read as null.
        /// </summary>
        public int? Skip { get; set; }
        public int? Take { get; set; }
        public string Culture { get; set; }
        public bool OrderByDiveDate { get; set; }
        public string SpotReference { get; set; }
    }

    [Route("/divelogs/add", "POST", Summary = "Add a dive log")]
    public class DiveLogAddRequest : DiveLogForInsertRequest, IReturn<DiveLog>
    {

    }

    /// <summary>
    /// Updates use POST on a separate /update path. The {Reference} segment binds to a property
    /// that comes from the base type.
    /// </summary>
    [Route("/divelogs/{Reference}/update", "POST", Summary = "Update a dive log")]
    public class DiveLogUpdateRequest : DiveLogForUpdateRequest, IReturn<DiveLog>
    {
    }

    [Route("/divelogs/{Reference}", "DELETE", Summary = "Delete a dive log")]
    public class DiveLogDeleteRequest : IReturn
    {
        public string Reference { get; set; }
    }

    [Route("/divelogs/{Reference}", "GET", Summary = "Get a divelog by reference")]
    public class DivelogByReferenceRequest : IReturn<DiveLogInfo>
    {
        public string Reference { get; set; }
        public string Culture { get; set; }
    }


    [Route("/divelogs/{Id}/reference", "GET", Summary = "Get a divelog reference by its Id")]
    public class DivelogReferenceByIdRequest : IReturn<DivelogReferenceByIdResponse>
    {
        /// <summary>
        /// Id binds from the path. The response also carries the neighbouring NextReference and
        /// PreviousReference.
        /// </summary>
        public int Id { get; set; }
    }

    public class DivelogReferenceByIdResponse
    {
        public string Reference { get; set; }
        public string NextReference { get; set; }
        public string PreviousReference { get; set; }
    }

    [Route("/divelogs/new", "GET", Summary = "Get a divelog with the default values")]
    public class DiveLogNewRequest : IReturn<DiveLogInfo>
    {
    }

    /// <summary>
    /// Unlike DivelogByReferenceRequest, which returns DiveLogInfo, this returns the DiveLog type
    /// that add and update use.
    /// </summary>
    [Route("/divelogs/{Reference}/details", "GET", Summary = "Get divelog details (for update) by reference")]
    public class DivelogDetailsByReferenceRequest : IReturn<DiveLog>
    {
        public string Reference { get; set; }
    }


}
