namespace Mobile.Domain.Application.Configuration;

/// <summary>
/// Default is 0 and is documented as acting like InnerPage, so an unset value opens the inner page.
/// </summary>
public enum AccountCreationBrowserBehavior
{
  /// <summary>
  /// The app default behavior which is to open an inner page, the same as <see cref="InnerPage"/>
  /// </summary>
  Default,

  /// <summary>
  /// The app inner browser is being displayed.
  /// </summary>
  InnerPage,

  /// <summary>
  /// The external, default browser of the device is being opened.
  /// </summary>
  ExternalBrowser,

  SloveniaVersion,

  WebViewAndAsyncOperationCancelOnCommand,

  Internal = InnerPage
}
