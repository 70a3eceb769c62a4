/*
 * Describes one grid column: which field it shows, its caption, width, type, format string,
 * optional lookup list and the filtering it allows.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obdalor.Common.DTO;

public class GridColumn
{
    /// <summary>
    /// New columns start visible and filterable, while Width stays 0 and header filtering stays off
    /// until set.
    /// </summary>
    public GridColumn() 
    {
        AllowFilter = true;
        Visible = true;
    }
    public string DataField { get; set; }
    public string Caption { get; set; }
    public bool Visible { get; set; }
    public int Width { get; set; }
    public string DataType { get; set; }
    public GridLookup Lookup { get; set; }
    public List<string> FilterOperations { get; set; }
    public bool AllowFilter { get; set; }
    public bool AllowHeaderFilter { get; set; }
    public string FormatString { get; set; }
}
