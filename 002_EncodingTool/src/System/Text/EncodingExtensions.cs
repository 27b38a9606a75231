using System.Linq.Expressions;

namespace System.Text;

/// <summary>
/// Builds a multi-line "Name:Value" dump of an encoding for tooltips; the last line has no trailing
/// newline.
/// </summary>
public static class EncodingExtensions
{
    public static string ToPropertyText(this Encoding encoding)
    {
        StringBuilder builder = new StringBuilder();
        // nameof yields only the member name, so the label reads "HeaderName", not
        // "encoding.HeaderName".
        builder.AppendLine($"{nameof(encoding.HeaderName)}:{encoding.HeaderName}");
        builder.AppendLine($"{nameof(encoding.WebName)}:{encoding.WebName}");
        builder.AppendLine($"{nameof(encoding.EncodingName)}:{encoding.EncodingName}");
        builder.AppendLine($"{nameof(encoding.BodyName)}:{encoding.BodyName}");
        builder.AppendLine($"{nameof(encoding.CodePage)}:{encoding.CodePage}");
        builder.AppendLine($"{nameof(encoding.WindowsCodePage)}:{encoding.WindowsCodePage}");
        builder.AppendLine($"{nameof(encoding.IsBrowserDisplay)}:{encoding.IsBrowserDisplay}");
        builder.AppendLine($"{nameof(encoding.IsBrowserSave)}:{encoding.IsBrowserSave}");
        builder.AppendLine($"{nameof(encoding.IsMailNewsDisplay)}:{encoding.IsMailNewsDisplay}");
        builder.AppendLine($"{nameof(encoding.IsMailNewsSave)}:{encoding.IsMailNewsSave}");
        builder.AppendLine($"{nameof(encoding.IsSingleByte)}:{encoding.IsSingleByte}");
        builder.Append($"{nameof(encoding.IsReadOnly)}:{encoding.IsReadOnly}");
        return builder.ToString();
    }
}

public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the expression's text form, not its value.
    /// </summary>
    public static void Append(this StringBuilder builder, Expression expression)
    {
        builder.Append(expression.ToString());
    }
}
