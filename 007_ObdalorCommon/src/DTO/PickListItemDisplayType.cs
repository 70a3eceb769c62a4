/*
 * Choices for which fields PickListItem.DisplayText combines when it shows an item.
 */
namespace Obdalor.Common.DTO;

public enum PickListItemDisplayType
{
    Id,
    IdAndDescription,
    Code,
    CodeAndDescription,
    Description,
}
