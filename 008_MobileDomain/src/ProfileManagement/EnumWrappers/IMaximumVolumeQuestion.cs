namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the maximum volume question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IMaximumVolumeQuestion : IQuestionnaireEnum<Enums.MaximumVolume?>
    {
    }
}
