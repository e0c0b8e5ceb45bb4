/*
 * Guards against sending a request over the wrong connection during test runs by classifying each
 * request by the namespace of its runtime type. A namespace starting with one of the five prefixes
 * below marks a cID request, and every other request belongs on the CServer connection. Both
 * checks return at once unless test tools are enabled, so in normal runs nothing is reported here.
 */
using System;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Exceptions;

namespace Mobile.Infrastructure.Server.TestInstrumentation
{
    public static class TestToolsRequestValidator
    {
        /// <summary>
        /// Matching is by prefix, so nested namespaces such as Core.Protobuf.Blotter.Orders match
        /// too.
        /// </summary>
        private const string CopyNamespacePattern = "Core.Protobuf.JavaMirror";
        private const string CidNamespacePattern = "Core.Protobuf.CId";
        private const string BlotterNamespacePattern = "Core.Protobuf.Blotter";
        private const string SocialNamespacePattern = "Core.Protobuf.Social";
        private const string DataStoreNamespacePattern = "Core.Protobuf.DataStore";

        public static void VerifyCServerRequest(object request)
        {
            if (!TestTools.AreEnabled)
            {
                return;
            }

            if (IsCidRequest(request))
            {
                throw new FailOnlyIfTestToolsEnabledException("It is not valid request for CServer connection. Use another connection.");
            }
        }

        public static void VerifyCidRequest(object request)
        {
            if (!TestTools.AreEnabled)
            {
                return;
            }

            if (!IsCidRequest(request))
            {
                throw new FailOnlyIfTestToolsEnabledException("It is not valid request for cID connection. Use another connection.");
            }
        }

        /// <summary>
        /// Ignores case under the current culture; for example, a type in
        /// Core.Protobuf.Server.Common matches no prefix and gives false, and a type with no
        /// namespace also gives false.
        /// </summary>
        private static bool IsCidRequest(object request)
        {
            string? protoRequestNamespace = request.GetType().Namespace;

            return protoRequestNamespace != null
                && protoRequestNamespace.Length > 0
                && (protoRequestNamespace.StartsWith(CidNamespacePattern, StringComparison.CurrentCultureIgnoreCase)
                    || protoRequestNamespace.StartsWith(BlotterNamespacePattern, StringComparison.CurrentCultureIgnoreCase)
                    || protoRequestNamespace.StartsWith(CopyNamespacePattern, StringComparison.CurrentCultureIgnoreCase)
                    || protoRequestNamespace.StartsWith(SocialNamespacePattern, StringComparison.CurrentCultureIgnoreCase)
                    || protoRequestNamespace.StartsWith(DataStoreNamespacePattern, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
