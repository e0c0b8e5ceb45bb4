/*
 * Represents one selectable language in the settings list. It holds the culture name, a
 * capitalized display name and a selected flag. Equality and hashing depend only on CultureName,
 * so instances that differ in display name or selection still compare equal.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using static Core.Tools.Application.Instrumentation.Log.LoggerFactory;

namespace Mobile.ViewModels.Settings.Language
{
    public class LanguageViewModel : ViewModel, IEquatable<LanguageViewModel>, ILanguageViewModel
    {
        private static readonly ILogger _logger = GetClassLogger(nameof(LanguageViewModel));

        public LanguageViewModel(string cultureName, string cultureDisplayName, bool isSelected = false)
        {
            CultureName = cultureName;
            // The display name is normalized by Capitalize at construction, so the stored value
            // may differ from the argument.
            DisplayName = cultureDisplayName.Capitalize();
            IsSelected = isSelected;
        }

        public bool Equals(LanguageViewModel other)
        {
            if (other is null)
            return false;

            if(ReferenceEquals(this, other))
            return true;

            // The static string.Equals compares ordinally and accepts null on either side, so two
            // null culture names count as equal.
            return string.Equals(CultureName, other.CultureName);
        }


        public string DisplayName { get; }
        public string CultureName { get; }
        public bool IsSelected { get; }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != this.GetType())
                return false;

            return Equals((LanguageViewModel) obj);
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0 after logging. This agrees with Equals, which treats two
            // null names as equal.
            if (CultureName is null) 
            {
                _logger.DevError($"{nameof(CultureName)} is null.");
                return 0;
            }
            
            return CultureName.GetHashCode();
        }

        public static bool operator ==(LanguageViewModel left, LanguageViewModel right)
        {
            // The static object.Equals returns true for two nulls and false when only one is null.
            // Otherwise it calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(LanguageViewModel left, LanguageViewModel right)
        {
            return !Equals(left, right);
        }
    }
}
