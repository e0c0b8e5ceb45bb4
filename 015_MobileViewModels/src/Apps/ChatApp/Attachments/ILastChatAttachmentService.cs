/*
 * Holds the last chosen chat attachment, settable and nullable, with a Changed event, and reports
 * compression status through its base interface.
 */
using System;
using Mobile.Domain.Services.Files;
using Mobile.ViewModels.Services.Files.Compressors;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface ILastChatAttachmentService : ICompressingStatusProvider
{
    IFile? LastAttachment { get; set; }

    event Action Changed;
}
