/*
 * Carries only a Reference string on the wire, because IgnoreDataMember excludes Id from
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO;

public class ByReferenceDTO : IHasId<int>
{
    [IgnoreDataMember] public int Id { get; set; }

    public string Reference { get; set; }
}
