/*
 * Extends IBuildConfiguration with two TimeSpan settings, a silent-start toggle and a
 * privacy-policy start-screen toggle.
 */
using System;

namespace Mobile.Domain.Application.Configuration
{
  public interface IDroidBuildConfiguration : IBuildConfiguration
  {
    TimeSpan BackgroundActivityTimeout { get; }

    TimeSpan DefaultKeepAlivePeriod { get; }

    bool IsSilentStartEnabled { get; }

    bool ShowPrivacyPolicyOnStartScreens { get; }
  }
}
