using Android.Content;
using Mobile.Droid.miriNex.Services;

namespace Mobile.Droid.Tests;

/// <summary>
/// A tapped push opens the app with its data as the intent's extras: the launch link is the push's deep link, a chat
/// message's is in its deep link info, and a push without one starts the app plainly.
/// </summary>
public class PushTapLinkTests
{
	[Theory]
	[InlineData("NOTIFICATION_CHAT_MESSAGE", "deep_link_info", "https://web.broker.example/chat")]
	[InlineData("NOTIFICATION_CUSTOM_BROKER_PUSH", "deeplink", "https://web.broker.example/positions")]
	[InlineData("NOTIFICATION_CUSTOM_BROKER_PUSH", "deep_link_info", "")]
	public void The_push_data_of_a_tap_give_the_launch_link(string eventType, string key, string expected)
	{
		var intent = new Intent();
		intent.PutExtra("event_type", eventType);
		intent.PutExtra(key, "https://web.broker.example/" + (key == "deeplink" ? "positions" : "chat"));

		Assert.Equal(expected, HandleIntentService.HandleIntent(intent).LaunchUri);
	}
}
