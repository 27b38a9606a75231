/*
 * Formats an encoding's names, code pages and browser and mail flags as "Label:value" lines, used
 * as the encoding's tooltip text.
 */
using System.Text;

namespace System.Text
{
    public static class EncodingExtensions
    {
        public static string ToPropertyText(this Encoding encoding)
        {
            var builder = new StringBuilder();
            builder.AppendLine($"HeaderName:{encoding.HeaderName}");
            builder.AppendLine($"WebName:{encoding.WebName}");
            builder.AppendLine($"EncodingName:{encoding.EncodingName}");
            builder.AppendLine($"BodyName:{encoding.BodyName}");
            // For UTF-8 this line reads "CodePage:65001".
            builder.AppendLine($"{nameof(encoding.CodePage)}:{encoding.CodePage}");
            builder.AppendLine($"{nameof(encoding.WindowsCodePage)}:{encoding.WindowsCodePage}");
            builder.AppendLine($"{nameof(encoding.IsBrowserDisplay)}:{encoding.IsBrowserDisplay}");
            builder.AppendLine($"{nameof(encoding.IsBrowserSave)}:{encoding.IsBrowserSave}");
            builder.AppendLine($"{nameof(encoding.IsMailNewsDisplay)}:{encoding.IsMailNewsDisplay}");
            builder.AppendLine($"{nameof(encoding.IsMailNewsSave)}:{encoding.IsMailNewsSave}");
            builder.AppendLine($"{nameof(encoding.IsSingleByte)}:{encoding.IsSingleByte}");
            // The last line uses Append, so the text ends without a trailing newline.
            builder.Append($"{nameof(encoding.IsReadOnly)}:{encoding.IsReadOnly}");
            return builder.ToString();
        }
    }
}
