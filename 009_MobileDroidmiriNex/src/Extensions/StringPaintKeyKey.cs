/*
 * Value-type key that pairs a string with a PaintKey, so both together decide equality and
 * hashing.
 */
using System;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    public readonly partial struct StringPaintKeyKey : IEquatable<StringPaintKeyKey>
    {
        private readonly PaintKey _paintKey;
        private readonly string _value;

        public StringPaintKeyKey(string value, PaintKey paintKey)
        {
            _paintKey = paintKey;
            _value = value;
        }

        public override bool Equals(object obj)
        {
            // Null and boxed values of other types give false; a boxed key is unboxed and compared
            // through the typed Equals.
            if (obj is StringPaintKeyKey)
            {
                var objectToCompare = (StringPaintKeyKey)obj;
                return Equals(objectToCompare);
            }

            return false;
        }

        /// <summary>
        /// Mixes both fields; a null string is accepted by HashCode.Combine.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(_paintKey, _value);
    }
}
