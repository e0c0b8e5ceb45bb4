using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.Server {
  public class ServerProxyListMemento: IProxyListMemento {
    public List<ServerProxyInfoMemento> Proxies { get; set; } = new List<ServerProxyInfoMemento> ();
  }

  public class ServerProxyListMementoMap: ClassMap<ServerProxyListMemento> {
    public ServerProxyListMementoMap () {
      // The setter replaces the whole list rather than adding to the default empty one.
      MapAsCollection ("Proxies", memento => memento.Proxies, (memento, proxies) => memento.Proxies = proxies);
    }
  }
}
