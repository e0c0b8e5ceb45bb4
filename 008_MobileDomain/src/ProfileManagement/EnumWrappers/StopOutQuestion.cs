/*
 * Wraps a yes/no stop-out answer as fixed instances: Yes scores 10, No scores 0, and NotSpecified
 * has a null Value with IsBlank true. The private constructor keeps these three the only ones.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class StopOutQuestion : IStopOutQuestion
    {
        public static readonly StopOutQuestion NotSpecified = new(value: null, score: 0,  isBlank: true);
        public static readonly StopOutQuestion Yes = new(value: true, score: 10);
        public static readonly StopOutQuestion No = new(value: false, score: 0);

        private StopOutQuestion(bool? value, int score, bool isBlank = false)
        {
            Value = value;
            Score = score;
            this.IsBlank = isBlank;
        }

        public bool? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }
    }
}
