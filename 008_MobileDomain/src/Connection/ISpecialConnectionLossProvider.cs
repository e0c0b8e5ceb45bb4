/*
 * Holds a bool Value and raises ValueChanged.
 */
namespace Mobile.Domain.Connection
{
	public interface ISpecialConnectionLossProvider
	{
		bool Value { get; }
		event Action ValueChanged;
	}
}
