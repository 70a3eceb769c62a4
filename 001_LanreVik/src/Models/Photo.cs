/*
 * A photo described by its URL and title.
 */
using LanreVik.ViewModels;

namespace LanreVik.Models
{
  public class Photo
  {
    public string URL { get; set; }
    public string Title { get; set; }
  }
}
