/*
 * Runs the attach flow as a busy-tracked command. It initializes the file adapter if needed and
 * picks a file. It compresses the file while the shared attachment service reports processing. It
 * then either shows the size error, or stores the result and runs the caller's callback. The
 * factory lets a screen supply only the source, the compressor and that callback.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Services.Files;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Files.Compressors;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// Picks a file from its source, compresses it and makes it the chat's last attachment. A file
/// larger than its limit is refused with a message; a cancelled pick does nothing.
/// </summary>
public sealed class ChatAttachmentCommand : AsyncMobileCommandWithBusyBase, IChatAttachmentCommand
{
	/// <summary>
	/// Integer division drops the remainder, so a 15,000,000-byte limit is shown as 14 MB.
	/// </summary>
	private const int BytesInMegabyte = 1024 * 1024;

	private readonly IFileAdapter _adapter;
	private readonly IFileCompressor _compressor;
	private readonly Action _actionOnSucceed;
	private readonly ILastChatAttachmentService _lastChatAttachmentService;
	private readonly IDialogService _dialogService;

	public ChatAttachmentCommand(IFileAdapter adapter, IFileCompressor compressor, Action actionOnSucceed,
		ILastChatAttachmentService lastChatAttachmentService, IDialogService dialogService, IBusyAsyncOperationFactory busyAsyncOperationFactory)
		: base(busyAsyncOperationFactory)
	{
		_adapter = adapter;
		_compressor = compressor;
		_actionOnSucceed = actionOnSucceed;
		_lastChatAttachmentService = lastChatAttachmentService;
		_dialogService = dialogService;
	}

	protected override bool CanExecuteImpl() => _adapter.IsAvailable;

	protected override async Task ExecuteImpl()
	{
		if (!_adapter.IsInitialized)
		{
			await _adapter.Initialize(PublicCancellationToken.None);
		}

		var file = await _adapter.GetAsync(PublicCancellationToken.None);
		if (file is null)
		{
			return;
		}

		_lastChatAttachmentService.IsProcessing = true;
		try
		{
			file = await _compressor.CompressAsync(file);
		}
		finally
		{
			// In finally, so a failing compression cannot leave the flag set and the chat's attach
			// button hidden.
			_lastChatAttachmentService.IsProcessing = false;
		}

		// Checked on the compressed file, so only a file still over its limit after compression is
		// refused.
		if (file.IsMaxFileSizeExceeded)
		{
			await _dialogService.ShowMessageBoxAsync(MobileStrings.Error,
				string.Format(MobileStrings.TheFileSizeExceeds_0_Mb, file.MaxFileSizeInBytes / BytesInMegabyte), MobileStrings.OK);
			return;
		}

		// The chat screen builds its draft attachment from this value; the callback runs only
		// after it is set.
		_lastChatAttachmentService.LastAttachment = file;
		_actionOnSucceed();
	}
}

[Export(InstanceKind.Singleton, typeof(IChatAttachmentCommandFactory))]
public sealed class ChatAttachmentCommandFactory : IChatAttachmentCommandFactory
{
	/// <summary>
	/// Takes the three per-use arguments; the command's remaining constructor dependencies are
	/// supplied by whatever builds this delegate.
	/// </summary>
	private readonly Func<IFileAdapter, IFileCompressor, Action, ChatAttachmentCommand> _commandFactory;

	public ChatAttachmentCommandFactory(Func<IFileAdapter, IFileCompressor, Action, ChatAttachmentCommand> commandFactory)
	{
		_commandFactory = commandFactory;
	}

	public IChatAttachmentCommand Create(IFileAdapter adapter, IFileCompressor compressor, Action actionOnSucceed) =>
		_commandFactory(adapter, compressor, actionOnSucceed);
}
