/*
 * Holds the closed set of answers for the holding-period question. Each instance binds an
 * Enums.HoldInvestment value to a score that rises by one per longer period, from 0 for day
 * trading to 5 for more than ten years. Instances come only from the private New factory, and
 * equality is by reference.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class HoldInvestmentQuestion : IHoldInvestmentQuestion
    {
        /// <summary>
        /// NotSpecified is typed as the class, while the answers are exposed through the
        /// IHoldInvestmentQuestion interface. It alone has a null Value and IsBlank set.
        /// </summary>
        public static readonly HoldInvestmentQuestion NotSpecified = New(value: null, score: 0, isBlank: true);
        public static readonly IHoldInvestmentQuestion ForDayTrading = New(value: Enums.HoldInvestment.ForDayTrading, score: 0);
        public static readonly IHoldInvestmentQuestion LessThanAYear = New(value: Enums.HoldInvestment.LessThanAYear, score: 1);
        public static readonly IHoldInvestmentQuestion Between1To3Years = New(value: Enums.HoldInvestment.Between1To3Years, score: 2);
        public static readonly IHoldInvestmentQuestion Between3To5Years = New(value: Enums.HoldInvestment.Between3To5Years, score: 3);
        public static readonly IHoldInvestmentQuestion Between5To10Years = New(value: Enums.HoldInvestment.Between5To10Years, score: 4);
        public static readonly IHoldInvestmentQuestion MoreThan10Years = New(value: Enums.HoldInvestment.MoreThan10Years, score: 5);

        private HoldInvestmentQuestion(Enums.HoldInvestment? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.HoldInvestment? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        private static HoldInvestmentQuestion New(Enums.HoldInvestment? value, int score, bool isBlank = false)
        {
            return new HoldInvestmentQuestion(value, score, isBlank);
        }
    }
}
