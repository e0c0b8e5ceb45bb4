/*
 * Tests the chat's attach command and the attachment status service. A stub file adapter hands out
 * queued files one per run, and a fake dialog service records each message box. The command is
 * built through its factory with a real last-attachment service, so each run's result can be read
 * from that service. The first run picks a file one byte over the limit and is refused; the second
 * run picks a small file, which is attached. A separate test marks a download as in progress and
 * reads its status back.
 */
using Mobile.Domain.Async;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services.Files;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.ChatApp.Attachments;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Files.Compressors;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The chat's attach command: a picked file over the 10 MB limit is refused with its message and the draft keeps no
/// attachment; a picked file within it becomes the chat's last attachment. An attachment being downloaded reads as
/// downloading.
/// </summary>
public class ChatAttachmentTests
{
    [Fact]
    public async Task A_picked_file_becomes_the_attachment_unless_it_is_over_the_limit()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("IsMainThread", true));
        // 10485761 bytes is 10 × 1024 × 1024 + 1, one byte over the limit; the second file is 2048
        // bytes.
        var picked = new Queue<IFile>([new Domain.Services.Files.File("statement.pdf", new byte[10485761]), new Domain.Services.Files.File("receipt.pdf", new byte[2048])]);
        var adapter = Stub.Of<IFileAdapter>(("IsAvailable", true), ("IsInitialized", true),
            ("GetAsync", (Func<object[], object>)(_ => Task.FromResult(picked.Dequeue()))));
        var shown = new List<string>();
        var dialogs = Stub.Of<IDialogService>(("ShowMessageBoxAsync", (Func<object[], object>)(args => { shown.Add($"{args[0]}: {args[1]}"); return Task.CompletedTask; })));
        // The compression stub returns null, yet the attached data keeps its 2048 picked bytes.
        var notPictures = Stub.Of<ICompressImageService>(("CompressAsync", Task.FromResult<byte[]>(null)));
        var lastAttachment = new LastChatAttachmentService();
        var succeeded = 0;
        // The factory's delegate builds each command around the shared last-attachment service and
        // dialog recorder.
        var factory = new ChatAttachmentCommandFactory((a, c, onSucceed) =>
            new ChatAttachmentCommand(a, c, onSucceed, lastAttachment, dialogs, new BusyAsyncOperationFactory(new BusyAsyncOperationWithParameterFactory())));
        var attach = factory.Create(adapter, new ImageFileCompressor(notPictures), () => succeeded++);

        // The first run dequeues the oversized file, shows one error and attaches nothing.
        await ((Commands.Async.IAsyncMobileCommand)attach).ExecuteAsync();
        Assert.Equal([$"{MobileStrings.Error}: The file size exceeds 10MB"], shown);
        Assert.Null(lastAttachment.LastAttachment);

        // The second run dequeues the small file, calls the success callback once and shows no
        // further message.
        await ((Commands.Async.IAsyncMobileCommand)attach).ExecuteAsync();
        Assert.Equal("receipt.pdf", lastAttachment.LastAttachment?.Name);
        Assert.Equal(2048, lastAttachment.LastAttachment?.Data.Length);
        Assert.Equal(1, succeeded);
        Assert.Single(shown);
    }

    [Fact]
    public void An_attachment_being_downloaded_reads_as_downloading()
    {
        var statuses = new Mobile.Infrastructure.CId.Chat.ChatAttachmentStatusService(Stub.Of<IChatAttachmentStorage>(), Stub.Of<IChatAttachmentFileNameProvider>());
        // Attachment 7 is marked as in progress, and its status is then read with a file name.
        statuses.UpdateDownloadingStatus(7, AttachmentDownloadingStatus.InProgress);
        Assert.Equal(AttachmentStatus.Downloading, statuses.GetStatus(7, "chart.png"));
    }
}
