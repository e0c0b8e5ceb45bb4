/*
 * Keeps the latest blotter error code for the UI to read. Server error responses that arrive
 * through the connection callback are mapped to BlotterErrorType values and stored. The stored
 * code is cleared to null whenever the connection reports NotReady or either the filter or the
 * item repository starts loading. The constructor wires all four subscriptions and Dispose removes
 * them, and both assert they run on the main thread, so one instance tracks the error state from
 * construction until disposal.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;
using Core.Protobuf.Common;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.Blotter;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using System;

namespace Mobile.Infrastructure.Blotter.Services {
    [Export(InstanceKind.Single, typeof(IBlotterErrorDaemon))]
    public class BlotterErrorDaemon : IBlotterErrorDaemon, IDisposable {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterErrorDaemon));
        private readonly IBlotterFilterRepository _blotterFilterRepository;
        private readonly IBlotterItemRepository _blotterItemRepository;
        private readonly ICIdCommunicator _cIdMainConnectionManager;
        /// <summary>
        /// Holds the current code as the int value of a BlotterErrorType, or null when no blotter
        /// error is active.
        /// </summary>
        private readonly VariableValueSource<int?> _errorCodeValueSource = new VariableValueSource<int?>();
        /// <summary>
        /// Handle returned by RegisterCallback; disposing it in Dispose stops ProtoErrorRes
        /// responses from reaching OnProtoErrorRes.
        /// </summary>
        private readonly IDisposable _errorResponseRegistration;

        public BlotterErrorDaemon(ICIdCommunicator cIdMainConnectionManager, IBlotterFilterRepository blotterFilterRepository,
            IBlotterItemRepository blotterItemRepository) {
            ThreadAssert.IsMain();
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _blotterFilterRepository = blotterFilterRepository;
            _blotterItemRepository = blotterItemRepository;

            _errorResponseRegistration = _cIdMainConnectionManager.RegisterCallback<ProtoErrorRes>(OnProtoErrorRes);
            _cIdMainConnectionManager.NotReady += OnCIdMainConnectionManagerNotReady;
            _blotterFilterRepository.IsLoadingChanged += OnBlotterFilterRepositoryIsLoadingChanged;
            _blotterItemRepository.IsLoadingChanged += OnBlotterItemRepositoryIsLoadingChanged;
        }

        public IValueSource<int?> ErrorCodeValueSource => _errorCodeValueSource;

        private void OnBlotterFilterRepositoryIsLoadingChanged() {
            // Only a change into the loading state clears the error; a change out of loading keeps
            // whatever code was set during the load.
            if (_blotterFilterRepository.IsLoading) {
                ResetError();
            }
        }

        private void OnBlotterItemRepositoryIsLoadingChanged() {
            if (_blotterItemRepository.IsLoading) {
                ResetError();
            }
        }

        private void OnCIdMainConnectionManagerNotReady() {
            ResetError();
        }

        private void ResetError() {
            _errorCodeValueSource.SetValue(null);
        }

        private void OnProtoErrorRes(ProtoErrorRes protoErrorRes, string cmdId) {
            int? newErrorCode = GetErrorCode(protoErrorRes);
            // Unmapped errors return here without touching the stored value, so an earlier blotter
            // error stays visible after an unrelated failure.
            if (newErrorCode == null) {
                return;
            }
            _errorCodeValueSource.SetValue(newErrorCode);
            _logger.Info($"Error code is set to {newErrorCode}");
        }

        private int? GetErrorCode(ProtoErrorRes protoErrorRes) {
            switch (protoErrorRes.ErrorCode) {
                case "BLOTTER_CONNECTION_IS_NOT_POSSIBLE":
                    return (int) BlotterErrorType.CannotConnectToBlotter;
                // CANT_ROUTE_REQUEST is mapped only when its description matches this text
                // exactly; with any other description it falls to the default and is ignored.
                case "CANT_ROUTE_REQUEST" when protoErrorRes.Description == "No connection to BT":
                    return (int) BlotterErrorType.NoConnectionToBe;
                case "BLOTTER_CLIENT_NOT_AUTHENTICATED":
                    return (int)BlotterErrorType.InvalidLogin;
                case "BLOTTER_OPERATION_NOT_ALLOWED":
                    return (int)BlotterErrorType.ContactSupport;
                case "BLOTTER_FILTER_NOT_FOUND":
                    return (int)BlotterErrorType.FilterNotFound;
                case "BLOTTER_INCORRECT_PARAMETER":
                    return (int)BlotterErrorType.IncorrectParameter;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unsubscribes the three events before releasing the callback registration, so after this
        /// call no handler here can set or reset the code.
        /// </summary>
        public void Dispose() {
            ThreadAssert.IsMain();
            _cIdMainConnectionManager.NotReady -= OnCIdMainConnectionManagerNotReady;
            _blotterFilterRepository.IsLoadingChanged -= OnBlotterFilterRepositoryIsLoadingChanged;
            _blotterItemRepository.IsLoadingChanged -= OnBlotterItemRepositoryIsLoadingChanged;

            _errorResponseRegistration.Dispose();
        }
    }
}
