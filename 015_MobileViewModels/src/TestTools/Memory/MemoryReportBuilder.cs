/*
 * Builds a plain-text memory report from two MemorySnapshot values, in three sections: the change
 * since a marked snapshot, the current memory figures, and every type count in the current
 * snapshot. CreateReport fixes that order. PrintDifference builds a delta snapshot through
 * GetDifference and GetTypeDifference, where each type count is current minus previous. It then
 * prints the memory deltas, the summed object change and a signed list of types. All members are
 * static and keep no shared state.
 */
using Mobile.Domain.MemoryProfiling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Tools.Extensions;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.Memory
{
    public static class MemoryReportBuilder
    {
        /// <summary>
        /// The previous snapshot may be null and only the difference section checks for it. The
        /// current snapshot is read without a null check.
        /// </summary>
        public static string CreateReport(
            MemorySnapshot currentSnapshot,
            MemorySnapshot previousSnapshot)
        {
            var currentTypeSummaries = currentSnapshot.TypeSummaries;

            var reportBuilder = new StringBuilder();
            PrintDifference(reportBuilder, currentSnapshot, previousSnapshot);
            reportBuilder.AppendLine();

            PrintMemoryStatus(reportBuilder, currentSnapshot);
            reportBuilder.AppendLine();
            
            reportBuilder.AppendLine("Full snapshot:");
            // Passing false prints raw counts such as 12 instead of +12, because these are
            // absolute totals rather than changes.
            PrintSummaries(reportBuilder, currentTypeSummaries, false);

            return reportBuilder.ToString();
        }

        private static void PrintMemoryStatus(StringBuilder reportBuilder, MemorySnapshot snapshot)
        {
            reportBuilder.AppendLine("Current Memory Status:");
            reportBuilder.AppendLine($"  Managed Used Memory: {snapshot.ManagedUsedMemoryInMegabytes} MB");
            reportBuilder.AppendLine($"  Total Used Memory: {snapshot.TotalUsedMemoryInMegabytes} MB");
            reportBuilder.AppendLine($"  All Phone Memory: {snapshot.TotalPhoneMemoryInMegabytes} MB");
        }

        private static void PrintDifference(
            StringBuilder reportBuilder, MemorySnapshot currentSnapshot, MemorySnapshot previousSnapshot)
        {
            reportBuilder.AppendLine("Difference from marked snapshot:");
            
            // With no marked snapshot there is nothing to subtract, so the section ends with a
            // message and the report still gets its status and full listing.
            if (previousSnapshot == null)
            {
                reportBuilder.AppendLine("No marked snapshot to compare");
                return;
            }
            
            var difference = GetDifference(currentSnapshot, previousSnapshot);
            // GetTypeDifference has already dropped types with zero change. An empty list plus
            // zero memory deltas therefore means nothing changed at all.
            if (difference.TypeSummaries.Any() == false &&
                difference.TotalUsedMemoryInMegabytes == 0 &&
                difference.ManagedUsedMemoryInMegabytes == 0)
            {
                reportBuilder.AppendLine("No difference");
                return;
            }

            PrintMemoryDifference(reportBuilder, difference);
            PrintObjectDifference(reportBuilder, difference.TypeSummaries);

            CatchStackTracesForNewObjects(difference.TypeSummaries);

            PrintSummaries(reportBuilder, difference.TypeSummaries, true);
        }

        private static void PrintMemoryDifference(StringBuilder reportBuilder, MemorySnapshot difference)
        {
            reportBuilder.AppendLine("Memory difference:");
            reportBuilder.AppendLine($"  Managed Used Memory: {FormatMemoryDifference(difference.ManagedUsedMemoryInMegabytes)}");
            reportBuilder.AppendLine($"  Total Used Memory: {FormatMemoryDifference(difference.TotalUsedMemoryInMegabytes)}");
            reportBuilder.AppendLine();
        }
        
        /// <summary>
        /// Zero gets text instead of a number because FormatNumber prefixes "-" to any value that
        /// is not above zero.
        /// </summary>
        private static string FormatMemoryDifference(long memoryDifference)
        {
            if (memoryDifference == 0)
            {
                return "no difference";
            }

            // The long delta is cast to int before formatting. For example, 7 gives "+7 MB" and -3
            // gives "-3 MB".
            return FormatNumber((int)memoryDifference, true) + " MB";
        }

        private static void PrintObjectDifference(StringBuilder reportBuilder, TypeSummary[] difference)
        {
            // Increases and decreases are summed separately so they don't cancel. Deltas of +5, +2
            // and -4 print "+7 objects -4 objects".
            var differenceWithOnlyPositiveChange = difference.Where(s => s.Count > 0).ToList();
            var positiveDifference =
                differenceWithOnlyPositiveChange.Sum(s => s.Count);
            var differenceWithOnlyNegativeChange = difference.Where(s => s.Count < 0).ToList();
            var negativeDifference =
                differenceWithOnlyNegativeChange.Sum(s => s.Count);

            if (positiveDifference == 0 && negativeDifference == 0)
            {
                return;
            }

            reportBuilder.Append("Object difference:");

            if (positiveDifference != 0)
            {
                reportBuilder.Append($" +{positiveDifference} objects");
            }

            if (negativeDifference != 0)
            {
                // The negative sum already carries its own minus sign, so no sign is added here.
                reportBuilder.Append($" {negativeDifference} objects");
            }

            reportBuilder.AppendLine();
        }

        private static void PrintSummaries(
            StringBuilder reportBuilder,
            IEnumerable<TypeSummary> currentTypeSummaries,
            bool printSign)
        {
            foreach (var typeSummary in currentTypeSummaries)
            {
                var printCount = FormatNumber(typeSummary.Count, printSign);
                var typeName = FormatTypeName(typeSummary.Type);

                reportBuilder.AppendLine($"  {printCount}\t{typeName}");
            }
        }
        
        private static void CatchStackTracesForNewObjects(IEnumerable<TypeSummary> currentTypeSummaries)
        {
        }

        /// <summary>
        /// Uses simple names without namespaces and one level of generic arguments. A Dictionary of
        /// string to List of int prints as "Dictionary`2&lt;String, List`1&gt;", because Type.Name
        /// keeps the arity suffix.
        /// </summary>
        public static string FormatTypeName(Type type)
        {
            var sb = new StringBuilder();
            sb.Append(type.Name);
            if (type.GenericTypeArguments.Length > 0)
            {
                sb.Append('<');
                sb.Append(type.GenericTypeArguments.Select(t => t.Name).JoinToString(", "));
                sb.Append('>');
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// With printSign, any value not above zero gets "-" before its absolute value, so -3 gives
        /// "-3". The signed callers here pass only nonzero deltas.
        /// </summary>
        private static string FormatNumber(int number, bool printSign)
        {
            if (printSign == false)
            {
                return number.ToString();
            }

            return (number > 0 ? "+" : "-") + Math.Abs(number);
        }

        /// <summary>
        /// Memory figures are plain subtractions: 180 MB now against 150 MB marked gives 30.
        /// </summary>
        private static MemorySnapshot GetDifference(
            MemorySnapshot currentSnapshot,
            MemorySnapshot previousSnapshot)
        {
            var typeSummaryDifference = GetTypeDifference(currentSnapshot.TypeSummaries, previousSnapshot.TypeSummaries);
            var managedUsedMemoryInMegabytes = currentSnapshot.ManagedUsedMemoryInMegabytes - previousSnapshot.ManagedUsedMemoryInMegabytes;
            var totalUsedMemoryInMegabytes = currentSnapshot.TotalUsedMemoryInMegabytes - previousSnapshot.TotalUsedMemoryInMegabytes;

            return new MemorySnapshot(
                typeSummaryDifference, 
                managedUsedMemoryInMegabytes, 
                totalUsedMemoryInMegabytes);
        }

        private static TypeSummary[] GetTypeDifference(
            TypeSummary[] currentTypeSummaries,
            TypeSummary[] previousTypeSummaries)
        {
            // Takes the union of types from both snapshots, so types that appeared and types that
            // vanished are both compared. With current A:10, B:2 and previous A:7, C:4, the result
            // is A +3, B +2, C -4.
            var allTypes = currentTypeSummaries.Concat(previousTypeSummaries)
                .Select(ts => ts.Type)
                .Distinct()
                .ToList();

            var typeSummaries = new List<TypeSummary>(currentTypeSummaries.Length);
            foreach (var type in allTypes)
            {
                var typeDifference = GetDifference(type, currentTypeSummaries, previousTypeSummaries);
                // Types whose count did not change are left out of the delta entirely.
                if (typeDifference.Count != 0)
                {
                    typeSummaries.Add(typeDifference);
                }
            }
            
            return typeSummaries.ToArray();
        }

        private static TypeSummary GetDifference(
            Type type,
            TypeSummary[] currentTypeSummaries,
            TypeSummary[] previousTypeSummaries)
        {
            // SingleOrDefault throws if a type appears twice in one array, so each array must list
            // a type at most once. Every type comes from one of the two arrays, so current and
            // previous are never both null.
            var current = currentTypeSummaries.SingleOrDefault(s => s.Type == type);
            var previous = previousTypeSummaries.SingleOrDefault(s => s.Type == type);
            if (previous == null)
            {
                // A type new since the marked snapshot keeps the current stack traces. The other
                // results carry none.
                return new TypeSummary(type, current.Count, current.StackTraces);
            }
            if (current == null)
            {
                return new TypeSummary(type, -previous.Count);
            }

            return new TypeSummary(type, current.Count - previous.Count);
        }
    }
}
