/*
 * Wraps a yes/no leverage answer as one of three fixed instances: Yes scores 5, No scores 0, and
 * NotSpecified has a null Value with IsBlank set. The private constructor keeps these the only
 * instances.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class LeverageQuestion : ILeverageQuestion
    {
        public static readonly LeverageQuestion NotSpecified = new(value: null, score: 0, isBlank: true);
        public static readonly LeverageQuestion Yes = new(value: true, score: 5);
        public static readonly LeverageQuestion No = new(value: false, score: 0);

        private LeverageQuestion(bool? value, int score, bool isBlank = false)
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
