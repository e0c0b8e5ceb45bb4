/*
 * Marks a startup service that can be disposed and has no other members.
 */
using System;

namespace Mobile.ViewModels.Services.Navigation;

public interface IMaintenanceNavigationAutoStartupService : IDisposable
{
}
