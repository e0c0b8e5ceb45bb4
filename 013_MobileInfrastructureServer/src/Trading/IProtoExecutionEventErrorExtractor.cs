/*
 * Extracts an error string from a proto execution event.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Trading;

public interface IProtoExecutionEventErrorExtractor
{
	string Extract(ProtoExecutionEvent executionEvent);
}
