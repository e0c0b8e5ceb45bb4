/*
 * Navigatable email statements screen that exposes its check-box groups in a UI-thread collection
 * along with a loading flag.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

public interface IEmailStatementsViewModel : INavigatableViewModel
{
    UIThreadCollection<ICheckBoxTreeGroupViewModel> Groups { get; }

    bool IsLoading { get; }
}
