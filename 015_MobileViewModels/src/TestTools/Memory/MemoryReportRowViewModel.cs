/*
 * Holds one report row: a title, two value columns and an optional color. The shorter constructors
 * chain down to the four-argument one, filling missing values with empty strings and a null color.
 */
using Core.Tools;
using Core.Tools.System;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TestTools.Memory
{
    public class MemoryReportRowViewModel : ViewModel
    {
        public MemoryReportRowViewModel(string title) : this(title, string.Empty, string.Empty)
        {
        }

        public MemoryReportRowViewModel(string title, string value1) : this(title, value1, string.Empty)
        {
        }

        public MemoryReportRowViewModel(string title, string value1, string value2) : this(title, value1, value2, null)
        {
        }

        public MemoryReportRowViewModel(string title, string value1, string value2, Argb? argb)
        {
            Title = title;
            Value1 = value1;
            Value2 = value2;
            Argb = argb;
        }

        public string Title { get; }
        public string Value1 { get; }
        public string Value2 { get; }
        public Argb? Argb { get; }

        /// <summary>
        /// The tab-separated form is what the report view model joins into text for copying and
        /// sharing.
        /// </summary>
        public override string ToString()
        {
            return $"{Title}\t{Value1}\t{Value2}";
        }
    }
}
