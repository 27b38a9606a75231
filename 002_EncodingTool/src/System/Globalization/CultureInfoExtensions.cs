using System.Globalization;
using System.Text;

namespace System.Globalization;

/// <summary>
/// Builds a multi-line "Name:Value" dump of a culture for tooltips; the last line has no trailing
/// newline.
/// </summary>
public static class CultureInfoExtensions
{
    public static string ToPropertyText(this CultureInfo info)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine($"{nameof(info.LCID)}:{info.LCID}");
        builder.AppendLine($"{nameof(info.Name)}:{info.Name}");
        builder.AppendLine($"{nameof(info.NativeName)}:{info.NativeName}");
        builder.AppendLine($"{nameof(info.DisplayName)}:{info.DisplayName}");
        builder.AppendLine($"{nameof(info.EnglishName)}:{info.EnglishName}");
        builder.AppendLine($"{nameof(info.TwoLetterISOLanguageName)}:{info.TwoLetterISOLanguageName}");
        builder.AppendLine($"{nameof(info.ThreeLetterISOLanguageName)}:{info.ThreeLetterISOLanguageName}");
        builder.AppendLine($"{nameof(info.ThreeLetterWindowsLanguageName)}:{info.ThreeLetterWindowsLanguageName}");
        builder.AppendLine($"{nameof(info.IsNeutralCulture)}:{info.IsNeutralCulture}");
        builder.AppendLine($"{nameof(info.IsReadOnly)}:{info.IsReadOnly}");
        builder.AppendLine($"{nameof(info.KeyboardLayoutId)}:{info.KeyboardLayoutId}");
        builder.Append($"{nameof(info.CultureTypes)}:{info.CultureTypes}");
        return builder.ToString();
    }
}
