/*
 * Defines the persisted shape of the server proxy list and the mapper class maps that read and
 * write it. ServerProxyListMemento holds a list of ServerProxyInfoMemento entries. Each entry is
 * mapped with its address, names, force-IP flag and priority, plus a nested collection of
 * environment entries that ProxyEnvironmentMementoMap maps.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.Server {
  public class ServerProxyListMemento: IProxyListMemento {
    /// <summary>
    /// Starts as an empty list, so a fresh memento has no proxies rather than a null list.
    /// </summary>
    public List<ServerProxyInfoMemento> Proxies { get; set; } = new List<ServerProxyInfoMemento> ();
  }

  public class ServerProxyListMementoMap: ClassMap<ServerProxyListMemento> {
    public ServerProxyListMementoMap () {
      // The key is the literal "Proxies", which matches the property name; MapAsCollection is used
      // because the value is a list of nested mapped entries.
      MapAsCollection ("Proxies", memento => memento.Proxies, (memento, proxies) => memento.Proxies = proxies);
    }
  }

  /// <summary>
  /// The entries of both proxy list mementos (server and CId).
  /// </summary>
  public class ServerProxyInfoMementoMap: ClassMap<ServerProxyInfoMemento> {
    public ServerProxyInfoMementoMap () {
      // Keys come from nameof, so renaming a memento property also renames its mapped key.
      Map (nameof (ServerProxyInfoMemento.ServerIpAddress), memento => memento.ServerIpAddress, (memento, value) => memento.ServerIpAddress = value);
      Map (nameof (ServerProxyInfoMemento.FriendlyName), memento => memento.FriendlyName, (memento, value) => memento.FriendlyName = value);
      Map (nameof (ServerProxyInfoMemento.HostName), memento => memento.HostName, (memento, value) => memento.HostName = value);
      Map (nameof (ServerProxyInfoMemento.ForceIp), memento => memento.ForceIp, (memento, value) => memento.ForceIp = value);
      Map (nameof (ServerProxyInfoMemento.Priority), memento => memento.Priority, (memento, value) => memento.Priority = value);
      MapAsCollection (nameof (ServerProxyInfoMemento.ProxyEnvironments), memento => memento.ProxyEnvironments, (memento, value) => memento.ProxyEnvironments = value);
    }
  }

  public class ProxyEnvironmentMementoMap: ClassMap<ProxyEnvironmentMemento> {
    public ProxyEnvironmentMementoMap () {
      Map (nameof (ProxyEnvironmentMemento.EnvironmentType), memento => memento.EnvironmentType, (memento, value) => memento.EnvironmentType = value);
      Map (nameof (ProxyEnvironmentMemento.EnvironmentName), memento => memento.EnvironmentName, (memento, value) => memento.EnvironmentName = value);
    }
  }
}
