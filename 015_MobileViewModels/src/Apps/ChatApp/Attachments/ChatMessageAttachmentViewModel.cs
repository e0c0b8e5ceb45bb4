/*
 * Builds the attachment part of a chat row once from the message, then tracks its status. A
 * private value source asks the status provider for this attachment's status, and it invalidates
 * only when the provider reports this attachment's id. The thread-safe wrapper then raises
 * ValueSourceInvalidated, which re-evaluates whether the open command may run. Opening asks
 * storage for a local path and hands its file URI to the external browser.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Chat;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// The attachment of a message in the chat list: its name, "name (size)" and its status (from the
/// status provider, followed as it changes). Once the file is on the device the command opens it.
/// No progress is reported and no preview is made: the server sends the file with the message.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChatMessageAttachmentViewModel))]
public sealed class ChatMessageAttachmentViewModel : ViewModel, IChatMessageAttachmentViewModel
{
	private readonly StatusValueSource _statusValueSource;
	private readonly IChatAttachmentStorage _chatAttachmentStorage;
	private readonly IBrowserService _browserService;
	private readonly string _fileName;

	public ChatMessageAttachmentViewModel(IChatMessage message, IChatAttachmentInfoFormatter chatAttachmentInfoFormatter,
		IChatAttachmentStatusProvider chatAttachmentStatusProvider, IChatAttachmentFileNameProvider chatAttachmentFileNameProvider,
		IChatAttachmentStorage chatAttachmentStorage, IBrowserService browserService,
		IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
	{
		// The message must carry an attachment; rows create this view model only for messages
		// whose Attachment is not null.
		var attachment = message.Attachment!;
		Name = attachment.Name;
		Info = chatAttachmentInfoFormatter.Format(attachment.Name, attachment.Size);
		// The local file name is derived once from id and name and reused by every open.
		_fileName = chatAttachmentFileNameProvider.GetFileName(attachment.Id, attachment.Name);
		_chatAttachmentStorage = chatAttachmentStorage;
		_browserService = browserService;
		_statusValueSource = new StatusValueSource(attachment, chatAttachmentStatusProvider);
		Status = threadSafeValueSourceViewModelFactory.Create(_statusValueSource);
		AttachmentCommand = asyncMobileRelayCommandFactory.Create(OpenAsync, () => Status.Value == AttachmentStatus.Downloaded);
		// Without this, the command would stay disabled after the download finishes until
		// something else re-queried it.
		Status.ValueSourceInvalidated += AttachmentCommand.RaiseCanExecuteChanged;
	}

	public string Name { get; }

	public string Info { get; }

	public int? ProgressInPercent => null;

	public IAsyncMobileCommand AttachmentCommand { get; }

	public IThreadSafeValueSourceViewModel<AttachmentStatus?> Status { get; }

	public IChatMessageAttachmentImagePreviewViewModel? ImagePreviewViewModel => null;

	private async Task OpenAsync()
	{
		var path = await _chatAttachmentStorage.PrepareFileToOpen(_fileName);
		await _browserService.OpenExternalBrowser(new Uri(path).AbsoluteUri);
	}

	public override void Dispose()
	{
		// The handler is detached before the command is disposed, and the value source is disposed
		// after the wrapper built on it.
		Status.ValueSourceInvalidated -= AttachmentCommand.RaiseCanExecuteChanged;
		AttachmentCommand.Dispose();
		Status.Dispose();
		_statusValueSource.Dispose();
		base.Dispose();
	}

	private sealed class StatusValueSource : ValueSourcePerDependency<AttachmentStatus?>
	{
		private readonly IChatMessageAttachment _attachment;
		private readonly IChatAttachmentStatusProvider _statusProvider;

		public StatusValueSource(IChatMessageAttachment attachment, IChatAttachmentStatusProvider statusProvider)
		{
			_attachment = attachment;
			_statusProvider = statusProvider;
			_statusProvider.Changed += OnChanged;
		}

		protected override AttachmentStatus? CalculateValue() => _statusProvider.GetStatus(_attachment.Id, _attachment.Name);

		private void OnChanged(long attachmentId)
		{
			// Events for other attachments are ignored, so this row is not recomputed when another
			// attachment changes.
			if (attachmentId == _attachment.Id)
			{
				Invalidate();
			}
		}

		public override void Dispose()
		{
			_statusProvider.Changed -= OnChanged;
			base.Dispose();
		}
	}
}
