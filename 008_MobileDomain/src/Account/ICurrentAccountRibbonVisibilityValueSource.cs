using System;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// True while the ribbon of the current account may be shown: no account, or one not shared
    /// with the user.
    /// </summary>
    public interface ICurrentAccountRibbonVisibilityValueSource : IValueSource<bool>, IDisposable
    {
    }
}
