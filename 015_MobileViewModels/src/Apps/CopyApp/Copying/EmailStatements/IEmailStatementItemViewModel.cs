/*
 * A check-box tree item for email statements, bound to one trader account, with a settable
 * IsCheckedCanRefresh flag and property change notification.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Controls.CheckBoxTree;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

public interface IEmailStatementItemViewModel : IDetailsCheckBoxTreeItemViewModel, INotifyPropertyChanged
{
    ICIdTraderAccount TraderAccount { get; }

    bool IsCheckedCanRefresh { get; set; }
}
