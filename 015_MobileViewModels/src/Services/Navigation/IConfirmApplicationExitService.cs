/*
 * Exit confirmation that is started once and can be disposed.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation;

public interface IConfirmApplicationExitService : IDisposable
{
    void Start();
}
