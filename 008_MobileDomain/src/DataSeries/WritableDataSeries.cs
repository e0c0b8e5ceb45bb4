using System;
using System.Collections.Generic;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.DataSeries
{
    /// <summary>
    /// A series of values indexed by bar. Writing past the end grows the series, filling the gap
    /// with the default value. Reading past the end gives the default value. Used only on the
    /// thread it was made for.
    /// </summary>
    public class WritableDataSeries<T>
    {
        private readonly ThreadKind _threadKind;

        public WritableDataSeries(string identity, T defaultValue, ThreadKind threadKind = ThreadKind.Background)
        {
            Identity = identity;
            DefaultValue = defaultValue;
            _threadKind = threadKind;
        }

        public string Identity { get; }

        /// <summary>
        /// The name the series is shown and looked up by; Identity stays its key.
        /// </summary>
        public string Name { get; set; }

        public T DefaultValue { get; }

        protected List<T> Data { get; } = new List<T>();

        public int Count
        {
            get
            {
                ThreadAssert.AlwaysThreadIs(_threadKind);
                return Data.Count;
            }
        }

        public T LastValue
        {
            get
            {
                ThreadAssert.AlwaysThreadIs(_threadKind);
                return Data.Count == 0 ? DefaultValue : Data[Data.Count - 1];
            }
        }

        public T this[int index]
        {
            get
            {
                ThreadAssert.AlwaysThreadIs(_threadKind);
                return index >= 0 && index < Data.Count ? Data[index] : DefaultValue;
            }
            set
            {
                ThreadAssert.AlwaysThreadIs(_threadKind);
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), index, null);
                }

                EnsureCount(index + 1);
                Data[index] = value;
                ValueChanged?.Invoke(this, index);
            }
        }

        /// <summary>
        /// Raised with the series and the index of the value written.
        /// </summary>
        public event Action<WritableDataSeries<T>, int> ValueChanged;

        /// <summary>
        /// Raised after values were replaced in bulk.
        /// </summary>
        public event Action<WritableDataSeries<T>> AllValuesChanged;

        /// <summary>
        /// A copy of the values from startIndex to the end.
        /// </summary>
        public T[] GetData(int startIndex)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            if (startIndex >= Data.Count)
            {
                return Array.Empty<T>();
            }

            return Data.GetRange(startIndex, Data.Count - startIndex).ToArray();
        }

        /// <summary>
        /// Replaces the values from startIndex on with data; the series ends with the last of them.
        /// </summary>
        public void ReplaceData(int startIndex, T[] data)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, null);
            }

            EnsureCount(startIndex);
            if (Data.Count > startIndex)
            {
                Data.RemoveRange(startIndex, Data.Count - startIndex);
            }

            Data.AddRange(data ?? Array.Empty<T>());
            AllValuesChanged?.Invoke(this);
        }

        public void Clear()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            Data.Clear();
            AllValuesChanged?.Invoke(this);
        }

        private void EnsureCount(int count)
        {
            while (Data.Count < count)
            {
                Data.Add(DefaultValue);
            }
        }
    }
}
