using Core.Binding.Converters;

namespace Mobile.ViewModels.Trades;

/// <summary>
/// The opacity of an expand arrow: full while its row is expanded, dimmed while collapsed.
/// </summary>
public sealed class IsExpandedToOpacityConverter : ValueConverter<bool, float>
{
    private const float CollapsedOpacity = 0.6f;

    public static readonly IsExpandedToOpacityConverter Instance = new();

    private IsExpandedToOpacityConverter()
    {
    }

    protected override float TypedConvert(bool value, object parameter) => value ? 1f : CollapsedOpacity;
}
