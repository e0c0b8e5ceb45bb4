namespace Mobile.Domain.ValueSources;

/// <summary>
/// Whether the selected account is a limited-risk account.
/// </summary>
public interface IIsLimitedRiskAccountEagerValueSource : IEagerValueSource<bool>
{
}
