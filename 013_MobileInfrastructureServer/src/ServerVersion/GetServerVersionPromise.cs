/*
 * Sends a version request as soon as it is constructed and completes with a GetServerVersionResult
 * holding either the server version or an error. The Multiple export kind means each resolution
 * produces a separate promise and therefore a separate request.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Core.Protobuf.Common;

namespace Mobile.Infrastructure.Server.ServerVersion;

[Export(InstanceKind.Multiple, typeof(IGetServerVersionPromise))]
public class GetServerVersionPromise : Promise<GetServerVersionResult>, IGetServerVersionPromise
{
	[Obsolete("Use async await instead")]
	public GetServerVersionPromise(IServerCommunicator serverCommunicator)
	{
		serverCommunicator.SendRequestAsPromise(CreateRequest())
			.OnSuccess(OnReceived)
			.OnFailure(OnFailed);
	}

	private ProtoVersionReq CreateRequest()
	{
		var request = new ProtoVersionReq();

		return request;
	}

	private void OnReceived(PromiseResultWithResponse obj)
	{
		// The cast throws if the success response is not a version response.
		var response = (ProtoVersionRes) obj.Response;
		
		var result = new GetServerVersionResult(response.Version);
		RaiseCompleted(result);
	}

	private void OnFailed(PromiseResultWithResponse obj)
	{
		// An error response's code and description take precedence; otherwise the error carried by
		// the result is used.
		var response = obj.Response as IErrorResponse;

		Domain.Connection.Error error;
		
		if (response is not null)
		{
			error = new Domain.Connection.Error(response.ErrorCode, response.Description);
		}
		else
		{
			error = obj.Error;
		}
		
		var result = new GetServerVersionResult(error);
		RaiseCompleted(result);
	}
}

public class GetServerVersionResult : ServerResult
{
	public GetServerVersionResult(string version)
	{
		Version = version;
	}

	public GetServerVersionResult(Domain.Connection.Error error)
		: base(error)
	{
	}

	public string Version { get; }
}
