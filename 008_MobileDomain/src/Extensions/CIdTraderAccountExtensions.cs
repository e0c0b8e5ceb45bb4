/*
 * Helpers for CId trader accounts: display text built from account type and login, matching
 * against followers or other accounts, and reading the environment from the IsLive flag.
 */
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Extensions
{
	public static class CIdTraderAccountExtensions
	{
		/// <summary>
		/// Returns an empty string for a null account; otherwise, for example, "&lt;localized
		/// type&gt; - 12345".
		/// </summary>
		public static string GetEnvironmentAndLoginFormatted(this ICIdTraderAccount cIdTraderAccount)
		{
			if (cIdTraderAccount == null)
			{
				return string.Empty;
			}

			var cAccountAccountType = cIdTraderAccount.ToLocalizedType();
			return $"{cAccountAccountType} - {cIdTraderAccount.TraderLogin}";
		}

		/// <summary>
		/// The free lifetime check wins over IsLive, so a free live account shows the free label; a
		/// null account is not handled here.
		/// </summary>
		public static string ToLocalizedType(this ICIdTraderAccount cIdTraderAccount)
		{
			if (cIdTraderAccount.AccountLifetimeType.IsFree())
			{
				return MobileStrings.AccountTypeFree;
			}

			return cIdTraderAccount.IsLive
				? MobileStrings.Live
				: MobileStrings.Demo;
		}

		/// <summary>
		/// Matches on login, plant and environment together; logins alone can repeat across plants
		/// or environments.
		/// </summary>
		public static bool IsTraderAccountFor(this ICIdTraderAccount account, IFollower follower) =>
			account.TraderLogin == follower.TraderLogin
			&& account.PlantId == follower.PlantId
			&& account.Environment == follower.Environment;

		/// <summary>
		/// Uses the same three-key identity as IsTraderAccountFor and ignores every other property.
		/// </summary>
		public static bool IsSameAccount(this ICIdTraderAccount account1, ICIdTraderAccount account2) =>
			account1.TraderLogin == account2.TraderLogin
			&& account1.PlantId == account2.PlantId
			&& account1.Environment == account2.Environment;

		/// <summary>
		/// Depends only on IsLive, so a free account is reported as Live or Demo, unlike
		/// ToLocalizedType.
		/// </summary>
		public static EnvironmentType GetEnvironmentType(this ICIdTraderAccount account) =>
			account.IsLive
				? EnvironmentType.Live
				: EnvironmentType.Demo;

		/// <summary>
		/// Uses the non-localized environment name, which suits logs; null gives an empty string.
		/// </summary>
		public static string GetAccountText(this ICIdTraderAccount account) =>
			account != null
				? $"{account.GetEnvironmentType().ToNonLocalizedString()} {account.TraderLogin}"
				: string.Empty;

		/// <summary>
		/// A null account yields the caller's default, which is Demo unless given.
		/// </summary>
		public static EnvironmentType GetEnvironmentTypeOrDefault(this ICIdTraderAccount account, EnvironmentType @default = EnvironmentType.Demo)
		{
			if (account == null)
			{
				return @default;
			}

			return account.IsLive
				? EnvironmentType.Live
				: EnvironmentType.Demo;
		}
	}
}
