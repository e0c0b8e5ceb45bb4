/*
 * Supplies a channel name as a string through GetChannel.
 */
namespace Mobile.Domain.Application.Configuration
{
  public interface IChannelProvider
  {
    string GetChannel();
  }
}
