using ServiceStack;
using ServiceStack.Messaging;
using System.Collections.Concurrent;
using System.Security.Principal;

namespace Obdalor.Common.Interfaces;


/// <summary>
/// Handles queued requests that return nothing.
/// </summary>
public interface IMessageProcessor<TRequest> where TRequest : IReturnVoid
{
    void Process(IMessage<TRequest> request);
}

/// <summary>
/// The constraint is IReturn&lt;TRequest&gt;, so the request type names itself as its return type,
/// while Process returns TResponse.
/// </summary>
public interface IMessageProcessor<TRequest, TResponse> where TRequest : IReturn<TRequest>
{
    TResponse Process(IMessage<TRequest> request);
}
