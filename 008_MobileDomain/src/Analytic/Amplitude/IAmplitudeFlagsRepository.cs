/*
 * Reads flags by name: GetFlag returns a string with a fallback, and IsFlagOn returns a bool whose
 * default is true.
 */
namespace Mobile.Domain.Analytic.Amplitude
{
  public interface IAmplitudeFlagsRepository
  {
    string GetFlag(string flag, string defaultValue);

    bool IsFlagOn(string flag, bool defaultValue = true);
  }
}
