/*
 * Keeps one shared record of the latest chat attachment and a processing flag, and notifies
 * listeners through events when either changes.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Services.Files;
using Mobile.ViewModels.Services.Files.Compressors;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

[Export(InstanceKind.Singleton, typeof(ILastChatAttachmentService))]
public class LastChatAttachmentService : ILastChatAttachmentService, ICompressingStatusProvider
{
	private bool _isProcessing;
	
	public IFile? LastAttachment
	{
		get => _lastAttachment;
		set
		{
			_lastAttachment = value;
			// Raised on every assignment, even when the same file is set again.
			Changed.Raise();
		}
	}
	
	public bool IsProcessing
	{
		get => _isProcessing;
		set
		{
			// Skipping equal values means IsProcessingChanged fires only on a real transition.
			if (_isProcessing == value)
				return;
			
			_isProcessing = value;
			IsProcessingChanged.Raise();
		}
	}
	
	public event Action? Changed;
	public event Action? IsProcessingChanged;
	
	private IFile? _lastAttachment;
}
