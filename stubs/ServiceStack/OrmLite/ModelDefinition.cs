// Stand-in for ServiceStack.OrmLite's model metadata (not served by NuGet here): table and column
// names as OrmLite's PostgreSQL naming gives them (snake_case unless [Alias], kept verbatim).
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using ServiceStack.DataAnnotations;

namespace ServiceStack.OrmLite
{
    public class FieldDefinition
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        public Type FieldType => PropertyInfo.PropertyType;
        public bool IsPrimaryKey { get; set; }
        public bool AutoIncrement { get; set; }
        public bool IsRequired { get; set; }
        public bool IsIndexed { get; set; }
        public bool IsUnique { get; set; }
        public string DefaultValue { get; set; }
        public int? FieldLength { get; set; }
        public Type ReferencesType { get; set; }

        /// <summary>
        /// Reference types and Nullable&lt;T&gt; may hold NULL.
        /// </summary>
        public bool IsNullable => !FieldType.IsValueType || Nullable.GetUnderlyingType(FieldType) != null;

        public object GetValue(object obj) => PropertyInfo.GetValue(obj);

        /// <summary>
        /// Read-only properties (computed getters) are left alone.
        /// </summary>
        public void SetValue(object obj, object value)
        {
            var setter = PropertyInfo.GetSetMethod(true);
            if (setter != null)
            {
                setter.Invoke(obj, new[] { value ?? (FieldType.IsValueType ? Activator.CreateInstance(FieldType) : null) });
            }
        }
    }

    public class ModelDefinition
    {
        private static readonly ConcurrentDictionary<Type, ModelDefinition> cache = new();

        public string Name { get; set; }
        public string ModelName { get; set; }
        public List<FieldDefinition> FieldDefinitions { get; set; } = new();
        public FieldDefinition PrimaryKey => FieldDefinitions.FirstOrDefault(f => f.IsPrimaryKey);

        public FieldDefinition GetFieldDefinition(string propertyName)
        {
            return FieldDefinitions.FirstOrDefault(f => f.Name == propertyName)
                ?? FieldDefinitions.FirstOrDefault(f => string.Equals(f.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                ?? FieldDefinitions.FirstOrDefault(f => string.Equals(f.FieldName, propertyName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The field a result column belongs to: by column name, then by property name.
        /// </summary>
        public FieldDefinition GetFieldDefinitionByColumn(string columnName)
        {
            return FieldDefinitions.FirstOrDefault(f => f.FieldName == columnName)
                ?? FieldDefinitions.FirstOrDefault(f => string.Equals(f.FieldName, columnName, StringComparison.OrdinalIgnoreCase))
                ?? FieldDefinitions.FirstOrDefault(f => string.Equals(f.Name, columnName, StringComparison.OrdinalIgnoreCase));
        }

        public static ModelDefinition For(Type type)
        {
            return cache.GetOrAdd(type, Create);
        }

        private static ModelDefinition Create(Type type)
        {
            var model = new ModelDefinition
            {
                ModelName = type.Name,
                Name = type.GetCustomAttribute<AliasAttribute>()?.Name ?? NamingStrategy.ToSnakeCase(type.Name),
            };
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || !property.CanRead
                    || property.GetCustomAttribute<IgnoreAttribute>() != null)
                {
                    continue;
                }

                model.FieldDefinitions.Add(new FieldDefinition
                {
                    Name = property.Name,
                    FieldName = property.GetCustomAttribute<AliasAttribute>()?.Name ?? NamingStrategy.ToSnakeCase(property.Name),
                    PropertyInfo = property,
                    AutoIncrement = property.GetCustomAttribute<AutoIncrementAttribute>() != null,
                    IsPrimaryKey = property.GetCustomAttribute<PrimaryKeyAttribute>() != null,
                    IsRequired = property.GetCustomAttribute<RequiredAttribute>() != null,
                    IsIndexed = property.GetCustomAttribute<IndexAttribute>() != null,
                    IsUnique = property.GetCustomAttribute<IndexAttribute>()?.Unique == true,
                    DefaultValue = property.GetCustomAttribute<DefaultAttribute>()?.DefaultValue,
                    FieldLength = property.GetCustomAttribute<StringLengthAttribute>()?.MaximumLength,
                    ReferencesType = property.GetCustomAttribute<ReferencesAttribute>()?.Type,
                });
            }

            if (model.PrimaryKey == null)
            {
                var id = model.FieldDefinitions.FirstOrDefault(f => f.Name == "Id") ?? model.FieldDefinitions.FirstOrDefault();
                if (id != null)
                {
                    id.IsPrimaryKey = true;
                }
            }

            return model;
        }
    }

    public static class NamingStrategy
    {
        /// <summary>
        /// "SpotChangeStateId" gives "spot_change_state_id", "ISO2" gives "iso2".
        /// </summary>
        public static string ToSnakeCase(string name)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                var c = name[i];
                if (char.IsUpper(c) && i > 0 && name[i - 1] != '_'
                    && (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]))))
                {
                    sb.Append('_');
                }

                sb.Append(char.ToLowerInvariant(c));
            }

            return sb.ToString();
        }

        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
