/*
 * An Android input filter that rebuilds the text an edit would produce and lets NumericValidator,
 * configured with this object's MaxDigitsAfterDot, accept or reject it.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using Core.Tools.Extensions;
using Java.Lang;
using Mobile.ViewModels.Controls.Input;

namespace Mobile.Droid.miriNex.Views.Controls;

public class DecimalInputFilter : Object, IInputFilter, INumericValidatorParametersProvider
{
    /// <summary>
    /// Never assigned, so it stays null, which InputFilter treats as keeping the proposed change
    /// unchanged.
    /// </summary>
    private readonly ICharSequence _acceptEditValue;
    private readonly ICharSequence _declineEditValue = new String(string.Empty);
    private readonly NumericValidator _numericValidator;

    public DecimalInputFilter(int maxDigitsAfterDot = 2)
    {
        MaxDigitsAfterDot = maxDigitsAfterDot;
        _numericValidator = new NumericValidator(this);
    }

    public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dStart, int dEnd)
    {
        // An empty source range means characters are only being removed, so it is accepted without
        // validation.
        if (IsDeletion(start, end))
        {
            return _acceptEditValue;
        }

        var sourceChars = ((IEnumerable<char>)source).Skip(start).Take(end - start);
        var destChars = ((IEnumerable<char>)dest).Take(dStart);
        var destEndChars = ((IEnumerable<char>)dest).Skip(dEnd).Take(dest.Length() - dEnd);

        // Example: dest "12.3" with dStart = dEnd = 4 and source "4" from 0 to 1 gives "12.34",
        // which is then validated.
        var changedText = destChars.Concat(sourceChars).Concat(destEndChars).JoinToString(string.Empty);

        if (!_numericValidator.Validate(changedText))
        {
            // A rejected edit is replaced by this value instead of the source text.
            return _declineEditValue;
        }

        return _acceptEditValue;
    }

    /// <summary>
    /// Read by NumericValidator through INumericValidatorParametersProvider, so changing it affects
    /// later edits.
    /// </summary>
    public int MaxDigitsAfterDot { get; set; }

    private static bool IsDeletion(int start, int end) => start == end;
}
