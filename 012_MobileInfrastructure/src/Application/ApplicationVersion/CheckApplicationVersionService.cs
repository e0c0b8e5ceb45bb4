/*
 * Asks the server, over a given connection, for the lowest application version allowed for this
 * build's application id, and turns the answer into a three-way result. CheckAsync sends the
 * request and then hands the comparison of that version with the build's display version to
 * IApplicationVersionComparer.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.Connection.Tasks;
using Mobile.Infrastructure.Server.Application.ApplicationVersion;
using Mobile.Infrastructure.Server.Connection.CId.Promises;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{

    [Export(InstanceKind.SingleInstance, typeof(ICheckApplicationVersionService))]
    public sealed class CheckApplicationVersionService : ICheckApplicationVersionService
    {
        public CheckApplicationVersionService(
            IApplicationVersionComparer applicationVersionComparer,
            IBuildConfiguration buildConfiguration,
            IApplicationVersionCheckIdProvider applicationVersionCheckIdProvider)
        {
            _applicationVersionComparer = applicationVersionComparer;
            _buildConfiguration = buildConfiguration;
            _applicationVersionCheckIdProvider = applicationVersionCheckIdProvider;
        }

        public async Task<CheckApplicationVersionResult> CheckAsync(
            ICIdConnection connection,
            IPublicCancellationToken token)
        {
            var request = new ProtoCIDAllowedApplicationVersionReq
            {
                ApplicationId = _applicationVersionCheckIdProvider.ApplicationId
            };

            // The token is passed with the request, and a response that did not succeed maps to
            // Failed rather than to an unacceptable version.
            var result = await connection.SendRequestAsTask<ProtoCIDAllowedApplicationVersionRes>(request, token);

            if (result.Succeed)
            {
                var allowedVersion = result.Response.ApplicationVersion;

                // An empty or null allowed version means the server sets no restriction, so the
                // check passes without any comparison.
                if (string.IsNullOrEmpty(allowedVersion))
                {
                    return CheckApplicationVersionResult.Successful;
                }

                var currentVersion = _buildConfiguration.DisplayNameVersion;

                // The comparer returns true when the current version is equal or newer, or when
                // either string fails to parse. For example, current 4.2.0 with allowed 4.3 gives
                // VersionUnacceptable.
                return _applicationVersionComparer.CheckApplicationVersion(currentVersion, allowedVersion)
                  ? CheckApplicationVersionResult.Successful
                  : CheckApplicationVersionResult.VersionUnacceptable;
            }

            return CheckApplicationVersionResult.Failed;
        }

        private readonly IApplicationVersionCheckIdProvider _applicationVersionCheckIdProvider;
        private readonly IApplicationVersionComparer _applicationVersionComparer;
        private readonly IBuildConfiguration _buildConfiguration;
    }
}
