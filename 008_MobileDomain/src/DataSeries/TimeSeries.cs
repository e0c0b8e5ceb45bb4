/*
 * Series of DateTimeKey timestamps that can be enumerated and searched for the position of a key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Tools.Threading;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.DataSeries
{
    public class TimeSeries : WritableDataSeries<DateTimeKey>, IEnumerable<DateTimeKey>
    {
        /// <summary>
        /// The identity is always the fixed name TimeSeries, with DateTimeKey.MinValue as the
        /// base's second argument.
        /// </summary>
        public TimeSeries(ThreadKind threadKind = ThreadKind.Background) : base("TimeSeries", DateTimeKey.MinValue, threadKind)
        {
        }

        public IEnumerator<DateTimeKey> GetEnumerator()
        {
            return Data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Linear scan using Equals that returns the first matching index or -1, so it also works
        /// on unsorted data.
        /// </summary>
        public int IndexOf(in DateTimeKey dateTimeKey)
        {
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i].Equals(dateTimeKey))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Delegates to Data.BinarySearch, which gives meaningful results only when the keys are
        /// stored in ascending order.
        /// </summary>
        public int BinarySearch(in DateTimeKey dateTimeKey)
        {
            return Data.BinarySearch(dateTimeKey);
        }
    }
}
