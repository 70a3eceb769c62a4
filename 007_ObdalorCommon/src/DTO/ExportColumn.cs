/*
 * Pairs a data field name with the caption shown for it when exporting.
 */
namespace Obdalor.Common.DTO;

public class ExportColumn
{
    public string DataField { get; set; }
    public string Caption { get; set; }
}
