namespace Mobile.Domain.ValueSources;

/// <summary>
/// The digits of the selected account's deposit asset (2 until it is known).
/// </summary>
public interface IDepositAssetDigitsEagerValueSource : IValueSource<int>
{
}
