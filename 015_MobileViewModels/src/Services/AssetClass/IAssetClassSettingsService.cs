/*
 * Returns the settings for an asset class, with a separate accessor for the writable settings.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Services.AssetClass
{
	public interface IAssetClassSettingsService
	{
		IAssetClassSettings GetSettings(IAssetClass assetClass);

		IAssetClassSettings GetWritableSettings(IAssetClass assetClass);
	}
}
