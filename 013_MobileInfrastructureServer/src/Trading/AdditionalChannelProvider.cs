/*
 * Decides which extra channels a trade request carries, from the build's cross-broker type alone.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Trading;

/// <summary>
/// A cross-broker build marks its trades with the cross-broker channel; other builds send none.
/// </summary>
[Export(typeof(IAdditionalChannelProvider))]
public sealed class AdditionalChannelProvider : IAdditionalChannelProvider
{
	private readonly IBuildConfiguration _buildConfiguration;

	public AdditionalChannelProvider(IBuildConfiguration buildConfiguration)
	{
		_buildConfiguration = buildConfiguration;
	}

	public IEnumerable<ProtoAdditionalChannel> GetAdditionalChannels()
	{
		// Every cross-broker type except NotCrossBroker yields one channel named after the
		// CrossBroker member; the iterator runs anew on each enumeration, so the configuration is
		// read each time.
		if (_buildConfiguration.CrossBrokerType != Core.BrokerConfiguration.CrossBrokerType.NotCrossBroker)
		{
			yield return new ProtoAdditionalChannel { Name = nameof(AdditionalChannel.CrossBroker) };
		}
	}
}
