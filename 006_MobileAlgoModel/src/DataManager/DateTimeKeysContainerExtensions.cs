/*
 * Index-based reads and a floor lookup over the container's sorted open-time keys.
 */
using System;

namespace Mobile.AlgoModel.DataManager
{
    public static class DateTimeKeysContainerExtensions
    {
        public static DateTime GetDateTimeByIndex(this IDateTimeKeysContainer uiThreadDataManager, int index)
        {
            var result = uiThreadDataManager.OpenTime.Data[index].DateTime;
            return result;
        }

        /// <summary>
        /// On a miss, ~index is the insertion point, so subtracting one gives the last key before
        /// dateTime, or -1 if it precedes every key. The list must be sorted for BinarySearch to be
        /// meaningful.
        /// </summary>
        public static int GetIndexByOpenTime(this IDateTimeKeysContainer uiThreadDataManager, DateTime dateTime)
        {
            var index = uiThreadDataManager.OpenTime.Data.BinarySearch(new Domain.TrendBars.DateTimeKey(dateTime, 0));
            if (index < 0)
            {
                index = ~index - 1;
            }

            return index;
        }
    }
}
