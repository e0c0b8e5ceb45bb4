/*
 * Holds an immutable three-part version number; the constructor throws InvalidOperationException
 * only when a part is negative, so zero parts are accepted.
 */
using System;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{

  public class ApplicationVersion
  {
    public ApplicationVersion(int major, int minor, int build)
    {
      if (major < 0 || minor < 0 || build < 0)
      {
        throw new InvalidOperationException("All parts of version must be > 0");
      }

      Major = major;
      Minor = minor;
      Build = build;
    }

    public int Major { get; }
    public int Minor { get; }
    public int Build { get; }
  }
}
