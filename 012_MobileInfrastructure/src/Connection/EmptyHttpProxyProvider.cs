/*
 * Supplies a proxy wrapper that sends every request directly. GetProxy returns the request URI
 * unchanged and IsBypassed is true for every URI.
 */
using System;
using System.Net;
using Core.Container;
using Core.Mapper;
using Mobile.Connection.Connection;

namespace Mobile.Infrastructure.Connection {
    
    public class EmptyHttpProxyProvider : IHttpProxyProvider {
        [Serializable]
        private sealed class EmptyWebProxy: IWebProxy {
            
            /// <summary>
            /// The credentials are excluded from serialization, so a deserialized instance starts
            /// with null credentials.
            /// </summary>
            [NonSerialized]
            private ICredentials _credentials;
            
            public ICredentials Credentials {
                get => _credentials;
                set => _credentials = value;
            }

            public Uri GetProxy(Uri uri) => uri;

            public bool IsBypassed(Uri uri) => true;
        }

        public IWebProxyWrapper Create() {
            // Each call wraps a new EmptyWebProxy instance.
            return new WebProxyWrapper(new EmptyWebProxy());
        }
    }
}
