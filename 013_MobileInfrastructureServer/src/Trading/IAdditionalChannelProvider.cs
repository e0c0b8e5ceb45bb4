/*
 * Supplies a sequence of proto additional channel messages.
 */
using Core.Protobuf.Server.Common;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Trading;

public interface IAdditionalChannelProvider
{
	IEnumerable<ProtoAdditionalChannel> GetAdditionalChannels();
}
