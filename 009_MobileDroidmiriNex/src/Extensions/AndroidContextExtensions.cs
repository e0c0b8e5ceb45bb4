using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class AndroidContextExtensions
    {
        /// <summary>
        /// Styled attributes for attribute ids in any order. Android looks attributes up in a sorted
        /// array, so a sorted copy is asked for; the result is read with the caller's indices.
        /// </summary>
        public static DisposableTypedArray ObtainUnsortedStyledAttributes(this Context context, IAttributeSet attrs, int[] attributeIds)
        {
            int[] sortedAttributeIds = (int[])attributeIds.Clone();
            Array.Sort(sortedAttributeIds);

            // Caller index i reads position of attributeIds[i] in the sorted array.
            int[] indexMap = attributeIds.Select(id => Array.IndexOf(sortedAttributeIds, id)).ToArray();

            return new DisposableTypedArray(context.ObtainStyledAttributes(attrs, sortedAttributeIds), indexMap);
        }

        /// <summary>
        /// A typed array read in the order its attribute ids were asked for; disposing recycles it.
        /// </summary>
        public sealed class DisposableTypedArray : IDisposable
        {
            private readonly int[] _indexMap;

            public DisposableTypedArray(TypedArray array, int[] indexMap)
            {
                Array = array;
                _indexMap = indexMap;
            }

            /// <summary>
            /// The underlying array, indexed in sorted attribute order.
            /// </summary>
            public TypedArray Array { get; }

            private int Map(int index) => index >= 0 && index < _indexMap.Length ? _indexMap[index] : index;

            public int GetResourceId(int index, int defValue) => Array.GetResourceId(Map(index), defValue);

            public string GetString(int index) => Array.GetString(Map(index));

            public bool GetBoolean(int index, bool defValue) => Array.GetBoolean(Map(index), defValue);

            public int GetInt(int index, int defValue) => Array.GetInt(Map(index), defValue);

            public float? GetNullableFloatDimension(int index) => Array.GetNullableFloatDimension(Map(index));

            public void Dispose()
            {
                Array.Recycle();
            }
        }
    }
}
