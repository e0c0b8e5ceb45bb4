/*
 * Adjusts the EditText inside a Material TextInputLayout. One method forces left-to-right text for
 * input types that hold digits, phone numbers, capitalized words or no type. The other sets
 * horizontal gravity while keeping the text vertically centered.
 */
using Android.Text;
using Android.Views;
using Google.Android.Material.TextField;
using System;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class TextInputLayoutExtensions
    {
        public static void InitTextDirection(this TextInputLayout textInputLayout)
        {
            var inputType = textInputLayout.EditText.InputType;

            // HasFlag tests bits, so ClassPhone (3) also passes the ClassNumber (2) test, and a
            // text field with any capitalization flag goes left-to-right.
            var shouldSetDirectionToLeftToRight = inputType.HasFlag(InputTypes.ClassNumber)
                || inputType.HasFlag(InputTypes.ClassPhone)
                || inputType.HasFlag(InputTypes.TextFlagCapWords)
                || inputType.HasFlag(InputTypes.TextFlagCapCharacters)
                || inputType == InputTypes.Null;

            // Other input types keep whatever direction the EditText already has.
            if (!shouldSetDirectionToLeftToRight)
            {
                return;
            }

            textInputLayout.EditText.TextDirection = TextDirection.Ltr;
        }

        public static void SetTextInputHorizontalGravity(this TextInputLayout textInputEditText, GravityFlags value)
        {
            switch (value)
            {
                case GravityFlags.Start:
                case GravityFlags.End:
                case GravityFlags.Right:
                case GravityFlags.Left:
                case GravityFlags.CenterHorizontal:
                    // Gravity is replaced, not merged, so any vertical setting other than center
                    // is dropped.
                    textInputEditText.EditText.Gravity = GravityFlags.CenterVertical | value;
                    break;
                default:
                    // Combined values such as Start | Top, and vertical-only values, throw.
                    throw new NotSupportedException();
            }
        }
    }
}
