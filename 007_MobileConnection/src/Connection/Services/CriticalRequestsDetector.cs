/*
 * Marks a request as critical only when it is a trader account list request or an auth token
 * request; any other object, including null, is not critical.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Common;

namespace Mobile.Connection.Connection.Services;

[Export(typeof(ICriticalRequestsDetector))]
public class CriticalRequestsDetector : ICriticalRequestsDetector
{
    public bool IsCriticalRequest(object request)
    {
        return request
            is ProtoCHCtidTraderAccountListReq
            or ProtoGetAuthTokenReq;
    }
}
