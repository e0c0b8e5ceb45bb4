/*
 * Starts at 1, so 0 is unnamed. NoneOfTheAbove is 6, and BachelorDegree (7) and MasterDegree (8)
 * come after it.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum LevelOfEducation
    {
        Secondary = 1,
        HighSchool,
        UndergraduateDegree,
        PostgraduateDegree,
        DoctorDegree,
        NoneOfTheAbove,
        BachelorDegree,
        MasterDegree
    }
}
