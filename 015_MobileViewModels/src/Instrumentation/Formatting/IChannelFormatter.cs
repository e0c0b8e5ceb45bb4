/*
 * Formats a channel together with its additional channels into one string.
 */
using Mobile.Domain.Deals;
namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface IChannelFormatter
{
    string Format(string channel, IEnumerable<AdditionalChannel> additionalChannels);
}
