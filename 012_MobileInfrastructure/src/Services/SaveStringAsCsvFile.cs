using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Core.Tools.Threading.Dispatcher;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace Mobile.Infrastructure.Services
{
	/// <summary>
	/// Writes the CSV text to "fileName.csv" in the app's cache folder, replacing an earlier file of
	/// that name, and opens it in an app that views CSV files. Failures are logged; the task never faults.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(ISaveStringAsCsvFile))]
	public class SaveStringAsCsvFile : ISaveStringAsCsvFile
	{
		private const string CsvExtension = ".csv";
		private const string CsvContentType = "text/csv";

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SaveStringAsCsvFile));

		private readonly IFileService _fileService;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public SaveStringAsCsvFile(IFileService fileService, IUIThreadDispatcher uiThreadDispatcher)
		{
			_fileService = fileService;
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public async Task SaveAndOpen(string data, string fileName)
		{
			try
			{
				var name = string.IsNullOrWhiteSpace(fileName) ? "data" : fileName;
				if (!name.EndsWith(CsvExtension, StringComparison.OrdinalIgnoreCase))
				{
					name += CsvExtension;
				}

				var path = Path.Combine(FileSystem.CacheDirectory, name);
				await _fileService.WriteAllTextAsync(path, data ?? string.Empty, CancellationToken.None);

				await _uiThreadDispatcher.ExecuteAsync(
					() => Launcher.OpenAsync(new OpenFileRequest(name, new ReadOnlyFile(path, CsvContentType))),
					nameof(SaveStringAsCsvFile));
			}
			catch (Exception exception)
			{
				_logger.Warn(exception, "Error during saving or opening csv file");
			}
		}
	}
}
