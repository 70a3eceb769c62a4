/*
 * Groups two lists whose element types are aliased from LanreVik.Db.Initializer. Each property has
 * the same name as the aliased type it holds.
 */
using System.Collections.Generic;
using Administrative = LanreVik.Db.Initializer.Administrative;
using Informative = LanreVik.Db.Initializer.Informative;

namespace LanreVik.ServiceModel.DTO
{
  public class LocalityInfo
  {
    public List<Administrative> Administrative { get; set; }
  
    public List<Informative> Informative { get; set; }
  }
}
