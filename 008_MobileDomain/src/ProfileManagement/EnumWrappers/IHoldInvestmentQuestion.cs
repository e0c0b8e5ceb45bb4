namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the how-long-do-you-hold question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IHoldInvestmentQuestion : IQuestionnaireEnum<Enums.HoldInvestment?>
    {
    }
}
