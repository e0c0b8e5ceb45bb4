/*
 * Chooses the filled yellow star or the plain star drawable depending on whether an item belongs
 * to the current watchlist.
 */
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BelongsToCurrentWatchlistToStarImageConverter : ValueConverter<bool, int>
{
    private BelongsToCurrentWatchlistToStarImageConverter()
    {
    }

    protected override int TypedConvert(bool value, object parameter)
    {
        return Convert(value);
    }

    /// <summary>
    /// This static form lets code that is not doing binding get the same drawable id. For example,
    /// true gives ic_favorite_yellow_24dp and false gives ic_favorite_24dp.
    /// </summary>
    public static int Convert(bool value)
    {
        return value ? Resource.Drawable.ic_favorite_yellow_24dp : Resource.Drawable.ic_favorite_24dp;
    }

    public static readonly BelongsToCurrentWatchlistToStarImageConverter Instance = new BelongsToCurrentWatchlistToStarImageConverter();
}
