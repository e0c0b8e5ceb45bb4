/*
 * Binds each answer about when trades were last executed to a score: 5 for the last year, 3 for
 * two or three years, 1 for more than three years ago, and 0 for never. The only instances are the
 * static fields, built through the private New factory.
 */
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class PeriodOfExecutionQuestion : IPeriodOfExecutionQuestion
    {
        /// <summary>
        /// NotSpecified carries the enum's own NotSpecified member rather than null. Because
        /// isBlank is left at its default, it reports IsBlank as false.
        /// </summary>
        public static readonly PeriodOfExecutionQuestion NotSpecified = New(value: Enums.PeriodOfExecution.NotSpecified, score: 0);
        public static readonly PeriodOfExecutionQuestion Never = New(value: Enums.PeriodOfExecution.Never, score: 0);
        public static readonly PeriodOfExecutionQuestion InTheLastYear = New(value: Enums.PeriodOfExecution.InTheLastYear, score: 5);
        public static readonly PeriodOfExecutionQuestion MoreThan3YearsAgo = New(value: Enums.PeriodOfExecution.MoreThan3YearsAgo, score: 1);
        public static readonly PeriodOfExecutionQuestion InTheLast2Or3Years = New(value: Enums.PeriodOfExecution.InTheLast2Or3Years, score: 3);

        private PeriodOfExecutionQuestion(Enums.PeriodOfExecution? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            IsBlank = isBlank;
        }

        public Enums.PeriodOfExecution? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        private static PeriodOfExecutionQuestion New(Enums.PeriodOfExecution? value, int score, bool isBlank = false)
        {
            return new PeriodOfExecutionQuestion(value, score, isBlank);
        }
    }
}
