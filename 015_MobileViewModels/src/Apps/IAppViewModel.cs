using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps;

/// <summary>
/// The root screen of one of the apps the bottom menu switches between (trade, copy, news,
/// chat, funds, algo, invite).
/// </summary>
public interface IAppViewModel : IPageViewModel
{
}
