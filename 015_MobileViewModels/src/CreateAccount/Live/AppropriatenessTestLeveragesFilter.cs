/*
 * Keeps only leverages of 30 or less, in their original order; e.g. {10, 30, 50} becomes {10, 30}.
 */
using System.Linq;
using Core.Container;

namespace Mobile.ViewModels.CreateAccount.Live
{
  [Export(InstanceKind.MultipleInstances, typeof(IAppropriatenessTestLeveragesFilter))]
  public class AppropriatenessTestLeveragesFilter : IAppropriatenessTestLeveragesFilter
  {
    public int[] Filter(int[] allowedLeverages)
    {
      return allowedLeverages.Where(i => i <= 30).ToArray();
    }
  }
}
