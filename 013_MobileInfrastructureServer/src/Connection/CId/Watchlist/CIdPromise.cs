/*
 * Wraps a single CId request as an executable promise that completes with a ServerResult. Both
 * variants complete at once with a CIdConnectionError when the communicator is not ready.
 * Otherwise they send the request, map the response and complete this promise with the converted
 * result. The three-type variant lets subclasses turn a successful response into a domain object.
 * The two-type variant only reports success or an error.
 */
using Core.Protobuf.CId.Messages;
using Core.Tools.Extensions;
using Mobile.Connection;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public abstract class CIdPromise<TRequestObject, TResponseObject, TDomainObject> : ExecutablePromiseBase<ServerResult<TDomainObject>>
    where TResponseObject : ICIdCloudProtoResponseObject where TDomainObject : class
{
    private readonly ICIdCommunicator _cidCommunicator;
    private readonly TRequestObject _request;

    protected CIdPromise(ICIdCommunicator cidCommunicator, TRequestObject request)
    {
        _cidCommunicator = cidCommunicator;
        _request = request;
    }

    public override IPromise<ServerResult<TDomainObject>> Begin()
    {
        // Completing at once means nothing is sent over a communicator that is not ready; the
        // caller still gets this promise, already completed.
        if (_cidCommunicator.IsNotReady())
        {
            RaiseCompleted(new ServerResult<TDomainObject>(new CIdConnectionError()));
            return this;
        }

        return _cidCommunicator.SendRequestAsPromise(_request)
            .ConvertResult(OnSuccess, OnFailure)
            .Complete(this);
    }

    protected abstract TDomainObject TranslateToDomain(TResponseObject response);

    private static ServerResult<TDomainObject> OnFailure(PromiseResultWithResponse arg)
    {
        return new ServerResult<TDomainObject>(arg.Error.NotNull());
    }

    private ServerResult<TDomainObject> OnSuccess(PromiseResultWithResponse arg)
    {
        // The cast assumes the response is a TResponseObject. A non-success status becomes an
        // Error whose message is the status name.
        var response = (TResponseObject)arg.Response.NotNull();

        if (response.Status != ProtoHubCloudOperationStatus.Success)
        {
            return new ServerResult<TDomainObject>(new Error(response.Status.ToString()));
        }

        return new ServerResult<TDomainObject>(TranslateToDomain(response));
    }
}

public class CIdPromise<TRequestObject, TResponseObject> : ExecutablePromiseBase<ServerResult> where TResponseObject : ICIdCloudProtoResponseObject
{
    private readonly ICIdCommunicator _cidCommunicator;
    private readonly TRequestObject _request;

    public CIdPromise(ICIdCommunicator cidCommunicator, TRequestObject request)
    {
        _cidCommunicator = cidCommunicator;
        _request = request;
    }

    public override IPromise<ServerResult> Begin()
    {
        if (_cidCommunicator.IsNotReady())
        {
            RaiseCompleted(new ServerResult(new CIdConnectionError()));
            return this;
        }

        // Failure results are passed through as they are rather than rebuilt from their error.
        return _cidCommunicator.SendRequestAsPromise(_request).ConvertResult(OnSuccess, arg => arg)
            .Complete(this);
    }

    private static ServerResult OnSuccess(PromiseResultWithResponse arg)
    {
        var response = (TResponseObject)arg.Response.NotNull();

        // Only a Success status maps to ServerResult.Success; any other status yields an Error
        // named after that status.
        if (response.Status == ProtoHubCloudOperationStatus.Success)
        {
            return ServerResult.Success;
        }

        return new ServerResult(new Error(response.Status.ToString()));
    }
}
