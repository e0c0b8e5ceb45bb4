/*
 * Maps each MaritalStatus value to its localized display text from MobileStrings.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class MaritalStatusExtensions
    {
        public static string ToText(this MaritalStatus maritalStatus)
        {
            switch (maritalStatus)
            {
                case MaritalStatus.Married:
                    return MobileStrings.ProfileManagement_Married;
                case MaritalStatus.MarriedWithKids:
                    return MobileStrings.ProfileManagement_MarriedWithKids;
                case MaritalStatus.Single:
                    return MobileStrings.ProfileManagement_Single;
                case MaritalStatus.SingleParent:
                    return MobileStrings.ProfileManagement_SingleParent;
                // Unlisted values throw ArgumentOutOfRangeException instead of producing text, so
                // any new member needs a case added here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(maritalStatus), maritalStatus, null);
            }
        }
    }
}
