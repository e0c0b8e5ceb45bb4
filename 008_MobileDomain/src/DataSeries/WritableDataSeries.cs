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

        /// <summary>
        /// The stored values, for readers that search or index them directly (e.g. a binary search
        /// over open times).
        /// </summary>
        public List<T> Data { get; } = new List<T>();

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

        /// <summary>
        /// Puts value at index and moves the values from there on one place up; an index past the
        /// end first fills the gap with the default value.
        /// </summary>
        public void Insert(int index, T value)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }

            EnsureCount(index);
            Data.Insert(index, value);
            AllValuesChanged?.Invoke(this);
        }

        /// <summary>
        /// Appends the values at the end; each new index is reported through ValueChanged.
        /// </summary>
        public void AddRange(params T[] values)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            foreach (var value in values ?? Array.Empty<T>())
            {
                Data.Add(value);
                ValueChanged?.Invoke(this, Data.Count - 1);
            }
        }

        /// <summary>
        /// Inserts the values at index without raising any event; the caller raises
        /// RaiseAllValuesChanged once all its series are in step.
        /// </summary>
        public void SilentInsertRange(int index, IEnumerable<T> values)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }

            EnsureCount(index);
            Data.InsertRange(index, values ?? Array.Empty<T>());
        }

        /// <summary>
        /// Replaces every value with values and reports the change once.
        /// </summary>
        public void ResetTo(IEnumerable<T> values)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            Data.Clear();
            Data.AddRange(values ?? Array.Empty<T>());
            AllValuesChanged?.Invoke(this);
        }

        /// <summary>
        /// Removes every value without raising any event.
        /// </summary>
        public void ClearData()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            Data.Clear();
        }

        public void RaiseAllValuesChanged()
        {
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
