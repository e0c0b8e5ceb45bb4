/*
 * Gives UI-thread and main-thread themes, each with a change event; the main thread also has a
 * second change event.
 */
using System;

namespace Mobile.Domain.Application.Themes
{
  public interface IThemeProvider
  {
    Theme UIThreadTheme { get; }

    Theme MainThreadTheme { get; }

    event Action? MainThreadThemeChanged;

    event Action MainThreadThemeChangedExceptIOSAppIsInBackground;

    event Action? UIThreadThemeChanged;
  }
}
