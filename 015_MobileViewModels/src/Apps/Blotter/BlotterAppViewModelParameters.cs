namespace Mobile.ViewModels.Apps.Blotter
{
    /// <summary>
    /// Параметры для того, чтобы создать <see cref="BlotterAppViewModel"/>.
    /// </summary>
    public class BlotterAppViewModelParameters
    {
        /// <summary>
        /// Has no members; BlotterAppViewModel uses it only as its page parameter type.
        /// </summary>
        public BlotterAppViewModelParameters()
        {
        }
    }
}
