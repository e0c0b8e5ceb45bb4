/*
 * Supplies fixed margin levels: a restricted level of 100 and 31 default levels in descending
 * order from 5000 to 30.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Margin
{
    [Export(typeof(IDefaultMarginLevelsProvider))]
    public class DefaultMarginLevelsProvider : IDefaultMarginLevelsProvider
    {
        public decimal RestrictedMarginLevel => 100;

        /// <summary>
        /// Returns the same static array to every instance.
        /// </summary>
        public IEnumerable<decimal> DefaultMarginLevels => _defaultMarginLevels;

        /// <summary>
        /// Steps narrow going down: 1000 apart at the top, then 500, 200, 100 and 50, and 10 apart
        /// from 200 down to 30.
        /// </summary>
        private static readonly decimal[] _defaultMarginLevels =
        {
            5000,
            4000,
            3000,
            2000,
            1500,
            1000,
            800,
            600,
            500,
            400,
            350,
            300,
            250,
            200,
            190,
            180,
            170,
            160,
            150,
            140,
            130,
            120,
            110,
            100,
            90,
            80,
            70,
            60,
            50,
            40,
            30,
        };
    }
}
