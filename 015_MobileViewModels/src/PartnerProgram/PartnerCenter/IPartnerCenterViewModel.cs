/*
 * Partner center view model contract: a disposable screen exposing its title.
 */
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter;

public interface IPartnerCenterViewModel : IDisposable
{
	string Title { get; }
}
