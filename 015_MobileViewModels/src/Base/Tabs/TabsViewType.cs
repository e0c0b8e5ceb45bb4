/*
 * Where tabs are shown. MainTabs is the zero and default value.
 */
namespace Mobile.ViewModels.Base.Tabs;

public enum TabsViewType
{
    MainTabs,
    SymbolOverview
}
