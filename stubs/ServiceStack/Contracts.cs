// Stand-in for the contract types of ServiceStack.Interfaces (not served by NuGet here):
// only the members that the project's code uses.
using System.Runtime.Serialization;

namespace ServiceStack
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path) : this(path, null) { }

        public RouteAttribute(string path, string verbs)
        {
            Path = path;
            Verbs = verbs;
        }

        public string Path { get; set; }
        public string Verbs { get; set; }
        public string Summary { get; set; }
        public int Priority { get; set; }
    }

    public interface IReturn { }

    public interface IReturn<T> : IReturn { }

    public interface IReturnVoid : IReturn { }

    public interface IHasResponseStatus
    {
        ResponseStatus ResponseStatus { get; set; }
    }

    [DataContract]
    public class ResponseError
    {
        [DataMember(Order = 1)] public string ErrorCode { get; set; }
        [DataMember(Order = 2)] public string FieldName { get; set; }
        [DataMember(Order = 3)] public string Message { get; set; }
    }

    /// <summary>
    /// ServiceStack's ResponseStatus also has StackTrace at order 3 and Meta; this stub carries
    /// neither.
    /// </summary>
    [DataContract]
    public class ResponseStatus
    {
        public ResponseStatus() { }

        public ResponseStatus(string errorCode, string message)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        [DataMember(Order = 1)] public string ErrorCode { get; set; }
        [DataMember(Order = 2)] public string Message { get; set; }
        [DataMember(Order = 4)] public List<ResponseError> Errors { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
    public class ApiMemberAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        public bool IsRequired { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
    public class ApiAllowableValuesAttribute : Attribute
    {
        public ApiAllowableValuesAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The allowed values are the names of the enum's members.
        /// </summary>
        public ApiAllowableValuesAttribute(string name, Type enumType) : this(name)
        {
            Values = Enum.GetNames(enumType);
        }

        public string Name { get; set; }
        public string[] Values { get; set; }
    }

    /// <summary>
    /// This stub holds only the status; ServiceStack's AuthenticateResponse also returns the user
    /// and session ids, user name and tokens.
    /// </summary>
    [DataContract]
    public class AuthenticateResponse : IHasResponseStatus
    {
        [DataMember(Order = 11)] public ResponseStatus ResponseStatus { get; set; }
    }
}

namespace ServiceStack.Model
{
    public interface IHasId<T>
    {
        T Id { get; }
    }
}
