/*
 * Request DTOs for the discoveries API. Each one is mapped by ServiceStack's Route attribute to a
 * path and tied by IReturn to its response type. The list request inherits paging, sorting and
 * filtering from RequestList. Item requests nest under the parent discovery's reference. Path
 * segments such as {Reference} and {DiscoveryReference} bind to properties of the same name, and
 * the remaining properties come from the query string or body.
 */
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// Inherits Skip, Take, SortOptions, FilterOptions and Where from RequestList&lt;Discovery&gt;.
    /// The response wraps one page of items together with TotalCount.
    /// </summary>
    [Route("/discoveries", Verbs = "GET, POST", Summary = "Get discoveries")]
    public sealed class GetDiscoveryListRequest : RequestList<Discovery>, IReturn<ResponseList<Discovery>>
    {
        public string Culture { get; set; }
        public bool? Active { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Has no verbs and a path of its own, as the list takes GET and POST on /discoveries; Lat
    /// and Lng are optional.
    /// </summary>
    [Route("/discoveries/near")]
    public sealed class DiscoveryRequest : IReturn<List<Discovery>>
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
        /// <summary>
        /// Count and ItemsPerDiscovery are nullable, so a value the client leaves out arrives as
        /// null rather than 0.
        /// </summary>
        public int? Count { get; set; }
        public int? ItemsPerDiscovery { get; set; }
        public string Culture { get; set; }
        public string Reason { get; set; }
    }

    [Route("/discoveries/add", Verbs = "POST", Summary = "Add a discovery")]
    public sealed class DiscoveryAddRequest : DiscoveryForInsert, IReturn<Discovery>
    {
        public string Culture { get; set; }
    }

    /// <summary>
    /// Shares the /discoveries/{Reference} path with the DELETE and GET DTOs below; ServiceStack
    /// picks the DTO by HTTP verb.
    /// </summary>
    [Route("/discoveries/{Reference}", Verbs = "PUT", Summary = "Update a shop")]
    public sealed class DiscoveryUpdateRequest : DiscoveryForUpdate, IReturn<Discovery>
    {
        public string Culture { get; set; }
        public string Reference { get; set; }
    }

    /// <summary>
    /// Implements only the untyped IReturn marker, so no response type is declared.
    /// </summary>
    [Route("/discoveries/{Reference}", Verbs = "DELETE", Summary = "Delete a discovery")]
    public sealed class DiscoveryDeleteRequest : IReturn
    {
        public string Reference { get; set; }
    }

    [Route("/discoveries/{Reference}", Verbs = "GET", Summary = "Get a discovery by reference")]
    public sealed class DiscoveryDetailsRequest : IReturn<DiscoveryDetails>
    {
        public string Reference { get; set; }
        public string Culture { get; set; }
    }

    /// <summary>
    /// Adding or updating an item returns the parent Discovery, not the item itself.
    /// </summary>
    [Route("/discoveries/{DiscoveryReference}/items", Verbs = "POST", Summary = "Add a discovery item")]
    public sealed class DiscoveryItemAddRequest : DiscoveryItemForInsert, IReturn<Discovery>
    {
        public string DiscoveryReference { get; set; }
        public string Culture { get; set; }
    }

    [Route("/discoveries/{DiscoveryReference}/items/{Reference}", Verbs = "PUT", Summary = "Update a discovery item")]
    public sealed class DiscoveryItemUpdateRequest : DiscoveryItemForUpdate, IReturn<Discovery>
    {
        public string DiscoveryReference { get; set; }
        public string Reference { get; set; }
        public string Culture { get; set; }
    }

    [Route("/discoveries/{DiscoveryReference}/items/{Reference}", Verbs = "DELETE", Summary = "Delete a shop")]
    public sealed class DiscoveryItemDeleteRequest : IReturn
    {
        public string DiscoveryReference { get; set; }
        public string Reference { get; set; }
    }

    /// <summary>
    /// The second route finds the item by its own reference alone, as the region page asks for
    /// its region's name.
    /// </summary>
    [Route("/discoveries/{DiscoveryReference}/items/{Reference}", Verbs = "GET", Summary = "Get a discovery item by reference")]
    [Route("/discoveries/items/{Reference}", Verbs = "GET", Summary = "Get a discovery item by its reference alone")]
    public sealed class DiscoveryItemDetailsRequest : IReturn<DiscoveryDetails>
    {
        /// <summary>
        /// Stays null when the request arrives by /discoveries/items/{Reference}, since that route
        /// has no such segment.
        /// </summary>
        public string DiscoveryReference { get; set; }
        public string Reference { get; set; }
        public string Culture { get; set; }
    }
}
