/*
 * Reduces an exception stack trace to a short, normalised fingerprint. The first eighteen lines
 * each pass through an ordered chain of regex rewrites. The chain blanks noisy lines, collapses
 * parameter lines and swaps volatile parts (source paths, hex addresses, numbers, sizes, package
 * ids, object hashes) for fixed placeholders. Duplicates are then dropped, and at most six lines
 * are joined back with the platform newline. Traces that differ only in those volatile parts come
 * out identical.
 */
using System.Text.RegularExpressions;
namespace Mobile.ViewModels.Instrumentation.Exceptions;

[Export(typeof(IStackTraceCleaner))]
public class StackTraceCleaner : IStackTraceCleaner
{  
    /// <summary>
    /// Upper bound on lines in the result, counted after duplicates are removed; emptied lines that
    /// survive as one empty entry count toward it.
    /// </summary>
    private const int MaxAnalyzeLineCount = 6;
    /// <summary>
    /// Lines at index 0 to 3 keep android frames; the android rule blanks matching lines only from
    /// index 4 on.
    /// </summary>
    private const int StacktracePathFirstLineIndex = 3;

    public string ClearAndCut(string exceptionStackTrace)
    {
        // Null, empty or whitespace input is returned unchanged.
        if (string.IsNullOrWhiteSpace(exceptionStackTrace))
        {
            return exceptionStackTrace;
        }

        // Only these lines are rewritten; anything later in the trace is never examined.
        const int MaxSourceLineCount = 18;

        // Each rule works on the output of the rules before it, so order matters. Because Digits
        // runs after the hex rules, a pointer such as [0x7f3a] first becomes [0x1] and then [0x0].
        // The Size rule sees 0KB rather than the original number. The Token and android rules
        // leave an empty string, not a removed line.
        var stacktraceLines = exceptionStackTrace
            .Split(new[] { Environment.NewLine }, StringSplitOptions.None)
            .Take(MaxSourceLineCount)
            .Select((line, lineIndex) =>
                line
                    .RegexReplace(
                        legend: "Ignore line starts from android except first line",
                        replacement: lineIndex > StacktracePathFirstLineIndex ? string.Empty : line,
                        pattern: @"^.*\bandroid\.\w+.*$")
                    .RegexReplace(
                        legend: "Ignore line with Token",
                        replacement: string.Empty,
                        pattern: @"^.*\bToken\b.*$")
                    .RegexReplace(
                        legend: "Parameter line",
                        replacement: "param : value",
                        pattern: @"^[A-z-]+\s:\s.*$")
                    .RegexReplace(
                        legend: "Source code line path",
                        replacement: "in <d81>:0",
                        pattern: @"\bin [^\s]+:\d+")
                    .RegexReplace(
                        legend: "Simple hex pointer",
                        replacement: "[0x1]",
                        pattern: @"\[0x[A-Fa-f0-9]+\]")
                    .RegexReplace(
                        legend: @"Complex hex pointer (<0x1 + 0x1>)",
                        replacement: @"[0x1]",
                        pattern: @"<\b0x[A-Fa-f0-9]+\b\s\+\s\b0x[A-Fa-f0-9]+\b>")
                    .RegexReplace(
                        legend: "Hex",
                        replacement: "0x1",
                        pattern: @"\b0x[A-Fa-f0-9]+\b")
                    .RegexReplace(
                        legend: "Digits",
                        replacement: "0",
                        pattern: @"\d+")
                    .RegexReplace(
                        legend: "Size",
                        replacement: "1KB",
                        pattern: @"\b\d+[KkMmGg]{0,1}[Bb]\b")
                    .RegexReplace(
                        legend: "UidRecord",
                        replacement: "UidRecord",
                        pattern: @"\bUidRecord\{[^\}]+\}")
                    .RegexReplace(
                        legend: "PackageId",
                        replacement: "com.cons.ct.cons",
                        pattern: @"\bcom\.([a-z\d]+\.){1,5}[A-z]+\b")
                    .RegexReplace(
                        legend: "Android view (SomeView{f0 #0 id=0x1})",
                        replacement: "{0 #0 id=0x0}",
                        pattern: @"\{[\da-fA-F]+\s#\d+\sid=0x[A-Fa-f0-9]+}")
                    .RegexReplace(
                        legend: "Android invoke and invokeNative confusion",
                        replacement: "invoke",
                        pattern: @"\binvokeNative\b")
                    .RegexReplace(
                        legend: "Android DexPathList",
                        replacement: "DexPathList[[base.apk]]",
                        pattern: @"\bDexPathList\[\[.+?(?=]])]]")
                    .RegexReplace(
                        legend: "Android BinderProxy",
                        replacement: @"android.os.BinderProxy@bec3c8a",
                        pattern: @"\bandroid.os.BinderProxy@[\w\d]+\b")
            );

        // Emptied lines remain as empty entries; Distinct merges all of them into one, and Take
        // then keeps at most six entries.
        var lightTrace = string.Join(Environment.NewLine, stacktraceLines.Distinct().Take(MaxAnalyzeLineCount));
        return lightTrace;
    }
}

/// <summary>
/// Gives the rewrite chain a fluent, per-line call form.
/// </summary>
internal static class RegexReplaceStringExtensions
{
    /// <summary>
    /// Runs Regex.Replace on the single line, replacing every match of pattern with replacement.
    /// </summary>
    internal static string RegexReplace(this string line, string legend, string replacement, string pattern)
    {
        return Regex.Replace(line, pattern, replacement);
    }
}
