/*
 * Maps a nullable bool to analytics text: null is partly, true all, false false.
 */
namespace Mobile.Infrastructure.Blotter.Analytic;

public static class BooleanExtensions
{
	public static string ToIndeterminateBooleanAnalyticString(this bool? value)
	{
		return value switch
		{
			null => "partly",
			true => "all",
			false => "false"
		};
	}
}
