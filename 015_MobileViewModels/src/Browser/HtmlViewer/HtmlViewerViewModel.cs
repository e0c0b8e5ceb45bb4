/*
 * A page view model that shows HTML handed to it through its navigation parameters.
 * InitializeAsync runs the base initialization first, then copies the title and HTML from the
 * parameters and raises change notifications once for every property. CanGoBack lives in a
 * thread-safe field that this view model creates in its constructor and disposes.
 * GoBackViewInteraction is one interaction built from the injected factory.
 */
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.WebView;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;

namespace Mobile.ViewModels.Browser.HtmlViewer
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    [Export(typeof(HtmlViewerViewModel))]
    public class HtmlViewerViewModel : PageViewModel<HtmlViewerViewModelParameters>, IWebViewContainer
    {
        private readonly IThreadSafeField<bool> _canGoBack;
        private string? _title;

        public HtmlViewerViewModel(
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IValidationAdapterFactory validationAdapterFactory,
            Func<IViewInteraction> viewInteractionFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            GoBackViewInteraction = viewInteractionFactory();
            _canGoBack = ThreadSafeFields.CreateMutable(this, false);
        }

        public string? Html { get; private set; }

        public override string AnalyticScreenId => "Browser";

        public override string Title => _title ?? string.Empty;

        public bool CanGoBack
        {
            get => _canGoBack.Get();
            set => _canGoBack.Set(value);
        }

        public IViewInteraction GoBackViewInteraction { get; }

        protected override async Task InitializeAsync(HtmlViewerViewModelParameters parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            // If cancellation arrives during base initialization, nothing is copied, so Title
            // stays an empty string and Html stays null.
            if (cancellationToken.IsCanceled) return;

            _title = parameters.Title;
            Html = parameters.Html;
            // Neither Html nor the computed Title raises its own notification, so this one call is
            // how bindings learn the new values.
            RaiseAllPropertiesChanged();
        }

        public override void Dispose()
        {
            // The field is created by this class, so it is released here before the base view
            // model is disposed.
            _canGoBack.Dispose();
            base.Dispose();
        }
    }
}
