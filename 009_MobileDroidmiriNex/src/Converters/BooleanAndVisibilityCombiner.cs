/*
 * Combines two booleans into one view visibility. The view is visible only when both are true.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Combiners;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BooleanAndVisibilityCombiner : ValueCombiner<bool, bool, ViewStates>
{
    /// <summary>
    /// The constructor is private, so the only pair of states in use is the one given to the static
    /// instance.
    /// </summary>
    private readonly ViewStates _falseValue;
    private readonly ViewStates _trueValue;

    private BooleanAndVisibilityCombiner(ViewStates trueValue, ViewStates falseValue)
    {
        _trueValue = trueValue;
        _falseValue = falseValue;
    }

    /// <summary>
    /// For example, (true, true) gives Visible, and (true, false) or (false, false) gives Gone.
    /// </summary>
    protected override ViewStates Convert(bool first, bool second)
    {
        return first && second ? _trueValue : _falseValue;
    }

    public static readonly BooleanAndVisibilityCombiner TrueToVisibleFalseToGone = new BooleanAndVisibilityCombiner(ViewStates.Visible, ViewStates.Gone);
}
