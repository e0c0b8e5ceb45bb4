/*
 * Maps each RelevantEducation answer to its localized display text from MobileStrings. The
 * parameter is named periodOfExecution, and that name is what the thrown exception reports.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class RelevantEducationExtensions
    {
        public static string ToText(this RelevantEducation periodOfExecution)
        {
            switch (periodOfExecution)
            {
                case RelevantEducation.No:
                    return MobileStrings.ProfileManagement_NoIDont;
                case RelevantEducation.YesAsPerBothOptionsAbove:
                    return MobileStrings.ProfileManagement_YesAsPerBothOptionsAbove;
                case RelevantEducation.YesFromRelevantRole:
                    return MobileStrings.ProfileManagement_YesFromRelevantRoleInTheFinancialServicesIndustry;
                case RelevantEducation.YesIHaveRelevantProfessionalQualification:
                    return MobileStrings.ProfileManagement_YesIHaveRelevantProfessionalQualificationOrEducation;
                // Unlisted values throw ArgumentOutOfRangeException, whose ParamName is
                // "periodOfExecution".
                default:
                    throw new ArgumentOutOfRangeException(nameof(periodOfExecution), periodOfExecution, null);
            }
        }
    }
}
