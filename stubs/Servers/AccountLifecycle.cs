// Stand-in for the account server's account lifecycle: password reset requests and sign-up (before login), new trading
// accounts, the terms (EULA) a new user has yet to accept, one-time tokens for the account's web pages and confirmation
// e-mails (after login). The e-mails the real server would send are written to the output.
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;

namespace Servers;

public sealed partial class AccountSession
{
	/// <summary>Answers the request when it is one of the account lifecycle's; false for any other.</summary>
	private bool HandleAccountLifecycle(ProtoMessage message, string id)
	{
		switch ((ProtoCHPayloadType)message.PayloadType)
		{
			case ProtoCHPayloadType.CID_RESET_CTID_PASSWORD_REQ:
				var reset = ProtoChannel.Read<ProtoCIDResetCtidPasswordReq>(message);
				var user = world.Users.FirstOrDefault(u => u.Matches(reset.Email ?? ""));
				if (user == null) Channel.Post(new ProtoErrorRes { ErrorCode = "CH_CTID_NOT_FOUND", Description = "No such account id" }, id);
				else
				{
					user.PasswordResetToken = World.NewToken();
					Console.WriteLine($"[{Channel.Name}] e-mail to {user.Email}: reset your password with token {user.PasswordResetToken}");
					Channel.Post(new ProtoCIDResetCtidPasswordRes(), id);
				}
				return true;
			case ProtoCHPayloadType.CH_CREATE_CTID_REQ:
				var create = ProtoChannel.Read<ProtoCHCreateCtidReq>(message);
				if (string.IsNullOrWhiteSpace(create.Email) || !create.Email.Contains('@') || string.IsNullOrEmpty(create.Password))
					Channel.Post(new ProtoErrorRes { ErrorCode = "CH_INVALID_REQUEST", Description = "An e-mail and a password are needed" }, id);
				else if (world.Users.Any(u => u.Matches(create.Email)))
					Channel.Post(new ProtoErrorRes { ErrorCode = "CH_EMAIL_ALREADY_REGISTERED", Description = $"{create.Email} is already registered" }, id);
				else
				{
					var created = world.AddUser(new SeedUser { Email = create.Email, Nickname = create.Email.Split('@')[0], Password = create.Password });
					created.IsEmailConfirmed = created.EulaAccepted = false;
					Console.WriteLine($"[{Channel.Name}] e-mail to {created.Email}: confirm your address");
					var token = SignIn(created);
					Channel.Post(new ProtoCHCreateCtidRes { AuthToken = token, Profile = Profile(created, token) }, id);
				}
				return true;
			case ProtoCHPayloadType.CID_CREATE_TRADER_ACCOUNT_REQ when _user != null:
				var request = ProtoChannel.Read<ProtoCIDCreateTraderAccountReq>(message);
				if (string.IsNullOrEmpty(request.Currency) || !world.Market.Assets.Any(a => a.Name == request.Currency))
				{
					Channel.Post(new ProtoErrorRes { ErrorCode = "CH_DEPOSIT_CURRENCY_INVALID", Description = $"No deposit currency {request.Currency}" }, id);
					return true;
				}
				var account = world.AddAccount(_user, request.IsLive, request.DepositAmount, Math.Max(1, request.LeverageInCents / 100), request.Currency);
				var proto = ToProto(account);
				// The account is listed (its update event) before the answer names it.
				foreach (var session in world.AccountSessionsOf(_user))
					session.Channel.Post(new ProtoCHTraderAccountUpdateEvent { Action = ProtoCHTraderAccountUpdateAction.Added, CtidTraderAccount = proto });
				Channel.Post(new ProtoCIDCreateTraderAccountRes { CtidTraderAccount = proto, AuthToken = proto.TraderToken }, id);
				return true;
			case ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_LIST_REQ when _user != null:
				var agreements = new ProtoCIDAgreementConfirmationListRes();
				if (!_user.EulaAccepted) agreements.AgreementType.Add(ProtoCIDAgreementType.CTRADER_EULA);
				Channel.Post(agreements, id);
				return true;
			case ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_REQ when _user != null:
				if (ProtoChannel.Read<ProtoCIDSetAgreementConfirmationReq>(message).AgreementType == ProtoCIDAgreementType.CTRADER_EULA) _user.EulaAccepted = true;
				Channel.Post(new ProtoCIDSetAgreementConfirmationRes(), id);
				return true;
			case ProtoCHPayloadType.CID_GET_ONETIME_AUTH_TOKEN_REQ when _user != null:
				// A token that signs the user in once on the account's web pages (profile, sessions, notifications).
				var oneTime = World.NewToken();
				_user.OneTimeTokens.Add(oneTime);
				Channel.Post(new ProtoCIDGetOneTimeAuthTokenRes { OneTimeAuthToken = oneTime }, id);
				return true;
			case ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_REQ when _user != null:
				Console.WriteLine($"[{Channel.Name}] e-mail to {_user.Email}: confirm your address");
				Channel.PostEmpty((uint)ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_RES, id);
				return true;
		}
		return false;
	}

	private static ProtoCHCtidProfile Profile(User user, string token) => new()
	{
		UserId = user.Id, Email = user.Email, Nickname = user.Nickname, AuthToken = token, IsEmailConfirmed = user.IsEmailConfirmed,
		UtcRegistrationTimestamp = user.Registered, PreferredLanguage = user.PreferredLanguage,
	};
}
