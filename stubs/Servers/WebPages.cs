// Stand-in for the broker's web pages that the app opens in the browser or in a web view (deposit, withdrawal, the algo
// app, invite and partner centre, plugins): plain HTML at https://PUBLIC-HOST:PLIST-PORT/web/PAGE on the proxy-list
// server (the invite app's under /app/invite/), titled after the page, showing the query parameters that the app sent.
using System.Net;

namespace Servers;

public static class WebPages
{
	/// <summary>Where the pages are, as the GUI settings and the other answers name them (set at start).</summary>
	public static string Base { get; set; } = "https://localhost/web";

	private static readonly Dictionary<string, string> _titles = new()
	{
		["deposit"] = "Deposit", ["withdrawal"] = "Withdrawal", ["demo-deposit"] = "Demo deposit", ["demo-withdrawal"] = "Demo withdrawal",
		["referral"] = "Open an account with your partner", ["algo-mobile/control-panel"] = "Algo control panel", ["algo-mobile/control-panel/search"] = "Algo search", ["plugin-calculator"] = "Position Calculator", ["plugin-notes"] = "Market Notes", ["web-plugins"] = "Plugin store",
		["invite/dashboard"] = "Invited traders", ["invite/settings"] = "Invite settings", ["invite/partners"] = "Your partner",
	};

	public static void Map(WebApplication app, IEnumerable<SeedAlgo> algos)
	{
		// An algorithm's page in the algo app: the control panel's address with algo/ID in its place.
		foreach (var algo in algos) _titles[$"algo-mobile/algo/{algo.Id}"] = algo.Title;
		app.MapGet("/web/{*page}", (string page, HttpContext context) => Page(page, context));
		// The invite app's pages, under the account server's address (the build's SSOUrl, MOBILE_SSO_URL).
		app.MapGet("/app/invite/{page}", (string page, HttpContext context) => Page("invite/" + page, context));
	}

	private static IResult Page(string page, HttpContext context) =>
		_titles.TryGetValue(page, out var title)
			? Results.Content($"<html><head><title>{title}</title></head><body><h1>{title}</h1><ul>" +
			                  string.Concat(context.Request.Query.Select(q => $"<li>{WebUtility.HtmlEncode(q.Key)}: {WebUtility.HtmlEncode(q.Value)}</li>")) +
			                  "</ul></body></html>", "text/html")
			: Results.NotFound();
}
