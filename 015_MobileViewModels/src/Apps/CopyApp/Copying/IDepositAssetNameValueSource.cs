using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

/// <summary>
/// The name of the deposit asset of an account; null while unknown.
/// </summary>
public interface IDepositAssetNameValueSource : IValueSource<string>
{
}
