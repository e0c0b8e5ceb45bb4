/*
 * One method changes the culture name without applying it, and others apply either a given culture
 * or the current one, with ByUser as the default change type. Listeners and a by-user event hear
 * of changes, and WasValueSet reports whether a value was set.
 */
using System;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Localization;

/// <summary>
/// Keeps application culture current
/// </summary>
public interface ICurrentCultureService
{
    bool WasValueSet { get; }
    IEvent<ICurrentCultureChangedListener> CurrentCultureChangedEvent { get; }

    void ChangeCurrentCultureNameWithoutApplying(string value);
    void ApplyCulture(string cultureName, CultureChangeType changeType = CultureChangeType.ByUser);
    string GetCurrentCultureName();
    string GetShortCurrentCultureName();
    void ApplyCurrentCulture();
    event Action CurrentCultureChangedByUser;
}
