using System;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Promises.Requests;

public static class ServerRequestExtensions
{
    /// <summary>
    /// Calls onComplete once, when the request completes, then detaches it. Returns the request so
    /// more handlers can be chained.
    /// </summary>
    public static IServerRequest OnComplete(this IServerRequest serverRequest, Action<OperationResultArgs> onComplete)
    {
        void Handler(OperationResultArgs args)
        {
            serverRequest.Complete -= Handler;
            onComplete(args);
        }

        serverRequest.Complete += Handler;
        return serverRequest;
    }
}
