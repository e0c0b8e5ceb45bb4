/*
 * The residency answer is a nullable bool; setting a status also resets the check date.
 */
namespace Mobile.Infrastructure.Services.UsaResidency
{
    public interface ICheckedUsaResidencyTodayService
    {
        bool? IsUsaResident { get; }
        void SetStatusAndResetCheckDate(bool isUsaResident);

        void ForceReset();
    }
}
