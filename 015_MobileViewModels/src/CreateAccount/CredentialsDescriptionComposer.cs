/*
 * Joins the string forms of the parts with the separator, dropping null parts and parts whose text
 * is null or empty, e.g. (", ", "A", null, "", 5) gives "A, 5".
 */
using System.Linq;

namespace Mobile.ViewModels.CreateAccount
{
  public static class CredentialsDescriptionComposer
  {
    public static string ComposeWithSeparator(string separator, params object[] parts)
    {
      return string.Join(separator, parts.Where(part => part != null).Select(o => o?.ToString()).Where(s => !string.IsNullOrEmpty(s)));
    }
  }
}
