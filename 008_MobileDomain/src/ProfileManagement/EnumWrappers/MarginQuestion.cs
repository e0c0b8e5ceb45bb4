/*
 * Pairs each margin answer with a score; only Eur1000 (Value3) scores 10, and every other answer,
 * including NotSpecified, scores 0. The alias separates the enum from this wrapper class of the
 * same name.
 */
using EnumsMarginQuestion = Mobile.Domain.ProfileManagement.Enums.MarginQuestion;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class MarginQuestion : IMarginQuestion
    {
        public static MarginQuestion NotSpecified = new(value: null, score: 0, isBlank: true);
        public static MarginQuestion Eur20000 = new(value: EnumsMarginQuestion.Value1, score: 0);
        public static MarginQuestion Eur5000000 = new(value: EnumsMarginQuestion.Value2, score: 0);
        public static MarginQuestion Eur1000 = new(value: EnumsMarginQuestion.Value3, score: 10);
        public static MarginQuestion Eur10000 = new(value: EnumsMarginQuestion.Value4, score: 0);

        private MarginQuestion(EnumsMarginQuestion? value, int score, bool isBlank = false)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        /// <summary>
        /// Value is null only for NotSpecified, which is also the single instance with IsBlank
        /// true.
        /// </summary>
        public EnumsMarginQuestion? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }
    }
}
