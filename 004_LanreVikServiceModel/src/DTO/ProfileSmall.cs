/*
 * Compact profile: a name and an avatar reference on top of ByReferenceDTO.
 */
using ServiceStack.DataAnnotations;

namespace LanreVik.ServiceModel.DTO
{
    public class ProfileSmall : ByReferenceDTO
    {
        public string Name { get; set; }

        public string AvatarReference { get; set; }
    }
}
