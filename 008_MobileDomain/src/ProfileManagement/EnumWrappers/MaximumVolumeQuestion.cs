/*
 * Wraps the maximum-volume answers as fixed scored instances; only Euro30K scores 5, while
 * Euro10K, Euro13K and NotSpecified score 0. The alias lets the enum and this class share a name,
 * and the private constructor limits values to these four fields.
 */
using EnumsMaximumVolume = Mobile.Domain.ProfileManagement.Enums.MaximumVolume;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class MaximumVolumeQuestion : IMaximumVolumeQuestion
    {
        /// <summary>
        /// A null Value with IsBlank true represents an unanswered question.
        /// </summary>
        public static readonly MaximumVolumeQuestion NotSpecified = new(value: null, score: 0, isBlank: true);
        public static readonly MaximumVolumeQuestion Euro10K = new(value: EnumsMaximumVolume.Euro10K, score: 0);
        public static readonly MaximumVolumeQuestion Euro30K = new(value: EnumsMaximumVolume.Euro30K, score: 5);
        public static readonly MaximumVolumeQuestion Euro13K = new(value: EnumsMaximumVolume.Euro13K, score: 0);

        private MaximumVolumeQuestion(EnumsMaximumVolume? value, int score, bool isBlank = false)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public EnumsMaximumVolume? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }
    }
}
