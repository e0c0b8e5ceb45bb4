using Core.Binding.Converters;
using Mobile.ViewModels.CreateAccount;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A leverage as the text users know, "1:500"; empty when none is chosen.
/// </summary>
public sealed class LeverageViewModelToStringConverter : ValueConverter<LeverageViewModel, string>
{
    public static readonly LeverageViewModelToStringConverter Instance = new();

    private LeverageViewModelToStringConverter()
    {
    }

    protected override string TypedConvert(LeverageViewModel value, object parameter) => value?.ToString() ?? string.Empty;
}
