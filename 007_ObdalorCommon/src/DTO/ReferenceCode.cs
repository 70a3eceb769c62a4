/*
 * Plain record that pairs an integer id with a short code and its description.
 */
namespace Obdalor.Common.DTO;

public class ReferenceCode
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
}
