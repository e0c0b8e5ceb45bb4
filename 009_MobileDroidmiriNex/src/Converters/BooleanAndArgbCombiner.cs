/*
 * Pairs a boolean and an Argb value into one tuple, so a single binding target can receive both
 * values together.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Combiners;
using Core.Tools.System;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BooleanAndArgbCombiner : ValueCombiner<bool, Argb, Tuple<bool, Argb>>
{
    private BooleanAndArgbCombiner()
    {
    }

    /// <summary>
    /// A new tuple is allocated on every change of either input.
    /// </summary>
    protected override Tuple<bool, Argb> Convert(bool booleanValue, Argb argbValue)
    {
        return new Tuple<bool, Argb>(booleanValue, argbValue);
    }

    public static readonly BooleanAndArgbCombiner Instance = new BooleanAndArgbCombiner();
}
