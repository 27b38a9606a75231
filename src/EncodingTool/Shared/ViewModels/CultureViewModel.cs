/*
 * Wraps one CultureInfo for display, copying its display name, name and property text once at
 * construction. Title puts the name in parentheses right after the display name, with no space.
 */
using System.Globalization;

namespace EncodingTool.Shared.ViewModels
{
    public class CultureViewModel
    {
        public CultureInfo Culture { get; private set; }
        public string DisplayName { get; private set; }
        public string Name { get; private set; }
        public string Title => $"{DisplayName}({Name})";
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
