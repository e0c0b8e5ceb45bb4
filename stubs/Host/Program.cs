// Stands in for Android itself at the app's start (stubs/Android/README.md, "What the host does"): prepares the main
// looper, loads the app's res/ folder, makes the Application class (DroidApplication) and calls OnCreate, makes
// MainActivity and runs PerformCreate/PerformStart/PerformResume, then runs the main looper. Whenever the activity's view
// tree changes it prints it (view class, id name, visible text, whether disabled).
// With --login EMAIL PASSWORD it also plays the user: once the sign-in screen shows, it types into its two text fields
// and clicks its log-in button, through the views; while the sign-in screen stays (the app could not reach the account
// server yet), it clicks again every 15 seconds, up to three times, as a user would.
// With --until ID it stops (exit code 0) once a view with that id name shows; --exit-after SECONDS stops it
// after that time (exit code 1 when --until was given).
// --trust CERT.pem adds a certificate (the server stand-ins' own) to the user's trusted roots, as a user of the device
// would install one.
// Usage: dotnet run --project stubs/Host -- [--trust CERT.pem] [--login EMAIL PASSWORD] [--until ID] [--exit-after SECONDS]
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex;
using Mobile.Droid.miriNex.Views.Main;

string login = null, password = null, until = null;
var exitAfter = TimeSpan.Zero;
for (var i = 0; i < args.Length; i++)
{
	switch (args[i])
	{
		case "--login" when i + 2 < args.Length:
			login = args[++i];
			password = args[++i];
			break;
		case "--trust" when i + 1 < args.Length:
			using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
			{
				store.Open(OpenFlags.ReadWrite);
				store.Add(X509CertificateLoader.LoadCertificateFromFile(args[++i]));
			}

			break;
		case "--until" when i + 1 < args.Length:
			until = args[++i];
			break;
		case "--exit-after" when i + 1 < args.Length:
			exitAfter = TimeSpan.FromSeconds(double.Parse(args[++i]));
			break;
		default:
			Console.Error.WriteLine("Usage: Host [--trust CERT.pem] [--login EMAIL PASSWORD] [--until ID] [--exit-after SECONDS]");
			return 2;
	}
}

Looper.PrepareMainLooper();
SynchronizationContext.SetSynchronizationContext(Application.SynchronizationContext);
ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));

new DroidApplication().OnCreate();
var activity = new MainActivity();
try
{
	activity.PerformCreate(null);
	activity.PerformStart();
	activity.PerformResume();
}
catch (Exception exception)
{
	Console.Error.WriteLine(exception);
	return 1;
}

var handler = new Handler(Looper.MainLooper);
string shown = null;
var clicks = 0;
var lastClick = DateTime.MinValue;
var exitCode = 0;
void Watch()
{
	var tree = ViewTree.Describe(activity.Window.DecorView);
	if (tree != shown)
	{
		shown = tree;
		Console.WriteLine($"--- {DateTime.Now:HH:mm:ss} screen:{System.Environment.NewLine}{tree}");
	}

	if (until != null && ViewTree.Find(activity.Window.DecorView, until) != null)
	{
		Looper.MainLooper.Quit();
		return;
	}

	if (login != null && clicks < 3 && DateTime.UtcNow - lastClick > TimeSpan.FromSeconds(15)
		&& ViewTree.Find(activity.Window.DecorView, "LoginButton") is Button { IsShown: true, Enabled: true } loginButton)
	{
		if (clicks++ == 0)
		{
			((TextInputLayout)ViewTree.Find(activity.Window.DecorView, "EmailOrMiriNexIdTextInputLayout")).EditText.Text = login;
			((TextInputLayout)ViewTree.Find(activity.Window.DecorView, "PasswordTextInputLayout")).EditText.Text = password;
			Console.WriteLine($"--- typed {login} and the password");
		}

		Console.WriteLine("--- clicking #LoginButton");
		lastClick = DateTime.UtcNow;
		loginButton.PerformClick();
	}

	handler.PostDelayed(Watch, 500);
}

handler.Post(Watch);
if (exitAfter > TimeSpan.Zero)
{
	handler.PostDelayed(() =>
	{
		exitCode = until == null ? 0 : 1;
		Looper.MainLooper.Quit();
	}, (long)exitAfter.TotalMilliseconds);
}

Looper.Loop();
return exitCode;

/// <summary>Reads a view tree as text: one line a shown view, indented by depth.</summary>
internal static class ViewTree
{
	public static string Describe(View root)
	{
		var text = new StringBuilder();
		Append(root, 0, text);
		return text.ToString();
	}

	public static View Find(View root, string idName)
	{
		if (root.Visibility == ViewStates.Visible && IdName(root) == idName)
		{
			return root;
		}

		if (root is ViewGroup group && root.Visibility == ViewStates.Visible)
		{
			for (var i = 0; i < group.ChildCount; i++)
			{
				if (Find(group.GetChildAt(i), idName) is { } found)
				{
					return found;
				}
			}
		}

		return null;
	}

	private static void Append(View view, int depth, StringBuilder text)
	{
		if (view == null || view.Visibility != ViewStates.Visible)
		{
			return;
		}

		text.Append(' ', depth * 2).Append(view.GetType().Name);
		if (IdName(view) is { } id)
		{
			text.Append(" #").Append(id);
		}

		var shownText = view switch
		{
			TextInputLayout { Error: { Length: > 0 } error } layout => $"{layout.Hint}\" error: \"{error}",
			TextInputLayout layout => layout.Hint,
			EditText edit when edit.Parent is View { } field && IdName(field)?.Contains("Password") == true => new string('*', edit.Text.Length),
			TextView textView => textView.Text,
			_ => null
		};
		if (!string.IsNullOrEmpty(shownText))
		{
			text.Append(" \"").Append(shownText.Replace("\n", " ")).Append('"');
		}

		if (!view.Enabled)
		{
			text.Append(" (disabled)");
		}

		text.AppendLine();
		if (view is ViewGroup group)
		{
			for (var i = 0; i < group.ChildCount; i++)
			{
				Append(group.GetChildAt(i), depth + 1, text);
			}
		}
	}

	private static string IdName(View view) =>
		view.Id != View.NoId && ResourceTable.TryGetName(view.Id, out _, out var name) ? name : null;
}
