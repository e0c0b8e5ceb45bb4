// Stand-in for what Microsoft.Maui.Essentials' Android build does for Browser, Share, Clipboard and DeviceInfo (its
// portable build, which this build uses, throws for them): a page opens as a view intent, a text is shared as a send intent
// through the chooser, each started from the activity that Platform.Init gave; a text is the plain-text clip of Android's
// clipboard; the device is described from Android's Build values. Platform.Init makes them the defaults.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;

namespace Microsoft.Maui.ApplicationModel
{
	internal static class AndroidEssentials
	{
		public static void Install(Activity activity)
		{
			SetDefault(typeof(Browser), new AndroidBrowser(activity));
			SetDefault(typeof(Share), new AndroidShare(activity));
			SetDefault(typeof(Clipboard), new AndroidClipboard(activity));
			SetDefault(typeof(DeviceInfo), new AndroidDeviceInfo(activity), "SetCurrent");
		}

		// The package keeps its defaults settable only from inside (SetDefault, SetCurrent), as its platform builds set them.
		private static void SetDefault(Type facade, object implementation, string setter = "SetDefault") =>
			facade.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [implementation]);
	}

	internal sealed class AndroidDeviceInfo(Activity activity) : IDeviceInfo
	{
		public string Model => Android.OS.Build.Model;
		public string Manufacturer => Android.OS.Build.Manufacturer;
		public string Name => Android.OS.Build.Model;
		public string VersionString => Android.OS.Build.VERSION.Release;
		public Version Version => Version.TryParse(VersionString.Contains('.') ? VersionString : VersionString + ".0", out var version) ? version : new Version();
		public DevicePlatform Platform => DevicePlatform.Android;
		// As the Android build tells a tablet: the smallest screen width of 600 dp or more.
		public DeviceIdiom Idiom => activity.Resources.Configuration.SmallestScreenWidthDp >= 600 ? DeviceIdiom.Tablet : DeviceIdiom.Phone;
		public DeviceType DeviceType => DeviceType.Physical;
	}

	internal sealed class AndroidBrowser(Activity activity) : IBrowser
	{
		public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
		{
			activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.AbsoluteUri)).AddFlags(ActivityFlags.NewTask));
			return Task.FromResult(true);
		}
	}

	internal sealed class AndroidClipboard(Activity activity) : IClipboard
	{
		private ClipboardManager Manager => (ClipboardManager)activity.GetSystemService(Context.ClipboardService);

		public bool HasText => Manager.PrimaryClip is { ItemCount: > 0 } clip && !string.IsNullOrEmpty(clip.GetItemText(0));

		public event EventHandler<EventArgs> ClipboardContentChanged;

		public Task SetTextAsync(string text)
		{
			Manager.PrimaryClip = ClipData.NewPlainText("Text", text ?? string.Empty);
			ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
			return Task.CompletedTask;
		}

		public Task<string> GetTextAsync() => Task.FromResult(HasText ? Manager.PrimaryClip.GetItemText(0) : null);
	}

	internal sealed class AndroidShare(Activity activity) : IShare
	{
		public Task RequestAsync(ShareTextRequest request)
		{
			var send = new Intent(Intent.ActionSend).SetType("text/plain");
			send.PutExtra(Intent.ExtraText, string.Join(Environment.NewLine, new[] { request.Text, request.Uri }.Where(t => !string.IsNullOrEmpty(t))));
			if (!string.IsNullOrEmpty(request.Subject)) send.PutExtra(Intent.ExtraSubject, request.Subject);
			activity.StartActivity(Intent.CreateChooser(send, request.Title));
			return Task.CompletedTask;
		}

		public Task RequestAsync(ShareFileRequest request) => RequestAsync(new ShareMultipleFilesRequest(request.Title, [request.File]));

		public Task RequestAsync(ShareMultipleFilesRequest request)
		{
			var send = new Intent(Intent.ActionSendMultiple).SetType("*/*");
			send.PutExtra(Intent.ExtraText, string.Join(Environment.NewLine, request.Files.Select(f => f.FullPath)));
			activity.StartActivity(Intent.CreateChooser(send, request.Title));
			return Task.CompletedTask;
		}
	}
}
