/*
 * Builds a profile page URL for a nickname, choosing the dev or the production host by whether the
 * broker settings URL contains the dev marker.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IProfileByNicknameUrlProvider))]
	public class ProfileByNicknameUrlProvider : IProfileByNicknameUrlProvider
	{
		private const string NicknameParameterKey = "u";
		private const string CidNameDev = "intclient.dev";
		private const string ProductParameterKey = "product";
		private const string ProductParameter = "mobile";

		private readonly IBuildConfiguration _buildConfiguration;

		public ProfileByNicknameUrlProvider(IBuildConfiguration buildConfiguration)
		{
			_buildConfiguration = buildConfiguration;
		}

		public string GetUrl(string nickname)
		{
			var isDevModeBuild = _buildConfiguration.BrokerSettingsUrl.Contains(CidNameDev);
			var baseUrl = isDevModeBuild ? "https://profiles-dev.example" : "https://profiles.example";
			return $"{baseUrl}/{NicknameParameterKey}/{nickname}?{ProductParameterKey}={ProductParameter}";
		}
	}
}
