/*
 * Command that, in its main-thread execute step, asks the bug template link service for a link and
 * hands it to the share link service. A new link is requested on every run rather than being built
 * once at construction.
 */
using Core.Container;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.BugTemplate
{
    [Export(typeof(IShareBugTemplateLinkCommand))]
    public class ShareBugTemplateLinkCommand
        : MobileCommandBase,
            IShareBugTemplateLinkCommand
    {
        private readonly IBugTemplateLinkService _bugTemplateLinkService;
        private readonly IShareLinkService _shareLinkService;

        public ShareBugTemplateLinkCommand(IShareLinkService shareLinkService, IBugTemplateLinkService bugTemplateLinkService)
            : base(true, false)
        {
            _shareLinkService = shareLinkService;
            _bugTemplateLinkService = bugTemplateLinkService;
        }

        protected override void ExecuteForMainThread()
        {
            _shareLinkService.Share(_bugTemplateLinkService.CreateBugTemplateLink());
        }
    }
}
