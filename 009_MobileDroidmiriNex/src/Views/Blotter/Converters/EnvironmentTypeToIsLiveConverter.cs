/*
 * Turns an environment type into a bool for bindings: true for every value except Demo.
 */
using Core.Binding.Converters;
using Mobile.Domain.Account;

namespace Mobile.Droid.miriNex.Views.Blotter.Converters;

/// <summary>
/// Every environment but Demo counts as live.
/// </summary>
public sealed class EnvironmentTypeToIsLiveConverter : ValueConverter<EnvironmentType, bool>
{
    /// <summary>
    /// Only one shared instance exists, because the constructor is private.
    /// </summary>
    public static readonly EnvironmentTypeToIsLiveConverter Instance = new();

    private EnvironmentTypeToIsLiveConverter()
    {
    }

    protected override bool TypedConvert(EnvironmentType value, object parameter) => value != EnvironmentType.Demo;
}
