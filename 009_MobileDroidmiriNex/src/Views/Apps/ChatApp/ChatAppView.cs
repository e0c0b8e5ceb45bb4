/*
 * Sets up the message list once the layout exists, then binds the list, draft, attachment and send
 * controls to IChatAppViewModel. OnLayoutCreated sets the list's template selector, view holder
 * and reversed layout, and CreateBindings then feeds it items. Scrolling flows one way, from the
 * view model's IndexToScroll into ScrollTo. LastShownItemIndex flows the other way, from the
 * fragment to the view model.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels.Apps.ChatApp;

namespace Mobile.Droid.miriNex.Views.Apps.ChatApp
{
    /// <summary>
    /// The support chat: the messages (newest at the bottom, as the list is newest first and laid out
    /// reversed), the draft's text, its attachment with a discard button, and the attach and send
    /// buttons. The list scrolls to the index the view model asks for, and the last row shown is
    /// written back so older messages load near the top.
    /// </summary>
    public class ChatAppView : LastShownItemFullScreenFragment<IChatAppViewModel>
    {
        protected override int LayoutId => Resource.Layout.chat_app_view;

        /// <summary>
        /// Each widget property looks its view up on every access instead of caching it.
        /// </summary>
        private DecoratedRecyclerView MessagesRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.chatMessagesRecyclerView);
        /// <summary>
        /// Gives the base fragment the message list as its item list.
        /// </summary>
        protected override RecyclerView ItemsRecyclerView => MessagesRecyclerView;
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.chatProgressBar);
        private EditText DraftEditText => FindViewById<EditText>(Resource.Id.chatDraftEditText);
        private ImageButton AttachButton => FindViewById<ImageButton>(Resource.Id.chatAttachButton);
        private ImageButton SendButton => FindViewById<ImageButton>(Resource.Id.chatSendButton);
        private View AttachmentContainer => FindViewById<View>(Resource.Id.chatAttachmentContainer);
        private TextView AttachmentNameTextView => FindViewById<TextView>(Resource.Id.chatAttachmentNameTextView);
        private TextView AttachmentInfoTextView => FindViewById<TextView>(Resource.Id.chatAttachmentInfoTextView);
        private ImageButton DiscardAttachmentButton => FindViewById<ImageButton>(Resource.Id.chatDiscardAttachmentButton);
        private SmallProgressBar AttachmentProgressBar => FindViewById<SmallProgressBar>(Resource.Id.chatAttachmentProgressBar);
        private SmallProgressBar SendingProgressBar => FindViewById<SmallProgressBar>(Resource.Id.chatSendingProgressBar);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Every message uses the same row layout, so a default selector with one layout is
            // enough, and each row is wrapped in a ChatMessageViewHolder.
            MessagesRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.chat_message_item));
            MessagesRecyclerView.SetViewHolderCreator((itemView, context) => new ChatMessageViewHolder(itemView, context));
            // ReverseLayout puts position 0 at the bottom, so the first item of Messages sits next
            // to the draft box. If the layout manager is not a LinearLayoutManager, the order is
            // left unchanged.
            if (MessagesRecyclerView.GetLayoutManager() is LinearLayoutManager layoutManager)
            {
                layoutManager.ReverseLayout = true;
            }
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IChatAppViewModel>, IChatAppViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindItemsSource(MessagesRecyclerView, vm => vm.Messages)
                .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
                .BindText(DraftEditText, vm => vm.DraftMessage, BindingMode.TwoWay)
                .BindVisibility(AttachButton, vm => vm.IsAttachFileVisible)
                .BindClickAndEnability(AttachButton, vm => vm.ShowAttachmentSourcePickerCommand)
                .BindClickAndEnability(SendButton, vm => vm.SendMessageCommand)
                .BindVisibility(AttachmentContainer, vm => vm.AttachmentViewModel, attachment => attachment != null)
                .BindText(AttachmentNameTextView, vm => vm.AttachmentViewModel.Name)
                .BindText(AttachmentInfoTextView, vm => vm.AttachmentViewModel.Info)
                .BindClickAndEnability(DiscardAttachmentButton, vm => vm.DiscardAttachmentCommand)
                .BindVisibility(AttachmentProgressBar, vm => vm.IsAttachmentProcessing)
                .BindInvertedVisibility(SendButton, vm => vm.IsSendingMessage)
                .BindVisibility(SendingProgressBar, vm => vm.IsSendingMessage)
                .BindOneWay(MessagesRecyclerView, (v, index) => ScrollTo(index), vm => vm.IndexToScroll)
                .BindProperty(this, v => v.LastShownItemIndex, vm => vm.LastShownItemIndex, BindingMode.OneWayToSource);
        }

        /// <summary>
        /// A null or negative index is ignored, so null or -1 leaves the list where it is. An index
        /// of 5 scrolls to the sixth row, which with the reversed layout is the sixth from the
        /// bottom. The ?. skips the call when the list lookup returns null.
        /// </summary>
        private void ScrollTo(int? index)
        {
            if (index is { } position && position >= 0)
            {
                MessagesRecyclerView?.ScrollToPosition(position);
            }
        }
    }
}
