// Stand-in for ServiceStack's service controller and error handling (ServiceStack.dll, not served
// by NuGet here): the route table made from the [Route]s of the request types that the registered
// services take, and the execution of one request: [Authenticate], the request's validator, the
// service method for the verb (Get/Post/Put/Delete/Patch, else Any; sync or Task), and errors as
// ServiceStack answers them (a ResponseStatus whose ErrorCode is the exception's type name).
using System.Collections.Concurrent;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using FluentValidation;
using FluentValidation.Results;
using ServiceStack.Web;

namespace ServiceStack
{
    /// <summary>
    /// An error with the HTTP status and error code to answer.
    /// </summary>
    public class HttpError : Exception
    {
        public HttpError(int statusCode, string errorCode, string message) : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }

        public int StatusCode { get; }

        public string ErrorCode { get; }

        public static HttpError NotFound(string message)
        {
            return new HttpError((int)HttpStatusCode.NotFound, "NotFound", message);
        }

        public static HttpError Unauthorized(string message)
        {
            return new HttpError((int)HttpStatusCode.Unauthorized, "Unauthorized", message);
        }
    }
}

namespace ServiceStack.Host
{
    public class ServiceController
    {
        private static readonly string[] MethodNames = { "Any", "Get", "Post", "Put", "Delete", "Patch" };
        private static readonly ConcurrentDictionary<Type, Type> Validators = new();
        private readonly List<RestPath> restPaths = new();
        private readonly Dictionary<Type, Type> serviceTypes = new();

        /// <summary>
        /// Registers the services in the order given: where two routes are equally specific, the
        /// higher Priority, then the one registered first, is taken.
        /// </summary>
        public ServiceController(params Type[] services)
        {
            foreach (var service in services)
            {
                foreach (var method in service.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    var parameters = method.GetParameters();
                    if (parameters.Length != 1 || VerbOf(method.Name) == null || serviceTypes.ContainsKey(parameters[0].ParameterType))
                    {
                        continue;
                    }

                    serviceTypes[parameters[0].ParameterType] = service;
                    restPaths.AddRange(RestPath.For(parameters[0].ParameterType));
                }
            }
        }

        /// <summary>
        /// The best route for the verb and path, with the path's variables; null when none fits.
        /// Literal segments outrank variables, a wildcard comes last.
        /// </summary>
        public RestPath FindRoute(string verb, string pathInfo, out Dictionary<string, string> variables)
        {
            variables = null;
            var ranked = restPaths
                .Select((path, order) => (path, order))
                .Where(r => r.path.AllowsVerb(verb))
                .OrderByDescending(r => r.path.LiteralSegments)
                .ThenBy(r => r.path.HasWildcard)
                .ThenByDescending(r => r.path.Priority)
                .ThenBy(r => r.order);
            foreach (var (path, _) in ranked)
            {
                variables = path.Match(pathInfo);
                if (variables != null)
                {
                    return path;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the request for request.Verb and returns the service's answer (a Task awaited).
        /// </summary>
        public async Task<object> ExecuteAsync(object requestDto, IRequest request, IResponse response)
        {
            var requestType = requestDto.GetType();
            if (!serviceTypes.TryGetValue(requestType, out var serviceType))
            {
                throw new NotImplementedException("No service takes " + requestType.Name + ".");
            }

            var method = FindMethod(serviceType, requestType, request.Verb)
                ?? throw new NotSupportedException(serviceType.Name + " does not take " + requestType.Name + " by " + request.Verb + ".");

            if ((serviceType.GetCustomAttribute<AuthenticateAttribute>() != null || method.GetCustomAttribute<AuthenticateAttribute>() != null)
                && !request.GetSession().IsAuthenticated)
            {
                throw HttpError.Unauthorized("Not Authenticated");
            }

            Validate(requestDto);

            using var service = (Service)Activator.CreateInstance(serviceType);
            service.Request = request;
            service.Response = response;
            HostContext.Container.AutoWire(service);

            var result = method.Invoke(service, BindingFlags.DoNotWrapExceptions, null, new[] { requestDto }, null);
            if (result is Task task)
            {
                await task.ConfigureAwait(false);
                var resultProperty = task.GetType().GetProperty("Result");
                result = task.GetType().IsGenericType && resultProperty.PropertyType.Name != "VoidTaskResult"
                    ? resultProperty.GetValue(task)
                    : null;
            }

            return result;
        }

        private static string VerbOf(string methodName)
        {
            var name = methodName.EndsWith("Async") ? methodName.Substring(0, methodName.Length - 5) : methodName;
            return MethodNames.Contains(name) ? name : null;
        }

        private static MethodInfo FindMethod(Type serviceType, Type requestType, string verb)
        {
            var methods = serviceType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == requestType)
                .ToList();
            return methods.FirstOrDefault(m => string.Equals(VerbOf(m.Name), verb, StringComparison.OrdinalIgnoreCase))
                ?? methods.FirstOrDefault(m => VerbOf(m.Name) == "Any");
        }

        /// <summary>
        /// Runs the request type's validator (an AbstractValidator of it in the request's
        /// assembly), its constructor's arguments taken from the container.
        /// </summary>
        private static void Validate(object requestDto)
        {
            var requestType = requestDto.GetType();
            var validatorType = Validators.GetOrAdd(requestType, type => type.Assembly.GetTypes()
                .FirstOrDefault(t => !t.IsAbstract && typeof(IValidator<>).MakeGenericType(type).IsAssignableFrom(t)));
            if (validatorType == null)
            {
                return;
            }

            var constructor = validatorType.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => HostContext.Container.TryResolve(p.ParameterType)).ToArray();
            var validator = (IValidator)constructor.Invoke(arguments);
            var context = (IValidationContext)Activator.CreateInstance(typeof(ValidationContext<>).MakeGenericType(requestType), requestDto);
            var result = validator.Validate(context);
            if (!result.IsValid)
            {
                throw new ValidationException(result.Errors);
            }
        }

        /// <summary>
        /// The HTTP status ServiceStack answers an exception with.
        /// </summary>
        public static int ToStatusCode(Exception ex)
        {
            return ex switch
            {
                HttpError httpError => httpError.StatusCode,
                WebServiceException webServiceException => webServiceException.StatusCode,
                ValidationException or ArgumentException => 400,
                AuthenticationException => 401,
                UnauthorizedAccessException => 403,
                KeyNotFoundException => 404,
                NotImplementedException or NotSupportedException => 405,
                _ => 500,
            };
        }

        /// <summary>
        /// The ResponseStatus of an error answer: ErrorCode is the exception's type name (the
        /// first failure's code for a validation error, the sender's for a forwarded error).
        /// </summary>
        public static ResponseStatus ToResponseStatus(Exception ex)
        {
            switch (ex)
            {
                case HttpError httpError:
                    return new ResponseStatus(httpError.ErrorCode, httpError.Message);
                case WebServiceException webServiceException:
                    return webServiceException.ResponseStatus ?? new ResponseStatus(webServiceException.ErrorCode, webServiceException.Message);
                case ValidationException validation:
                    var first = validation.Errors.First();
                    return new ResponseStatus(first.ErrorCode, first.ErrorMessage)
                    {
                        Errors = validation.Errors.Select(ToResponseError).ToList(),
                    };
                default:
                    return new ResponseStatus(ex.GetType().Name, ex.Message);
            }
        }

        private static ResponseError ToResponseError(ValidationFailure failure)
        {
            return new ResponseError { ErrorCode = failure.ErrorCode, FieldName = failure.PropertyName, Message = failure.ErrorMessage };
        }
    }
}
