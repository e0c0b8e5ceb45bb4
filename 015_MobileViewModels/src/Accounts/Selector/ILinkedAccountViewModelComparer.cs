using System;

namespace Mobile.ViewModels.Accounts.Selector
{
    public interface ILinkedAccountViewModelComparer
    {
    }
}
