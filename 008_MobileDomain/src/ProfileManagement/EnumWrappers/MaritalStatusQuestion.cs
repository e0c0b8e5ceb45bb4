/*
 * Defines the marital-status answers as fixed instances, each binding an Enums.MaritalStatus value
 * to a score. Scores do not follow declaration order: Single 4, SingleParent 3, Married 2,
 * MarriedWithKids 1, and NotSpecified 0 with a null Value.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class MaritalStatusQuestion : IMaritalStatusQuestion
    {
        public static readonly MaritalStatusQuestion NotSpecified = New(value: null, score: 0, isBlank: true);
        public static readonly MaritalStatusQuestion Married = New(value: Enums.MaritalStatus.Married, score: 2);
        public static readonly MaritalStatusQuestion MarriedWithKids = New(value: Enums.MaritalStatus.MarriedWithKids, score: 1);
        public static readonly MaritalStatusQuestion SingleParent = New(value: Enums.MaritalStatus.SingleParent, score: 3);
        public static readonly MaritalStatusQuestion Single = New(value: Enums.MaritalStatus.Single, score: 4);

        private MaritalStatusQuestion(Enums.MaritalStatus? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.MaritalStatus? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        /// <summary>
        /// The factory supplies the isBlank default that the constructor itself lacks, so only
        /// NotSpecified passes it explicitly.
        /// </summary>
        private static MaritalStatusQuestion New(Enums.MaritalStatus? value, int score, bool isBlank = false)
        {
            return new MaritalStatusQuestion(value, score, isBlank);
        }
    }
}
