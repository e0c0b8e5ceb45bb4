using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.TestTools.NewBPA
{
	public interface IDownloadNewBpaProxyListCommand : IDisposable
	{
	}
}
