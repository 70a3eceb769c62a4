/*
 * One shop image with a type id, name, ordering sequence and CDN URLs.
 */
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Models
{
  public class ShopImage
  {
    public int Id { get; set; }
    public int IdImageType { get; set; }
    public string ImageName { get; set; }
    public int SequenceNumber { get; set; }
    public CdnImageUrls Urls { get; set; }
  }

}
