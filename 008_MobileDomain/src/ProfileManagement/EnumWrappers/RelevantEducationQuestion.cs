/*
 * Scores the relevant-education answers through fixed instances: 6 for both options, 5 for a
 * professional qualification, 4 for a relevant role, and 0 for no. Values are reachable only
 * through these static fields, which the private New factory creates.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class RelevantEducationQuestion : IRelevantEducationQuestion
    {
        /// <summary>
        /// NotSpecified holds the enum's NotSpecified member instead of null and, with isBlank left
        /// at its default, reports IsBlank as false.
        /// </summary>
        public static readonly RelevantEducationQuestion NotSpecified = New(value: Enums.RelevantEducation.NotSpecified, score: 0);
        public static readonly RelevantEducationQuestion No = New(value: Enums.RelevantEducation.No, score:0);
        public static readonly RelevantEducationQuestion YesAsPerBothOptionsAbove = New(value: Enums.RelevantEducation.YesAsPerBothOptionsAbove, score: 6);
        public static readonly RelevantEducationQuestion YesFromRelevantRole = New(value: Enums.RelevantEducation.YesFromRelevantRole, score: 4);
        public static readonly RelevantEducationQuestion YesIHaveRelevantProfessionalQualification = New(value: Enums.RelevantEducation.YesIHaveRelevantProfessionalQualification, score: 5);

        private RelevantEducationQuestion(Enums.RelevantEducation? value, int score, bool isBlank)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public Enums.RelevantEducation? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        private static RelevantEducationQuestion New(Enums.RelevantEducation? value, int score, bool isBlank = false)
        {
            return new RelevantEducationQuestion(value, score, isBlank);
        }
    }
}
