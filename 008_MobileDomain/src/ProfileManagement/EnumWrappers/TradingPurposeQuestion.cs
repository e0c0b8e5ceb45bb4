/*
 * Lists the trading-purpose answers as fixed instances with the same Value, Score and IsBlank
 * shape as the other question wrappers. Every answer here scores 0, so picking any purpose yields
 * the same Score. Instances come only from the private New factory and compare by reference.
 */
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class TradingPurposeQuestion : ITradingPurposeQuestion
    {
        /// <summary>
        /// NotSpecified alone has a null Value and IsBlank true; the seven purposes differ only in
        /// Value.
        /// </summary>
        public static readonly TradingPurposeQuestion NotSpecified = New(value: null, score: 0, isBlank: true);
        public static readonly TradingPurposeQuestion IntradayTrading = New(value: Enums.TradingPurpose.IntradayTrading, score: 0);
        public static readonly TradingPurposeQuestion ShortTermInvestments = New(value: Enums.TradingPurpose.ShortTermInvestments, score: 0);
        public static readonly TradingPurposeQuestion Speculation = New(value: Enums.TradingPurpose.Speculation, score: 0);
        public static readonly TradingPurposeQuestion HedgingOfExposure = New(value: Enums.TradingPurpose.HedgingOfExposure, score: 0);
        public static readonly TradingPurposeQuestion InvestmentPortfolioDiversification = New(value: Enums.TradingPurpose.InvestmentPortfolioDiversification, score: 0);
        public static readonly TradingPurposeQuestion BuyAndHoldInvestment = New(value: Enums.TradingPurpose.BuyAndHoldInvestment, score: 0);
        public static readonly TradingPurposeQuestion CapitalPreservation = New(value: Enums.TradingPurpose.CapitalPreservation, score: 0);

        private TradingPurposeQuestion(Enums.TradingPurpose? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.TradingPurpose? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        /// <summary>
        /// Defaults isBlank to false, so each answer field needs only a value and a score.
        /// </summary>
        private static TradingPurposeQuestion New(Enums.TradingPurpose? value, int score, bool isBlank = false)
        {
            return new TradingPurposeQuestion(value, score, isBlank);
        }
    }
}
