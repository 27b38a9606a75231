/*
 * Builds absolute paths for the config file and the history file under the application's base
 * directory, so neither path depends on the current working directory.
 */
using System;
using System.IO;

namespace EncodingTool.SharedCore.Common
{
    public static class EncodingVariables
    {
        /// <summary>
        /// Config ファイルのパス
        /// </summary>
        public static readonly string ConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EncodingConstants.ConfigFile);

        /// <summary>
        /// 履歴ファイルのパス
        /// </summary>
        public static readonly string HistoryFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "history.txt");
    }
}
