using System;
using System.Collections.Generic;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    public readonly partial struct StringPaintKeyKey
    {
        /// <summary>
        /// Equal when both the paint key and the text are equal (the text compared ordinally), the
        /// same two fields that the hash combines.
        /// </summary>
        public bool Equals(StringPaintKeyKey other) =>
            EqualityComparer<PaintKey>.Default.Equals(_paintKey, other._paintKey) && string.Equals(_value, other._value, StringComparison.Ordinal);
    }
}
