using System;
using System.Collections.Generic;

namespace LanreVik.Models
{
  /// <summary>
  /// Dive log model
  /// </summary>
  public class DiveLogAdd
  {
    /// <summary>
    /// Get or set spotreference.
    /// </summary>
    public string SpotReference { get; set; }

    /// <summary>
    /// Get or set remarks.
    /// </summary>
    public string Remarks { get; set; }

    /// <summary>
    /// Get or set stars.
    /// </summary>
    public int Stars { get; set; }

    /// <summary>
    /// Get or set Meters visible.
    /// </summary>
    public int MetersVisible { get; set; }

    /// <summary>
    /// Get or set NrDivers.
    /// </summary>
    public int NrDivers { get; set; }

    /// <summary>
    /// Get or set ParkingPlace.
    /// </summary>
    public int ParkingPlace { get; set; }

    /// <summary>
    /// Get or set WaterTemperature.
    /// </summary>
    public int WaterTemperature { get; set; }

    /// <summary>
    /// Get or set DepthForTemp.
    /// </summary>
    public int DepthForTemp { get; set; }

    /// <summary>
    /// Get or set DateDive.
    /// </summary>
    public DateTime DateDive { get; set; }

    /// <summary>
    /// Get or set ShopReference.
    /// </summary>
    public string ShopReference { get; set; }

    /// <summary>
    /// Get or set Language.
    /// </summary>
    public string Language { get; set; }

    /// <summary>
    /// Local media files to upload with the log.
    /// </summary>
    public List<MediaFile> Photos { get; set; }
  }
}
