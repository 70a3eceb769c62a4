/*
 * Lookup list for a grid column: PickListItem entries plus the expressions that pick their value
 * and display text.
 */
using System.Collections.Generic;

namespace Obdalor.Common.DTO;

public class GridLookup
{
    public List<PickListItem> DataSource { get; set; }
    public string ValueExpr { get; set; }
    public string DisplayExpr { get; set; }
    public bool MultiValue { get; set; }
}
