/*
 * Holds the shared main and Unicode view models in static settable properties.
 */
using EncodingTool.SharedCore.ViewModels;

namespace EncodingTool.Shared.ViewModels
{
    public class VMLocator
    {
        public static MainViewModel Main { get; set; }
        public static UnicodeViewModel Unicode { get; set; }
    }
}
