/*
 * Wraps a questionnaire answer value together with its score and a blank flag.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public interface IQuestionnaireEnum<out T> : IIsBlankProvider
    {
        T Value { get; }

        int Score { get; }
    }
}
