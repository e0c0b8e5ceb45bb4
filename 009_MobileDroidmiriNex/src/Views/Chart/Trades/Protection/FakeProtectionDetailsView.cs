using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Protection;

/// <summary>
/// An invisible stand-in for a protection's details while its line is dragged on the chart: it
/// only holds the price the line is being dragged to, and tells when that price changes.
/// </summary>
public class FakeProtectionDetailsView : View
{
    private double _dirtyPrice;

    public FakeProtectionDetailsView(Context context, IAttributeSet attrs = null)
        : base(context, attrs)
    {
        Visibility = ViewStates.Gone;
    }

    public event Action DirtyPriceChanged;

    public double DirtyPrice
    {
        get => _dirtyPrice;
        set
        {
            if (_dirtyPrice.Equals(value))
            {
                return;
            }

            _dirtyPrice = value;
            DirtyPriceChanged?.Invoke();
        }
    }
}
