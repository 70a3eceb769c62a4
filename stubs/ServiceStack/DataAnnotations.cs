// Stand-in for ServiceStack.DataAnnotations (not served by NuGet here): the attributes the
// project's OrmLite models carry. The OrmLite stand-in reads them when it builds tables and SQL.
namespace ServiceStack.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public class AliasAttribute : Attribute
    {
        public AliasAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AutoIncrementAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class ReferencesAttribute : Attribute
    {
        public ReferencesAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
    }

    /// <summary>
    /// ServiceStack's IndexAttribute also has a constructor taking unique, plus Name, Clustered and
    /// NonClustered; this stub has neither.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class IndexAttribute : Attribute
    {
        public IndexAttribute() { }

        public bool Unique { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredAttribute : Attribute { }

    /// <summary>
    /// This stub keeps only the text form; ServiceStack's DefaultAttribute also records IntValue
    /// and DefaultType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DefaultAttribute : Attribute
    {
        public DefaultAttribute(int intValue)
        {
            DefaultValue = intValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public DefaultAttribute(string defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public string DefaultValue { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class StringLengthAttribute : Attribute
    {
        public StringLengthAttribute(int maximumLength)
        {
            MaximumLength = maximumLength;
        }

        public int MaximumLength { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumAsIntAttribute : Attribute { }
}
