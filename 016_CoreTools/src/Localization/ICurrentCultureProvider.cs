using System.Globalization;

namespace Core.Tools.Localization;

/// <summary>
/// The culture the application formats and shows its texts in.
/// </summary>
public interface ICurrentCultureProvider
{
    CultureInfo CurrentCulture { get; }
}
