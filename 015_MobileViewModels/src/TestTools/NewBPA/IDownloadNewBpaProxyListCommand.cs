/*
 * A disposable command type named for downloading the new Bpa proxy list; it adds no members.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools.NewBPA
{
	public interface IDownloadNewBpaProxyListCommand : IDisposable, IMobileCommand
	{
	}
}
