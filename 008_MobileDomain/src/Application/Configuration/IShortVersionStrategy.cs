/*
 * Strategy that turns a full version string into a shorter one.
 */
#nullable enable
namespace Mobile.Domain.Application.Configuration
{
  public interface IShortVersionStrategy
  {
    string GetShortVersion(string version);
  }
}
