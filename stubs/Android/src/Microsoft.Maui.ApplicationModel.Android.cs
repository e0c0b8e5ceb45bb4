// Stand-in for what Microsoft.Maui.Essentials' Android build does for Browser and Share (its portable build, which this
// build uses, throws for them): a page opens as a view intent, a text is shared as a send intent through the chooser,
// each started from the activity that Platform.Init gave. Platform.Init makes them the defaults.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Microsoft.Maui.ApplicationModel
{
	internal static class AndroidEssentials
	{
		public static void Install(Activity activity)
		{
			SetDefault(typeof(Browser), new AndroidBrowser(activity));
			SetDefault(typeof(Share), new AndroidShare(activity));
		}

		// The package keeps its defaults settable only from inside (SetDefault), as its platform builds set them.
		private static void SetDefault(Type facade, object implementation) =>
			facade.GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [implementation]);
	}

	internal sealed class AndroidBrowser(Activity activity) : IBrowser
	{
		public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
		{
			activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.AbsoluteUri)).AddFlags(ActivityFlags.NewTask));
			return Task.FromResult(true);
		}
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
