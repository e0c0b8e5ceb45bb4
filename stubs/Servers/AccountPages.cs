// Stand-in for the account server's web pages that the app opens in its in-app browser from the profile screen
// (the build's SSOUrl, MOBILE_SSO_URL here): profile, credentials, sessions and notifications of the user whose
// one-time token the link carries (each token opens one page); plain HTML titled after the page.
using System.Net;

namespace Servers;

public static class AccountPages
{
	public static void Map(WebApplication app, World world)
	{
		app.MapGet("/app/profile/settings", (HttpContext c) => Page(world, c, "Profile", user =>
			[$"E-mail: {user.Email}", $"Nickname: {user.Nickname}", $"Language: {user.PreferredLanguage ?? "-"}",
			 $"Registered: {DateTimeOffset.FromUnixTimeMilliseconds(user.Registered):yyyy-MM-dd}"]));
		app.MapGet("/my/settings/credentials", (HttpContext c) => Page(world, c, "Credentials", user =>
			[$"E-mail: {user.Email}", $"Password: {new string('*', user.Password.Length)}"]));
		app.MapGet("/my/settings/sessions", (HttpContext c) => Page(world, c, "Active sessions", user =>
			world.AccountSessionsOf(user).Select(s => $"Session {s.Channel.Name}")));
		app.MapGet("/my/settings/notifications", (HttpContext c) => Page(world, c, "Notifications", user =>
			user.Notifications.Select(n => $"Account {n.CtidTraderAccountId}, alert {n.Id}: e-mail {(n.SendEmail ? "on" : "off")}, push {(n.SendPush ? "on" : "off")}")));
	}

	private static IResult Page(World world, HttpContext context, string title, Func<User, IEnumerable<string>> lines)
	{
		var token = context.Request.Query["oneTimeAuthToken"].ToString();
		User user;
		lock (world.Gate)
		{
			user = world.Users.FirstOrDefault(u => u.OneTimeTokens.Remove(token));
		}

		if (user == null)
		{
			return Results.Content("<html><head><title>Link expired</title></head><body><h1>Link expired</h1></body></html>", "text/html", null, 403);
		}

		Console.WriteLine($"[web] {title} page for {user.Email}");
		return Results.Content($"<html><head><title>{title}</title></head><body><h1>{title}</h1><ul>" +
		                       string.Concat(lines(user).Select(l => $"<li>{WebUtility.HtmlEncode(l)}</li>")) + "</ul></body></html>", "text/html");
	}
}
