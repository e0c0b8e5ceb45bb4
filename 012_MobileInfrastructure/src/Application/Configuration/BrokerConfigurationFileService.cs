/*
 * Keeps a broker configuration cache as one JSON file, brokerConfigurationCache.json, in a folder
 * supplied by the settings folder service. LoadFromFileAsync and StoreAsync both get the path from
 * GetFilePath, and both stop when it is null. Loading reads the text, passes it to the translation
 * service and returns that service's configurations and errors as a pair. Inside the try block,
 * any exception becomes an empty list plus the exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.FileManagement;

namespace Mobile.Infrastructure.Application.Configuration
{	/// <inheritdoc cref="IBrokerConfigurationFileService"/>
	[Export(typeof(IBrokerConfigurationFileService))]
	public sealed class BrokerConfigurationFileService : IBrokerConfigurationFileService
	{	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BrokerConfigurationFileService));

		private static readonly IReadOnlyCollection<string> _fileNotExistsError = new[] { "File does not exist" };

		private readonly IApplicationSettingsFolderPathService _applicationSettingsFolderPathService;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IDeserializeAndTranslateBrokerConfigurationJsonService _deserializeAndTranslateBrokerConfigurationJsonService;

		private readonly IFileService _fileService;

		public BrokerConfigurationFileService(
			IApplicationSettingsFolderPathService applicationSettingsFolderPathService,
			IDeserializeAndTranslateBrokerConfigurationJsonService deserializeAndTranslateBrokerConfigurationJsonService,
			IFileService fileService,
			IBuildConfiguration buildConfiguration) {
			_applicationSettingsFolderPathService = applicationSettingsFolderPathService;
			_deserializeAndTranslateBrokerConfigurationJsonService = deserializeAndTranslateBrokerConfigurationJsonService;
			_fileService = fileService;
			_buildConfiguration = buildConfiguration;
		}

		/// <inheritdoc/>
		public async Task<(IReadOnlyCollection<IBrokerConfiguration>, IReadOnlyCollection<string>)> LoadFromFileAsync(IPublicCancellationToken publicCancellationToken) {
			try {
				var filePath = GetFilePath();

				// A missing folder and a missing file are reported the same way: an empty list and
				// the shared one-message error list, not an exception.
				if (filePath == null || !_fileService.FileExists(filePath))
					return (ArraySegment<IBrokerConfiguration>.Empty, _fileNotExistsError);

				var file = await _fileService.ReadAllTextAsync(filePath, publicCancellationToken.SystemThreadingToken);

				// The flag given to the translator is true only when the build configuration
				// implements IDroidBuildConfiguration.
				var (brokerConfigurations, errors) = await _deserializeAndTranslateBrokerConfigurationJsonService.TranslateAsync(file, _buildConfiguration is IDroidBuildConfiguration);

				return (brokerConfigurations, errors);
			}
			catch (Exception e) {
				_logger.Info(e);
				_logger.DevError(@"Please recheck, possibly everything is ok and we can remove this report");

				// Each failure gets a new list that holds only the exception's message.
				return (ArraySegment<IBrokerConfiguration>.Empty, new List<string> { e.Message });
			}
		}

		/// <inheritdoc/>
		public Task StoreAsync(string json) {
			var filePath = GetFilePath();

			// Without a folder nothing is written; the method logs a warning and returns a
			// completed task instead of failing.
			if (filePath == null) {
				_logger.Warn(@"Failed to get file path when storing broker configuration.");

				return Task.CompletedTask;
			}

			// The JSON is written as UTF-8 bytes to the same path the loader reads, so the next
			// load translates what was stored here.
			return _fileService.WriteAllBytesAsync(filePath, Encoding.UTF8.GetBytes(json));
		}

		private string? GetFilePath() {
			var brokerConfigurationFolder = _applicationSettingsFolderPathService.GetOrCreateBrokerConfigurationFolder();

			if (brokerConfigurationFolder == null)
				return null;

			var file = Path.Combine(brokerConfigurationFolder, "brokerConfigurationCache.json");

			return file;
		}
	}
}
