/*
 * Reports the current state of a chat attachment and tells listeners, by attachment id, when that
 * state may have changed. Upload and download progress are held in two in-memory dictionaries
 * filled through the updater methods. GetStatus checks the upload entry first and then the
 * download entry, and only when both convert to null does it fall back to whether the attachment's
 * file exists in local storage. Every update and every Refresh raises Changed with the id, so
 * subscribers call GetStatus again.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Chat.Attachments.Extensions;
using Mobile.ViewModels.Apps.ChatApp.Attachments;

namespace Mobile.Infrastructure.CId.Chat
{
    [Export(typeof(IChatAttachmentStatusProvider))]
    [Export(typeof(IChatAttachmentStatusUpdater))]
    public class ChatAttachmentStatusService : IChatAttachmentStatusProvider, IChatAttachmentStatusUpdater
    {
        private readonly IChatAttachmentFileNameProvider _chatAttachmentFileNameProvider;
        private readonly IChatAttachmentStorage _chatAttachmentStorage;
        /// <summary>
        /// Keyed by attachment id; an update overwrites the previous entry for that id instead of
        /// adding a second one.
        /// </summary>
        private readonly IDictionary<long, AttachmentDownloadingStatus> _downloadingFilesStatuses = new Dictionary<long, AttachmentDownloadingStatus>();
        private readonly IDictionary<long, AttachmentUploadingStatus> _uploadingFilesStatuses = new Dictionary<long, AttachmentUploadingStatus>();

        public ChatAttachmentStatusService(IChatAttachmentStorage chatAttachmentStorage, IChatAttachmentFileNameProvider chatAttachmentFileNameProvider)
        {
            _chatAttachmentStorage = chatAttachmentStorage;
            _chatAttachmentFileNameProvider = chatAttachmentFileNameProvider;
        }

        /// <summary>
        /// Example: an id that has an upload entry converting to a status, and also a download
        /// entry, reports the upload-derived status. With neither entry, a file found under the
        /// provider's file name yields Downloaded; otherwise the result is None.
        /// </summary>
        public AttachmentStatus GetStatus(long attachmentId, string attachmentName)
        {
            AttachmentStatus? uploadingStatus = GetAttachmentUploadingStatus(attachmentId).ToAttachmentStatus();
            if (uploadingStatus != null)
            {
                return uploadingStatus.Value;
            }

            AttachmentStatus? downloadingStatus = GetAttachmentDownloadingStatus(attachmentId).ToAttachmentStatus();
            if (downloadingStatus != null)
            {
                return downloadingStatus.Value;
            }

            string localFileName = _chatAttachmentFileNameProvider.GetFileName(attachmentId, attachmentName);
            bool isFileExists = _chatAttachmentStorage.FileExists(localFileName);
            return isFileExists ? AttachmentStatus.Downloaded : AttachmentStatus.None;
        }

        public event Action<long> Changed;

        public void UpdateUploadingStatus(long fileId, AttachmentUploadingStatus attachmentUploadingStatus)
        {
            _uploadingFilesStatuses[fileId] = attachmentUploadingStatus;
            Changed.Raise(fileId);
        }

        public void UpdateDownloadingStatus(long fileId, AttachmentDownloadingStatus attachmentDownloadingStatus)
        {
            _downloadingFilesStatuses[fileId] = attachmentDownloadingStatus;
            Changed.Raise(fileId);
        }

        /// <summary>
        /// Raises Changed without touching stored state, so listeners re-evaluate GetStatus, for
        /// example to pick up a file that now exists on disk.
        /// </summary>
        public void Refresh(long fileId)
        {
            Changed.Raise(fileId);
        }

        /// <summary>
        /// An id that was never updated reads as None, which then goes through ToAttachmentStatus
        /// like any stored value.
        /// </summary>
        private AttachmentUploadingStatus GetAttachmentUploadingStatus(long fileId)
        {
            if (_uploadingFilesStatuses.ContainsKey(fileId))
            {
                return _uploadingFilesStatuses[fileId];
            }

            return AttachmentUploadingStatus.None;
        }

        private AttachmentDownloadingStatus GetAttachmentDownloadingStatus(long fileId)
        {
            if (_downloadingFilesStatuses.ContainsKey(fileId))
            {
                return _downloadingFilesStatuses[fileId];
            }

            return AttachmentDownloadingStatus.None;
        }
    }
}
