/*
 * Parses URL fragments and queries into string dictionaries, and whole URLs into a result object.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Services;

public interface IUriParsingService
{
    Dictionary<string, string> ParceFragment(string fragment);

    Dictionary<string, string> ParceQuery(string query);

    UriParcingResult ParceUrl(string url);
}
