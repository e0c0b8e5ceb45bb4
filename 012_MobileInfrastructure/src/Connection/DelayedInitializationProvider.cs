/*
 * Reports ready only after Initialize is called on the main thread. Once set, IsReady stays true,
 * and repeated calls set it again.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Connection {
    
    [Export(typeof(IDelayedInitializationProvider))]
    public sealed class DelayedInitializationProvider: ReadyStatusProviderBase, IDelayedInitializationProvider {
        
        public void Initialize() {
            ThreadAssert.IsMain();
            IsReady = true;
        }
    }
}
