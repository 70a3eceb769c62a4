/*
 * Rectangle given by its top-left and bottom-right GeoLocation corners.
 */
namespace LanreVik.ServiceModel.DTO
{
public class GeoBounds
{
        public GeoLocation TopLeft { get; set; }

        public GeoLocation BottomRight { get; set; }
    }
}
