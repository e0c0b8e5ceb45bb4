/*
 * Holds a URI's query and fragment parameters as the two string dictionaries given to the
 * constructor.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Services
{
	public class UriParcingResult
	{
		public UriParcingResult(Dictionary<string, string> query, Dictionary<string, string> fragments)
		{
			Fragments = fragments;
			Query = query;
		}

		public Dictionary<string, string> Query { get; }

		public Dictionary<string, string> Fragments { get; }
	}
}
