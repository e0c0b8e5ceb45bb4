/*
 * Returns the channel unchanged unless the additional channels include Shared, in which case it is
 * placed into the localized shared-channel format using the current culture.
 */
using Mobile.Domain.Deals;
using Mobile.LocalizedStrings;
using System.Globalization;
namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(IChannelFormatter))]
public class ChannelFormatter : IChannelFormatter
{
    public string Format(string channel, IEnumerable<AdditionalChannel> additionalChannels)
    {
        if (!additionalChannels.Contains(Mobile.Domain.Deals.AdditionalChannel.Shared))
        {
            return channel;
        }

        return string.Format(CultureInfo.CurrentCulture, MobileStrings.ChannelSharedFormat, channel);
    }
}
