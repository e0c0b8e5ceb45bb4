/*
 * Web view host state: a settable back-navigation flag and a go-back interaction.
 */
using Core.Binding.Interaction;

namespace Mobile.ViewModels.Controls.WebView;

public interface IWebViewContainer
{
    bool CanGoBack { get; set; }
    IViewInteraction GoBackViewInteraction { get; }
}
