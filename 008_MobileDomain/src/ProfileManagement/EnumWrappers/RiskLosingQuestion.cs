/*
 * Represents the RiskLosing answers as fixed instances, each pairing an Enums.RiskLosing value
 * with a score: 5 for AllOfIt, 4 for MostOfIt, 3 for SomeOfIt and 0 for None. Only these static
 * fields exist, built through the private New factory, and equality is by reference.
 */
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class RiskLosingQuestion : IRiskLosingQuestion
    {
        /// <summary>
        /// This is the only instance with a null Value and IsBlank true.
        /// </summary>
        public static readonly RiskLosingQuestion NotSpecified = New(value: null, score: 0, isBlank: true);
        public static readonly RiskLosingQuestion AllOfIt = New(value: Enums.RiskLosing.AllOfIt, score: 5);
        public static readonly RiskLosingQuestion MostOfIt = New(value: Enums.RiskLosing.MostOfIt, score: 4);
        public static readonly RiskLosingQuestion SomeOfIt = New(value: Enums.RiskLosing.SomeOfIt, score: 3);
        public static readonly RiskLosingQuestion None = New(value: Enums.RiskLosing.None, score: 0);

        private RiskLosingQuestion(Enums.RiskLosing? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.RiskLosing? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        private static RiskLosingQuestion New(Enums.RiskLosing? value, int score, bool isBlank = false)
        {
            return new RiskLosingQuestion(value, score, isBlank);
        }
    }
}
