/*
 * Binds one chat row to its IChatMessageViewModel when the chat list creates the holder. The
 * sender line is filled only for broker view models and shown only when the domain message says
 * the broker sent it. The attachment lines appear only when there is an attachment.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Chat;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.ChatApp;

namespace Mobile.Droid.miriNex.Views.Apps.ChatApp
{
    /// <summary>
    /// One chat message: who sent it (the broker's name for the broker's messages), its text, its
    /// time, and the attached file's name and size when there is one.
    /// </summary>
    public class ChatMessageViewHolder : BaseRecyclerViewHolder<IChatMessageViewModel>
    {
        private TextView SenderTextView => FindViewById<TextView>(Resource.Id.chatMessageSenderTextView);
        private TextView TextTextView => FindViewById<TextView>(Resource.Id.chatMessageTextView);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.chatMessageTimeTextView);
        private TextView AttachmentNameTextView => FindViewById<TextView>(Resource.Id.chatMessageAttachmentNameTextView);
        private TextView AttachmentInfoTextView => FindViewById<TextView>(Resource.Id.chatMessageAttachmentInfoTextView);

        public ChatMessageViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IChatMessageViewModel>, IChatMessageViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Binding to the whole view model lets the converter check its runtime type. Any view
            // model that is not an IBrokerChatMessageViewModel yields an empty sender text.
            bindingSet.BindText(SenderTextView, vm => vm, vm => vm is IBrokerChatMessageViewModel broker ? broker.BrokerName : string.Empty)
                .BindVisibility(SenderTextView, vm => vm.Message.Sender, sender => sender == ChatMessageSender.Broker)
                .BindText(TextTextView, vm => vm.Message.Text)
                .BindText(TimeTextView, vm => vm.CreateTimestamp, time => time.ToString("g"))
                .BindText(AttachmentNameTextView, vm => vm.AttachmentViewModel.Name)
                .BindText(AttachmentInfoTextView, vm => vm.AttachmentViewModel.Info)
                .BindVisibility(AttachmentNameTextView, vm => vm.AttachmentViewModel, attachment => attachment != null)
                .BindVisibility(AttachmentInfoTextView, vm => vm.AttachmentViewModel, attachment => attachment != null);
        }
    }
}
