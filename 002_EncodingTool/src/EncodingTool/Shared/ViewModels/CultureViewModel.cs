using System.Globalization;

namespace EncodingTool.Shared.ViewModels
{
    /// <summary>
    /// Wraps a culture for list display; all values are read once in the constructor.
    /// </summary>
    public class CultureViewModel
    {
        public CultureInfo Culture { get; private set; }

        public string DisplayName { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Example: "English (United States)(en-US)".
        /// </summary>
        public string Title => DisplayName + "(" + Name + ")";

        public string PropertyTooltip { get; set; }

        public CultureViewModel(CultureInfo cInfo)
        {
            Culture = cInfo;

            DisplayName = cInfo.DisplayName;
            Name = cInfo.Name;
            PropertyTooltip = cInfo.ToPropertyText();
        }
    }
}
