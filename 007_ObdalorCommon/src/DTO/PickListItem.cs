/*
 * A selectable item whose DisplayText is built from Id, Code and Description according to
 * PickListItemDisplayType, which defaults to id plus description. An Id of -1 reads as no id, and
 * any negative Id makes the combined texts fall back to Description alone.
 */
namespace Obdalor.Common.DTO;

public class PickListItem
{
    public PickListItem()
    {
        PickListItemDisplayType = PickListItemDisplayType.IdAndDescription;
    }

    public int Id { get; set; }

    public PickListItemDisplayType PickListItemDisplayType { get; set; }

    /// <summary>
    /// Maps -1 to null, so the Id display mode prints an empty string; other negative values pass
    /// through unchanged.
    /// </summary>
    public int? NullableId
    {
        get
        {
            return Id == -1 ? null : Id;
        }
    }

    public object ParentValue { get; set; }

    public string Code { get; set; }

    public string DisplayText
    {
        get
        {
            switch (PickListItemDisplayType)
            {
                case PickListItemDisplayType.Id:
                    return NullableId.ToString();
                case PickListItemDisplayType.IdAndDescription:
                    return IdAndDescription;
                case PickListItemDisplayType.Code:
                    return Code;
                case PickListItemDisplayType.CodeAndDescription:
                    return CodeAndDescription;
                case PickListItemDisplayType.Description:
                // Description and any value outside the enum both fall back to plain Description.
                default:
                    return Description;
            }
        }
    }

    public string Description { get; set; }

    public string IdAndDescription
    {
        get
        {
            // Example: Id 7 with Description Red gives "7. Red", while Id -1 returns just "Red".
            if (Id < 0) return Description;
            return $"{NullableId}. {Description}";
        }
    }

    public string CodeAndDescription
    {
        get
        {
            if (Id < 0) return Description;
            return $"{Code}. {Description}";
        }
    }
}
