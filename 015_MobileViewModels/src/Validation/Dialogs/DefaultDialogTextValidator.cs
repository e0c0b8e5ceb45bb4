/*
 * Dialog text check in which a null result means the text is accepted. Otherwise it returns the
 * localized message that the value cannot be empty.
 */
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation.Dialogs
{
    public class DefaultDialogTextValidator : IDialogTextValidator
    {
        public string GetErrorMessage(string value)
        {
            if (value.HasChars())
            {
                return null;
            }

            return MobileStrings.ValueCannotBeNullOrEmpty;
        }
    }
}
