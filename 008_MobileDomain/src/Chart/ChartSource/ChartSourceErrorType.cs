namespace Mobile.Domain.Chart.ChartSource;

/// <summary>
/// Values are explicit, so a new member needs a fresh number; Unknown is 0, the default.
/// </summary>
public enum ChartSourceErrorType
{
	Unknown = 0,

	SymbolDisabled = 1,
	SymbolNotFound = 2,
	InvalidData = 3,
	RequestFrequencyExceeded = 4,
}
