using System.Text;

namespace System;

/// <summary>
/// Byte array helpers used to show encoded text and character bytes in the UI.
/// </summary>
public static class BytesExtensions
{
    /// <summary>
    /// 转为Base64字符串
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string ToBase64String(this byte[] data)
    {
        return Convert.ToBase64String(data);
    }

    /// <summary>
    /// 转为HEX字符串
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string ToHex(this byte[] data)
    {
        // A null array gives null rather than an empty string; callers pass the result straight to
        // bound text.
        if (data == null)
        {
            return null;
        }

        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            // Bytes are space separated; after every 32 bytes a line break follows the space, so a
            // row holds 32 pairs.
            if (i > 0)
            {
                stringBuilder.Append(' ');
                if (i % 32 == 0)
                {
                    stringBuilder.AppendLine();
                }
            }
            stringBuilder.AppendFormat("{0:X2}", data[i]);
        }
        return stringBuilder.ToString();
    }
}
