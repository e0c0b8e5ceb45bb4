using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Assets.DepositAsset
{
	/// <summary>
	/// True while the margin level of the account is below 100%, and for a minute after it recovers.
	/// </summary>
	public interface IAccountMarginLevelIsLowValueSource : IValueSourcePerDependency<bool>
	{
	}
}
