/*
 * Screen model that shows memory figures and changes in per-type object counts as rows of up to
 * three columns with an optional color. Update clears the rows and refills them in a fixed order:
 * current memory, comparisons with the marked snapshot, object totals, added types in red, then
 * removed types in green. It runs on construction and whenever the view-models-only filter
 * changes. A null previous snapshot is treated as empty, so every current type counts as added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Core.Binding.Core;
using Core.Tools;
using Core.Tools.Extensions;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.TestTools.Memory
{
    public sealed class MemoryReportViewModel : ViewModel, INavigatableViewModel, ITitleProvider, IAnalyticIdProvider
    {
        private readonly ICopyTextToClipboardService _copyTextToClipboardService;
        private readonly MemorySnapshot _currentSnapshot;
        private readonly MemorySnapshot _previousSnapshot;
        private readonly IShareTextService _shareTextService;
        private readonly IThreadSafeField<bool> _showViewModelsOnlyField;
        private readonly IToastService _toastService;
        /// <summary>
        /// Red marks growth. Green marks a drop or no growth.
        /// </summary>
        private readonly Argb _green = Argb.From(255, 52, 168, 83);
        private readonly Argb _red = Argb.From(255, 255, 0, 0);

        public MemoryReportViewModel(
            MemorySnapshot currentSnapshot,
            MemorySnapshot previousSnapshot,
            ICopyTextToClipboardService copyTextToClipboardService,
            IToastService toastService,
            IShareTextService shareTextService)
        {
            _currentSnapshot = currentSnapshot;
            _previousSnapshot = previousSnapshot;
            _copyTextToClipboardService = copyTextToClipboardService;
            _toastService = toastService;
            _shareTextService = shareTextService;
            InnerItems = new ObservableCollection<MemoryReportRowViewModel>();
            // Rows are added to InnerItems, and Items is built over it with the UI thread
            // dispatcher to serve as the exposed list.
            Items = new UIThreadCollection<MemoryReportRowViewModel>(InfrastructureServices.UIThreadDispatcher, InnerItems);
            CopyCommand = new MobileRelayCommand(Copy);
            ShareCommand = new MobileRelayCommand(Share);
            ToggleShowViewModelsCommand = new MobileRelayCommand(ToggleShowOnlyViewModels);
            // The field starts at false, so the first Update lists every type.
            // SetShowViewModelsOnly is passed in as its callback.
            _showViewModelsOnlyField = ThreadSafeFields.CreateMutable(
                this, 
                false,
                SetShowViewModelsOnly);

            Update();
        }

        public bool ShowOnlyViewModels
        {
            get => _showViewModelsOnlyField.Get();
            set => _showViewModelsOnlyField.Set(value);
        }

        public UIThreadCollection<MemoryReportRowViewModel> Items { get; }

        private System.Collections.ObjectModel.ObservableCollection<MemoryReportRowViewModel> InnerItems { get; }

        public IMobileCommand CopyCommand { get; }
        public IMobileCommand ShareCommand { get; }
        public IMobileCommand ToggleShowViewModelsCommand { get; }
        public string AnalyticScreenId => "MemoryReport";
        public string Title => "Memory Report";

        /// <summary>
        /// Stores the flag and rebuilds all rows, because the filter is applied only while Update
        /// computes the difference.
        /// </summary>
        private void SetShowViewModelsOnly(bool latestvalue)
        {
            ShowOnlyViewModels = latestvalue;

            Update();
        }

        private void ToggleShowOnlyViewModels()
        {
            SetShowViewModelsOnly(!ShowOnlyViewModels);
        }

        private void Share()
        {
            _shareTextService.Share(GetReportAsString());
        }

        private void Copy()
        {
            _copyTextToClipboardService.CopyToClipboard(GetReportAsString());
            _toastService.ShowSingleToast("Copied. Paste it to Excel/Spreadsheets.");
        }

        /// <summary>
        /// Each row's ToString gives Title, Value1 and Value2 separated by tabs, so the joined
        /// lines paste into a spreadsheet as three columns.
        /// </summary>
        private string GetReportAsString()
        {
            return string.Join(Environment.NewLine, InnerItems);
        }

        /// <summary>
        /// A null previous snapshot counts as zero memory and no types, so each delta equals the
        /// current value: 180 MB stays 180.
        /// </summary>
        private MemorySnapshot GetDifference(
            MemorySnapshot currentSnapshot,
            MemorySnapshot? previousSnapshot)
        {
            var typeSummaryDifference = GetTypeDifference(currentSnapshot.TypeSummaries, previousSnapshot?.TypeSummaries);
            var managedUsedMemoryInMegabytes = 
                currentSnapshot.ManagedUsedMemoryInMegabytes - 
                (previousSnapshot?.ManagedUsedMemoryInMegabytes ?? 0);
            var totalUsedMemoryInMegabytes = 
                currentSnapshot.TotalUsedMemoryInMegabytes - 
                (previousSnapshot?.TotalUsedMemoryInMegabytes ?? 0);

            return new MemorySnapshot(
                typeSummaryDifference, 
                managedUsedMemoryInMegabytes, 
                totalUsedMemoryInMegabytes);
        }

        private TypeSummary[] GetTypeDifference(
            TypeSummary[] currentTypeSummaries,
            TypeSummary[] previousTypeSummaries)
        {
            var allTypes = currentTypeSummaries.Concat(previousTypeSummaries ?? Array.Empty<TypeSummary>())
                .Select(ts => ts.Type)
                .Distinct()
                .ToList();

            var typeSummaries = new List<TypeSummary>(currentTypeSummaries.Length);
            foreach (var type in allTypes)
            {
                var typeDifference = GetDifference(type, currentTypeSummaries, previousTypeSummaries);
                if (typeDifference.Count != 0)
                {
                    // The filter is a substring test on the simple type name, so "MainViewModel"
                    // and "ViewModelBase" both pass. It applies only to types whose count changed.
                    if (ShowOnlyViewModels == false ||
                        typeDifference.Type.Name.Contains("ViewModel"))
                    {
                        typeSummaries.Add(typeDifference);
                    }
                }
            }

            // Sorted from largest to smallest count, so the biggest increases come first and the
            // deepest drops last: +5, +1, -2, -7.
            return typeSummaries
                .OrderByDescending(el => el.Count)
                .ToArray();
        }

        private static TypeSummary GetDifference(
            Type type,
            TypeSummary[] currentTypeSummaries,
            TypeSummary[] previousTypeSummaries)
        {
            // Each type must appear at most once per array, or SingleOrDefault throws. When
            // previous is null, the type came from the current array, so current is found.
            var current = currentTypeSummaries.SingleOrDefault(s => s.Type == type);
            var previous = previousTypeSummaries?.SingleOrDefault(s => s.Type == type);
            if (previous == null)
            {
                // A type absent from the marked snapshot keeps its current stack traces. The other
                // results carry none.
                return new TypeSummary(type, current.Count, current.StackTraces);
            }
            
            if (current == null)
            {
                return new TypeSummary(type, -previous.Count);
            }

            return new TypeSummary(type, current.Count - previous.Count);
        }

        private void Update()
        {
            // Clearing first lets Update run repeatedly. Without it, each filter toggle would add
            // a second copy of every row.
            InnerItems.Clear();

            AppendLine("Current Memory Status");
            AppendLine("Managed Used Memory", _currentSnapshot.ManagedUsedMemoryInMegabytes + " MB");
            AppendLine("Total Used Memory", _currentSnapshot.TotalUsedMemoryInMegabytes + " MB");
            AppendLine("All Phone Memory", _currentSnapshot.TotalPhoneMemoryInMegabytes + " MB");
            AppendLine();

            AppendLine("Memory difference from marked snapshot");

            // With no marked snapshot, the current figure is compared against 0, so any positive
            // value shows red.
            AppendComparisonWhenGreaterIsWorse("Managed Used Memory in MB", a => a.ManagedUsedMemoryInMegabytes);
            AppendComparisonWhenGreaterIsWorse("Total Used Memory in MB", a => a.TotalUsedMemoryInMegabytes);

            var difference = GetDifference(_currentSnapshot, _previousSnapshot);
            PrintObjectsDifferenceTotal(difference);
            AppendLine();
            
            PrintPositiveObjectDifference(difference.TypeSummaries);
            PrintPositiveSummaries(difference.TypeSummaries);
            AppendLine();
            
            PrintNegativeObjectDifference(difference.TypeSummaries);
            PrintNegativeSummaries(difference.TypeSummaries);
            AppendLine();
            
            // Raised once, after the whole list has been rebuilt.
            RaisePropertyChanged(nameof(InnerItems));
        }

        private void PrintObjectsDifferenceTotal(MemorySnapshot difference)
        {
            // Counts types, not instances. Deltas of +5, +1 and -2 show "+2" and "-1".
            var addedObjects = difference.TypeSummaries.Count(t => t.Count > 0);
            var removedObjects = difference.TypeSummaries.Count(t => t.Count < 0);

            AppendLine("Object difference", "+" + addedObjects, "-" + removedObjects);
        }

        private void PrintPositiveSummaries(IEnumerable<TypeSummary> currentTypeSummaries)
        {
            foreach (var typeSummary in currentTypeSummaries)
            {
                if (typeSummary.Count > 0)
                {
                    var typeName = FormatTypeName(typeSummary.Type);
                    var printCount = "+" + typeSummary.Count;
                    // The type name goes in Title, Value1 stays empty and the count goes in
                    // Value2, so counts line up in the third column with the total rows.
                    AppendLine(typeName, "", printCount, _red);
                }
            }
        }

        private void PrintNegativeSummaries(IEnumerable<TypeSummary> currentTypeSummaries)
        {
            foreach (var typeSummary in currentTypeSummaries)
            {
                if (typeSummary.Count < 0)
                {
                    var typeName = FormatTypeName(typeSummary.Type);
                    // Adds an explicit "-" to the absolute value, so -4 shows as "-4".
                    var printCount = "-" + Math.Abs(typeSummary.Count);
                    AppendLine(typeName, "", printCount, _green);
                }
            }
        }

        public static string FormatTypeName(Type type)
        {
            var sb = new StringBuilder();
            sb.Append(type.Name);
            if (type.GenericTypeArguments.Length > 0)
            {
                sb.Append('<');

                var nestedTypes = type.GenericTypeArguments.Select(t => t.Name);
                sb.Append(nestedTypes.JoinToString(", "));

                sb.Append('>');
            }

            return sb.ToString();
        }

        private void PrintPositiveObjectDifference(TypeSummary[] difference)
        {
            var differenceWithOnlyPositiveChange = 
                difference.Where(s => s.Count > 0).ToList();
            var positiveDifference = differenceWithOnlyPositiveChange.Sum(s => s.Count);

            if (positiveDifference > 0)
            {
                // This is a sum of instance counts, so +5 and +1 give 6, unlike the type count
                // shown in the totals row.
                AppendLine("Added objects", "", positiveDifference.ToString(), _red);
            }
        }

        private void PrintNegativeObjectDifference(TypeSummary[] difference)
        {
            var negativeDifference =
                difference.Where(s => s.Count < 0).Sum(s => s.Count);

            if (negativeDifference < 0)
            {
                // The sum is already negative and prints with its own minus sign, such as -6.
                AppendLine("Removed objects", "", negativeDifference.ToString(), _green);
            }
        }

        private void AppendLine()
        {
            // An empty-title row serves as a blank separator line.
            AppendLine("");
        }

        private void AppendLine(string str)
        {
            InnerItems.Add(new MemoryReportRowViewModel(str));
        }

        private void AppendComparisonWhenGreaterIsWorse<T>(string title, Func<MemorySnapshot, T> func)
            where T : struct, IComparable<T>
        {
            // default(T) is zero for numeric types, so a missing marked snapshot compares the
            // current value against 0.
            AppendComparisonWhenGreaterIsWorse(title, func(_currentSnapshot), _previousSnapshot == null ? default(T) : func(_previousSnapshot));
        }

        private void AppendComparisonWhenGreaterIsWorse<T>(string title, T value1, T value2)
            where T : struct, IComparable<T>
        {
            // Red when the current value is strictly greater, green when equal or smaller: 120
            // against 100 is red, and 100 against 100 is green.
            InnerItems.Add(new MemoryReportRowViewModel(title, value1.ToString(), value2.ToString(), value1.CompareTo(value2) > 0 ? _red : _green));
        }

        private void AppendLine(string str1, string str2)
        {
            // The second string goes into Value2 and Value1 stays empty, so single figures sit in
            // the third column.
            InnerItems.Add(new MemoryReportRowViewModel(str1, "", str2));
        }

        private void AppendLine(string str1, string str2, string str3)
        {
            InnerItems.Add(new MemoryReportRowViewModel(str1, str2, str3));
        }

        private void AppendLine(string str1, string str2, string str3, Argb argb)
        {
            InnerItems.Add(new MemoryReportRowViewModel(str1, str2, str3, argb));
        }
        
        /// <summary>
        /// Disposes the copy and share commands and the thread-safe field before the base class
        /// cleanup.
        /// </summary>
        public override void Dispose()
        {
            CopyCommand.Dispose();
            ShareCommand.Dispose();
            _showViewModelsOnlyField.Dispose();
            
            base.Dispose();
        }
    }
}
