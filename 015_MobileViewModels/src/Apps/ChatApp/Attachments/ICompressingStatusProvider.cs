/*
 * Declares shared attachment state: the last picked file and a processing flag, each with its own
 * change event.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Services.Files;
using Mobile.ViewModels.Services.Files.Compressors;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface ICompressingStatusProvider
{
	IFile? LastAttachment { get; set; }
	bool IsProcessing { get; set; }
	event Action? Changed;
	event Action? IsProcessingChanged;
}
