using System.Globalization;

namespace Mobile.ViewModels.Controls.Input;

/// <summary>
/// Checks text typed into a numeric field: an optional leading minus, digits, and at most one
/// decimal separator ('.', or the current culture's) followed by at most MaxDigitsAfterDot digits.
/// Empty text and partial input such as "-" or "1." are accepted so the user can keep typing.
/// </summary>
public class NumericValidator
{
    private readonly INumericValidatorParametersProvider _parametersProvider;

    public NumericValidator(INumericValidatorParametersProvider parametersProvider)
    {
        _parametersProvider = parametersProvider;
    }

    public bool Validate(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return true;
        }

        var cultureSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        var maxDigitsAfterDot = _parametersProvider.MaxDigitsAfterDot;

        var separatorSeen = false;
        var digitsAfterSeparator = 0;

        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];

            if (c == '-' && i == 0)
            {
                continue;
            }

            if (char.IsDigit(c))
            {
                if (separatorSeen && ++digitsAfterSeparator > maxDigitsAfterDot)
                {
                    return false;
                }

                continue;
            }

            if (c == '.' || cultureSeparator.Length == 1 && c == cultureSeparator[0])
            {
                if (separatorSeen || maxDigitsAfterDot <= 0)
                {
                    return false;
                }

                separatorSeen = true;
                continue;
            }

            return false;
        }

        return true;
    }
}
