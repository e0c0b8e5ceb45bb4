/*
 * Language picker control that shows the selected language and culture name, with a command to
 * open the selection dialog. It is disposable.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.SelectLanguageControl
{
    public interface ISelectLanguageControlViewModel : IViewModel, IDisposable
    {
        string SelectedLanguage { get; }
        string SelectedCultureName { get; }

        IMobileCommand ShowSelectLanguageDialogCommand { get; }
    }
}
