using System;
namespace LanreVik.ServiceModel.Attributes;
[AttributeUsage(AttributeTargets.Property)]
public class TranslationItemAttribute : Attribute
{
    // itemType <=> TranslationItemType.Name
    public string ItemType { get; set; }

    // ItemType is a link to the column name in the affected table.
    public bool IsDbField { get; set; }

    // True if there can be more than one translationId for an ItemType and ItemId
    public bool Multiple { get; set; }
    /// <summary>
    /// Multiple defaults to true, so a property allows several translation ids per item unless the
    /// attribute passes false; IsDbField defaults to false.
    /// </summary>
    public TranslationItemAttribute(string itemType, bool isDbField = false, bool multiple = true)
    {
        ItemType = itemType;
        IsDbField = isDbField;
        Multiple = multiple;
    }
}
