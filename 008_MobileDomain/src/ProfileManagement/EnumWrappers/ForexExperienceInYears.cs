/*
 * Defines a fixed set of ForexExperienceInYears answers, each pairing an enum value with a score,
 * plus a NotSpecified entry for an unanswered question. The constructor is private, so these
 * static instances are the only values, and equality is by reference because Equals is not
 * overridden.
 */
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class ForexExperienceInYears : IForexExperienceInYears
    {
        /// <summary>
        /// A null Value with IsBlank true marks a missing answer; it scores the same 0 as None.
        /// </summary>
        public static readonly ForexExperienceInYears NotSpecified = new(value: null, score: 0, isBlank: true);
        public static readonly ForexExperienceInYears None = new(value: Enums.ForexExperienceInYears.Low, score: 0);
        public static readonly ForexExperienceInYears From1To3Years = new(value: Enums.ForexExperienceInYears.Normal, score: 4);
        public static readonly ForexExperienceInYears From4To7Years = new(value: Enums.ForexExperienceInYears.High, score: 7);
        public static readonly ForexExperienceInYears Over8Years = new(value: Enums.ForexExperienceInYears.VeryHigh, score: 10);

        private ForexExperienceInYears(Enums.ForexExperienceInYears? value, int score, bool isBlank = false)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.ForexExperienceInYears? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }
    }
}
