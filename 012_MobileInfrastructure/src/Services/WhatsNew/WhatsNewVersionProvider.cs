/*
 * Supplies the fixed What's New version, 4, that WhatsNewService compares with the stored shown
 * version.
 */
using Core.Container;
using System;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    [Export(typeof(IWhatsNewVersionProvider))]
    public class WhatsNewVersionProvider : IWhatsNewVersionProvider
    {
        public int Version => 4;
    }
}
