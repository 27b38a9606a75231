/*
 * Byte-array helpers for showing raw bytes as Base64 or as a spaced hex dump.
 */
using System.Text;

namespace System
{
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
        /// Two uppercase hex digits per byte with single spaces between, and a line break after
        /// every 32 bytes. For example, 33 bytes give 32 values, a space, a newline, then the last
        /// value. Null yields null, and an empty array yields an empty string.
        /// </summary>
        public static string ToHex(this byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            var builder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                {
                    builder.Append(' ');
                    if (i % 32 == 0)
                    {
                        builder.AppendLine();
                    }
                }
                builder.AppendFormat("{0:X2}", data[i]);
            }
            return builder.ToString();
        }
    }
}
