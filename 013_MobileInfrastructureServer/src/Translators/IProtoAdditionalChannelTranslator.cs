/*
 * Converts a sequence of ProtoAdditionalChannel messages into a List of domain AdditionalChannel
 * values.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoAdditionalChannelTranslator
{
	List<AdditionalChannel> ToDomain(IEnumerable<ProtoAdditionalChannel> protoAdditionalChannels);
}
