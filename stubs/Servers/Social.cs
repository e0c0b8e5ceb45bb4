// Stand-in for the social server's part that the account connection routes: the algorithms (bots and web plugins) of
// the seed data, the access each user was granted to them (the algo access list, which turns the algo app on), the
// user's algo key, the algorithm search (by ids, or an author's algorithms for invitees) with each file's metadata,
// the user's partner (the sponsor who invited them: nickname, referral link and partner settings), and the users'
// reports of web plugins (the app's Report sheet posts them over HTTPS, Program.cs).
using System.Security.Cryptography;
using Core.Protobuf.Common;
using Core.Protobuf.Social;
using Core.Protobuf.Server.Interfaces;

namespace Servers;

/// <summary>An algorithm on the social server: a bot, or a web plugin whose page (WebPages) opens in its sheet.</summary>
public sealed class SeedAlgo
{
	public long Id { get; set; }
	public string Title { get; set; }
	public string Author { get; set; }
	public string Description { get; set; }
	/// <summary>The stand-in web page of a web plugin (null for a bot).</summary>
	public string Page { get; set; }
	public bool AvailableForInvitees { get; set; } = true;
}

public sealed class Social(World world, List<SeedAlgo> algos)
{
	private readonly Dictionary<User, string> _keys = [];

	/// <summary>The reports of web plugins, oldest first: the plugin, the user who sent it and the reason's name.</summary>
	public List<(SeedAlgo Algo, User User, string Reason)> Reports { get; } = [];

	/// <summary>Keeps a user's report of a web plugin and gives how many reports that plugin has; null for no such plugin.</summary>
	public int? Report(User user, long algoId, string reason)
	{
		if (algos.FirstOrDefault(a => a.Id == algoId && a.Page != null) is not { } algo) return null;
		Reports.Add((algo, user, reason));
		return Reports.Count(r => r.Algo == algo);
	}

	public bool Handle(AccountSession session, User user, ProtoMessage message, string id)
	{
		switch ((ProtoSocialPayloadType)message.PayloadType)
		{
			case ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_REQ:
				var access = new ProtoSLAlgoAccessListRes();
				access.Access.AddRange(user.AlgoAccess.Select(a => new ProtoSLAlgoAccess { AlgorithmId = a, AccessType = ProtoSLAlgoAccessType.INVITE }));
				session.Channel.Post(access, id);
				return true;
			case ProtoSocialPayloadType.PROTO_SL_ALGO_KEY_REQ:
				// One AES-256 key a user, made on the first request.
				if (!_keys.TryGetValue(user, out var key)) _keys[user] = key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
				session.Channel.Post(new ProtoSLAlgoKeyRes { Key = key }, id);
				return true;
			case ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_REQ:
				var search = ProtoChannel.Read<ProtoSLAlgoSearchReq>(message);
				var author = search.ShouldSerializeUserId() ? world.Users.FirstOrDefault(u => u.Id == search.UserId)?.Nickname : null;
				var found = algos.Where(a => search.AlgorithmId.Length > 0 ? search.AlgorithmId.Contains(a.Id) : a.Author == author)
					.Where(a => !search.AvailableForInvitees || a.AvailableForInvitees);
				var result = new ProtoSLAlgoSearchRes();
				result.AlgoInfo.AddRange(found.Select(ToProto));
				session.Channel.Post(result, id);
				return true;
			case ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_REQ:
				ProtoChannel.Read<ProtoSLGetMyPartnerReq>(message);
				if (user.Partner == null)
				{
					session.Channel.Post(new ProtoErrorRes { ErrorCode = "PARTNER_NOT_FOUND", Description = "The user was not invited by a partner" }, id);
					return true;
				}
				session.Channel.Post(new ProtoSLGetMyPartnerRes
				{
					Nickname = user.Partner, BrokerReferralLink = $"{WebPages.Base}/referral?partner={Uri.EscapeDataString(user.Partner)}",
					Settings = new ProtoSLPartnerSettings { ShowMyPartnerProfileSection = true },
				}, id);
				return true;
		}
		return false;
	}

	private ProtoSLAlgoInfo ToProto(SeedAlgo a) => new()
	{
		AlgoInfo = new ProtoSLUpdatableAlgoInfo
		{
			AlgorithmId = a.Id, Type = a.Page == null ? ProtoSLAlgoType.BOT : ProtoSLAlgoType.WEB_PLUGIN, LocalTitle = a.Title, ProductTitle = a.Title,
			Description = a.Description, PictureUrl = "", HashSum = Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(a.Title))),
			AvailableForInvitees = a.AvailableForInvitees,
		},
		NickName = a.Author, UserId = world.Users.FirstOrDefault(u => u.Nickname == a.Author)?.Id ?? 0,
		// A web plugin's page opens in the trade app's sheet and on the symbol overview.
		Metadata = a.Page == null ? null : $$"""
			{ "WebViewPlugin": { "Placements": [
			  { "Placement": "TRADE_TAB_BOTTOM_SHEET", "Url": "{{WebPages.Base}}/{{a.Page}}", "Size": "M" },
			  { "Placement": "SYMBOL_OVERVIEW_BOTTOM_SHEET", "Url": "{{WebPages.Base}}/{{a.Page}}", "Size": "M" } ] } }
			""",
	};
}
