using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    /// <summary>
    /// Параметры текста
    /// </summary>
    public record TextParameters
    {
        /// <summary>
        /// Текст
        /// </summary>
        public string Text { get; init; }

        /// <summary>
        /// Размер в пикселях
        /// </summary>
        public int TextSize { get; init; }

        /// <summary>
        /// Цвет в формате argb
        /// </summary>
        public Argb Argb { get; init; }

        /// <summary>
        /// Процент прозрачности
        /// </summary>
        public int OpacityPercent { get; init; }

        /// <summary>
        /// Жирность шрифта
        /// </summary>
        public bool IsBold { get; init; }

        /// <summary>
        /// Курсивный шрифт
        /// </summary>
        public bool IsItalic { get; init; }

        /// <summary>
        /// Copy constructor that `with` expressions use. Because it is written by hand, any
        /// property added later must also be copied here, or `with` will reset it to its default.
        /// </summary>
        protected TextParameters(TextParameters original)
        {
            Text = original.Text;
            TextSize = original.TextSize;
            Argb = original.Argb;
            OpacityPercent = original.OpacityPercent;
            IsBold = original.IsBold;
            IsItalic = original.IsItalic;
        }

        public TextParameters()
        {
            // Text starts empty rather than null. TextSize, OpacityPercent and the flags keep zero
            // or false until set.
            Text = string.Empty;
        }
    }
}
