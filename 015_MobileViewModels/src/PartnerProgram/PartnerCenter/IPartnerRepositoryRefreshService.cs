/*
 * Disposable contract for refreshing the partner repository; declares no members.
 */
using System;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter;

public interface IPartnerRepositoryRefreshService : IDisposable
{
}
