using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Browser;

namespace Mobile.ViewModels.Controls.Hyperlink;

/// <summary>
/// A link shown by its title; the command opens its url in the in-app browser under the same title.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IHyperlinkViewModel))]
public sealed class HyperlinkViewModel : ViewModel, IHyperlinkViewModel
{
    public HyperlinkViewModel(string title, string url, IBrowserService browserService,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Title = title;
        Command = mobileRelayCommandFactory.Create(() => browserService.OpenBrowser(url, title));
    }

    public string Title { get; }

    public IMobileCommand Command { get; }

    public override void Dispose()
    {
        Command.Dispose();
        base.Dispose();
    }
}
