/*
 * Provides the partner center's tab view models as an array, and is disposable.
 */
using System;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    public interface IPartnerCenterTabsProvider: IDisposable
    {
        ITabViewModel[] Tabs { get;  }
    }
}
