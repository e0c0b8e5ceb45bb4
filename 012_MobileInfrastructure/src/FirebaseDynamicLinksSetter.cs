/*
 * Holds the latest link handed in and raises LinkChanged on every set, even for the same link,
 * after which listeners read Link.
 */
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure;

[Export(InstanceKind.Singleton, typeof(IFirebaseDynamicLinksSetter))]
public sealed class FirebaseDynamicLinksSetter : IFirebaseDynamicLinksSetter
{
    public string Link { get; private set; }

    public event Action LinkChanged;

    public void SetLink(string link)
    {
        Link = link;
        LinkChanged.Raise();
    }
}
