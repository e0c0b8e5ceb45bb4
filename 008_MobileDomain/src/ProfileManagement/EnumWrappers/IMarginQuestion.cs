namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the margin question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IMarginQuestion : IQuestionnaireEnum<Enums.MarginQuestion?>
    {
    }
}
