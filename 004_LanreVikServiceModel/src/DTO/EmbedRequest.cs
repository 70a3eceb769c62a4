/*
 * Record that links an embed account to a spot with its creation time; it is keyed by Id through
 * IHasId.
 */
using ServiceStack.Model;
using System;

namespace LanreVik.ServiceModel.DTO
{
    public class EmbedRequest : IHasId<int>
    {
        public int Id { get; set; }
        
        public int EmbedAccountId { get; set; }

        public int SpotId { get; set; }

        public DateTime Created { get; set; }
    }
}
