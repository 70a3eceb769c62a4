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
/// The constraint is IReturn&lt;TResponse&gt;, so the request type names TResponse as its return type,
/// which Process returns.
/// </summary>
public interface IMessageProcessor<TRequest, TResponse> where TRequest : IReturn<TResponse>
{
    TResponse Process(IMessage<TRequest> request);
}
