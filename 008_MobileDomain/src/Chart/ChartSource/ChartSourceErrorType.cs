/*
 * Lists the reasons loading chart data can fail, numbered 0 to 10, with Unknown as 0.
 */
namespace Mobile.Domain.Chart.ChartSource;

public enum ChartSourceErrorType
{
	Unknown = 0,

	SymbolDisabled = 1,
	SymbolNotFound = 2,
	InvalidData = 3,
	RequestFrequencyExceeded = 4,
	/// <summary>
	/// Shares value 4 with the member above, so both names compare equal.
	/// </summary>
	FrequencyLimit = RequestFrequencyExceeded,
	ChartError = 5,
	ConnectionProblem = 6,
	InternalError = 7,
	MarketClosed = 8,
	TimeOut = 9,
	UnsupportedOperation = 10,
}
