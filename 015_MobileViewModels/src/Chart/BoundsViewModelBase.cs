/*
 * Base view model that stores chart bounds and raises a change notification only when the value
 * actually differs.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart;

public abstract class BoundsViewModelBase : ViewModel,
                                            IBoundsViewModel
{
    private Bounds _bounds;

    public Bounds Bounds
    {
        get => _bounds;
        set
        {
            // An equal value is ignored, so bindings get no redundant notifications.
            if (_bounds.Equals(value))
            {
                return;
            }

            _bounds = value;
            RaisePropertyChanged(nameof(Bounds));
        }
    }
}
