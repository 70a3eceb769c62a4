/*
 * Account record with ServiceStack's IHasId<int> key, tied to a UserId and an optional nullable
 * CustomerId, plus name, avatar, certifications, description, membership date and reference.
 */
using System;
using System.Collections.Generic;
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO;

public class Account : IHasId<int>
{
    public int Id { get; set; }
    public int UserId { get; set; }
    public int? CustomerId { get; set; }
    public string Name { get; set; }
    public string AvatarUrl { get; set; }
    public List<string> Certifications { get; set; }
    public string Description { get; set; }
    public DateTime MemberSince { get; set; }
    public string Reference { get; set; }
}
