/*
 * Reads optional TypedArray attributes. Each read passes a sentinel default and turns that
 * sentinel back into null, so callers can tell an absent attribute from a set one.
 */
using Android.Content.Res;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class TypedArrayExtensions
    {
        public static int? GetDimensionPixelSize(this TypedArray array, int attributeIndex)
        {
            // -1 is the sentinel, so an attribute that really resolves to -1 pixels also comes
            // back null.
            var result = array.GetDimensionPixelSize(attributeIndex, -1);

            return result != -1 ? result : default(int?);
        }

        public static float? GetNullableFloatDimension(this TypedArray array, int attributeIndex)
        {
            // Exact equality is enough because an absent attribute returns the default unchanged.
            const float defaultValueForException = float.MinValue;
            var result = array.GetDimension(attributeIndex, defaultValueForException);

            if (result == defaultValueForException)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// An enum attribute (flags included) read as its integer value; defValue when absent.
        /// </summary>
        public static TEnum GetEnum<TEnum>(this TypedArray array, int attributeIndex, TEnum defValue)
            where TEnum : struct, System.Enum
        {
            var value = array.GetInt(attributeIndex, System.Convert.ToInt32(defValue));

            // Enum.ToObject accepts integers with no named member, so flag combinations survive
            // the conversion.
            return (TEnum)System.Enum.ToObject(typeof(TEnum), value);
        }
    }
}
