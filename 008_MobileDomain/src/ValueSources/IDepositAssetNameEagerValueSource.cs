namespace Mobile.Domain.ValueSources;

/// <summary>
/// The name of the selected account's deposit asset, null until it is known.
/// </summary>
public interface IDepositAssetNameEagerValueSource : IEagerValueSource<string>
{
}
