/*
 * Holds settings shared across the program through static fields: the config file name, UTF-8 as
 * the default encoding, JSON serializer settings, a font size, the highlight brush and a version
 * string. The static constructor builds the version string from the assembly version.
 */
using System;
using System.Windows.Media;
using Newtonsoft.Json;

namespace EncodingTool.SharedCore.Common
{
    public static class EncodingConstants
    {
        public static readonly string ConfigFile = "config.json";

        /// <summary>
        /// Unlike the readonly fields, this field, JsonSettings and HighlightTextBrush can be
        /// reassigned by any caller, and the new value is then seen by every later user.
        /// </summary>
        public static System.Text.Encoding DefaultEncoding = System.Text.Encoding.UTF8;

        public static JsonSerializerSettings JsonSettings = new JsonSerializerSettings();

        /// <summary>
        /// UnicodeWindow のフォントサイズ
        /// </summary>
        public static readonly double DefaultFontSize = 36;

        /// <summary>
        /// バージョン
        /// </summary>
        public static readonly string Version = string.Empty;

        /// <summary>
        /// 表示するTextの背景色
        /// </summary>
        public static SolidColorBrush HighlightTextBrush = new SolidColorBrush(Colors.LightBlue);

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static EncodingConstants()
        {
            // バージョン取得
            var version = typeof(EncodingConstants).Assembly.GetName().Version;
            if (version != null)
            {
                // Version
                Version = $"{version.Major}.{version.Minor}.{version.Build}";
            }
        }

    }
}
