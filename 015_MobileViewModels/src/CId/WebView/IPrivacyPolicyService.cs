/*
 * Shows the privacy policy in a web view.
 */
namespace Mobile.ViewModels.CId.WebView;

public interface IPrivacyPolicyService
{
    void ShowPrivacyPolicyWebView();
}
