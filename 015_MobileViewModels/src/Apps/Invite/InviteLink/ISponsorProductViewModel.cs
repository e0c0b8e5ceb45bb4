/*
 * One sponsor product entry with a name, type and link. IsSelected is read-only here, so callers
 * change selection through SelectCommand.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Invite.InviteLink
{
    public interface ISponsorProductViewModel : INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
        string Type { get; }
        string Link { get; }
        bool IsSelected { get; }
        IMobileCommand SelectCommand { get; }
    }
}
