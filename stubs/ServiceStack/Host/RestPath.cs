// Stand-in for ServiceStack's route handling (ServiceStack.dll and ServiceStack.Client, not served
// by NuGet here): a [Route] path such as "/customer/{Id}", "/cdnimage/{Slug*}" or
// "/g/spot-image/{Width}x{Height}/{Reference}/{Name}" matched against a request path (host) or
// filled from a request DTO (client), and the text form of the values in paths and query strings.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ServiceStack.Text;

namespace ServiceStack.Host
{
    public class RestPath
    {
        private static readonly Regex Variable = new Regex(@"\{(\w+)(\*?)\}");
        private readonly Regex matcher;
        private readonly HashSet<string> verbs;

        public RestPath(Type requestType, string path, string verbs, int priority)
        {
            RequestType = requestType;
            Path = "/" + path.Trim('/');
            Priority = priority;
            this.verbs = string.IsNullOrWhiteSpace(verbs)
                ? null
                : new HashSet<string>(verbs.Split(',').Select(v => v.Trim().ToUpperInvariant()));

            var segments = Path.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            LiteralSegments = segments.Count(s => !s.Contains('{'));
            HasWildcard = Variable.Matches(Path).Any(m => m.Groups[2].Value == "*");
            VariableNames = Variable.Matches(Path).Select(m => m.Groups[1].Value).ToList();

            var pattern = new StringBuilder("^");
            var at = 0;
            foreach (Match m in Variable.Matches(Path))
            {
                pattern.Append(Regex.Escape(Path.Substring(at, m.Index - at)));
                pattern.Append("(?<").Append(m.Groups[1].Value).Append(m.Groups[2].Value == "*" ? ">.*)" : ">[^/]+)");
                at = m.Index + m.Length;
            }
            pattern.Append(Regex.Escape(Path.Substring(at))).Append("/?$");
            matcher = new Regex(pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        public Type RequestType { get; }

        public string Path { get; }

        public int Priority { get; }

        public int LiteralSegments { get; }

        public bool HasWildcard { get; }

        public List<string> VariableNames { get; }

        public bool AllowsVerb(string verb)
        {
            return verbs == null || verbs.Contains(verb.ToUpperInvariant());
        }

        /// <summary>
        /// The path's variables when it matches this route, else null.
        /// </summary>
        public Dictionary<string, string> Match(string pathInfo)
        {
            var m = matcher.Match("/" + pathInfo.Trim('/'));
            if (!m.Success)
            {
                return null;
            }

            return VariableNames.ToDictionary(n => n, n => Uri.UnescapeDataString(m.Groups[n].Value), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The path with each variable taken from the request's property of that name (a wildcard
        /// keeps its slashes); null when one of them is null.
        /// </summary>
        public string Fill(object request)
        {
            var path = Path;
            foreach (Match m in Variable.Matches(Path))
            {
                var value = ValueText.Get(request, m.Groups[1].Value);
                if (value == null)
                {
                    return null;
                }

                var escaped = m.Groups[2].Value == "*"
                    ? string.Join("/", value.Split('/').Select(Uri.EscapeDataString))
                    : Uri.EscapeDataString(value);
                path = path.Replace(m.Value, escaped);
            }

            return path;
        }

        /// <summary>
        /// The [Route]s of a request type: its own, else those it inherits.
        /// </summary>
        public static List<RestPath> For(Type requestType)
        {
            var routes = requestType.GetCustomAttributes<RouteAttribute>(false).ToList();
            if (routes.Count == 0)
            {
                routes = requestType.GetCustomAttributes<RouteAttribute>(true).ToList();
            }

            return routes.Select(r => new RestPath(requestType, r.Path, r.Verbs, r.Priority)).ToList();
        }
    }

    /// <summary>
    /// Values as they travel in paths, query strings and form fields.
    /// </summary>
    public static class ValueText
    {
        public static PropertyInfo Property(Type type, string name)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
        }

        public static string Get(object request, string name)
        {
            var property = Property(request.GetType(), name);
            return property == null ? null : ToText(property.GetValue(request));
        }

        /// <summary>
        /// Scalars in invariant form, dates as ISO 8601, lists of scalars joined with commas, other
        /// objects as JSON; null (and an empty list) gives null.
        /// </summary>
        public static string ToText(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return s;
                case bool b:
                    return b ? "true" : "false";
                case DateTime d:
                    return d.ToString("o", CultureInfo.InvariantCulture);
                case Enum e:
                    return e.ToString();
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                case IEnumerable items when IsScalar(ElementType(value.GetType())):
                    var texts = items.Cast<object>().Select(ToText).ToList();
                    return texts.Count == 0 ? null : string.Join(",", texts);
                case IEnumerable items when !items.Cast<object>().Any():
                    return null;
                default:
                    return JsonSerializer.SerializeToString(value, value.GetType());
            }
        }

        /// <summary>
        /// The reverse of ToText for a property of the given type.
        /// </summary>
        public static object FromText(string text, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
            {
                return text;
            }

            if (text.Length == 0 && (target.IsValueType || target != type))
            {
                return target != type ? null : Activator.CreateInstance(target);
            }

            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }

            if (target == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }

            if (target == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            if (target.IsPrimitive || target == typeof(decimal))
            {
                return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }

            var element = ElementType(target);
            if (element != null && IsScalar(element) && !text.TrimStart().StartsWith("["))
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var part in text.Split(','))
                {
                    list.Add(FromText(part, element));
                }

                if (target.IsArray)
                {
                    var array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }

                return list;
            }

            return JsonSerializer.DeserializeFromString(text, target);
        }

        private static bool IsScalar(Type type)
        {
            if (type == null)
            {
                return false;
            }

            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static Type ElementType(Type type)
        {
            if (type == typeof(string))
            {
                return null;
            }

            if (type.IsArray)
            {
                return type.GetElementType();
            }

            return type.GetInterfaces().Append(type)
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                ?.GetGenericArguments()[0];
        }
    }
}
