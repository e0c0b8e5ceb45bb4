/*
 * Immutable pair of a drawing level value and an enabled flag, which defaults to disabled.
 */
namespace Mobile.Domain.ChartObjects;

public readonly struct DefaultDrawingLevel
{
    public double Value { get; }

    public bool IsEnabled { get; }

    public DefaultDrawingLevel(double value, bool isEnabled = false)
    {
        Value = value;
        IsEnabled = isEnabled;
    }
}
