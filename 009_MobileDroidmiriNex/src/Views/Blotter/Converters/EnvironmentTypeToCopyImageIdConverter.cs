using Core.Binding.Converters;
using Mobile.Domain.Account;

namespace Mobile.Droid.miriNex.Views.Blotter.Converters;

/// <summary>
/// The icon of a copy-trading row: the demo icon for a demo account, the live one otherwise.
/// </summary>
public sealed class EnvironmentTypeToCopyImageIdConverter : ValueConverter<EnvironmentType, int>
{
    public static readonly EnvironmentTypeToCopyImageIdConverter Instance = new();

    private EnvironmentTypeToCopyImageIdConverter()
    {
    }

    protected override int TypedConvert(EnvironmentType value, object parameter)
        => value == EnvironmentType.Demo ? Resource.Drawable.ic_item_account_created_demo : Resource.Drawable.ic_item_account_created_real;
}
