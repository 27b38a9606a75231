/*
 * Formats a culture's identifying properties as "Label:value" lines, one per property, for
 * tooltips.
 */
using System.Text;

namespace System.Globalization
{
    public static class CultureInfoExtensions
    {
        public static string ToPropertyText(this CultureInfo info)
        {
            var builder = new StringBuilder();
            // nameof gives just the member name, so this line reads "LCID:1033" for en-US.
            builder.AppendLine($"{nameof(info.LCID)}:{info.LCID}");
            builder.AppendLine($"Name:{info.Name}");
            builder.AppendLine($"NativeName:{info.NativeName}");
            builder.AppendLine($"DisplayName:{info.DisplayName}");
            builder.AppendLine($"EnglishName:{info.EnglishName}");
            builder.AppendLine($"TwoLetterISOLanguageName:{info.TwoLetterISOLanguageName}");
            builder.AppendLine($"ThreeLetterISOLanguageName:{info.ThreeLetterISOLanguageName}");
            builder.AppendLine($"ThreeLetterWindowsLanguageName:{info.ThreeLetterWindowsLanguageName}");
            builder.AppendLine($"{nameof(info.IsNeutralCulture)}:{info.IsNeutralCulture}");
            builder.AppendLine($"{nameof(info.IsReadOnly)}:{info.IsReadOnly}");
            builder.AppendLine($"{nameof(info.KeyboardLayoutId)}:{info.KeyboardLayoutId}");
            // The last line uses Append, so the text has no trailing newline.
            builder.Append($"{nameof(info.CultureTypes)}:{info.CultureTypes}");
            return builder.ToString();
        }
    }
}
