/*
 * Reads and writes whole objects as JSON files through one shared serializer built from
 * EncodingConstants.JsonSettings. Text is read and written with EncodingConstants.DefaultEncoding.
 */
using System.IO;
using Newtonsoft.Json;
using EncodingTool.SharedCore.Common;

namespace EncodingTool.SharedCore.Helpers
{
    public static class JsonFile
    {
        private static readonly JsonSerializer jsonSerializer = JsonSerializer.Create(EncodingConstants.JsonSettings);

        /// <summary>
        /// 读取json文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static T FromJsonFile<T>(string filePath) where T : class, new()
        {
            // FileMode.Open throws FileNotFoundException if the file is absent.
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(fileStream, EncodingConstants.DefaultEncoding))
            {
                // If the JSON yields something other than a T, such as a literal null, the as-cast
                // returns null.
                return jsonSerializer.Deserialize(reader, typeof(T)) as T;
            }
        }

        /// <summary>
        /// 写json文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">文件路径</param>
        /// <param name="data">要写入的数据</param>
        public static void ToJsonFile<T>(string filePath, T data) where T : class, new()
        {
            // FileMode.Create makes the file or truncates an existing one, so the old contents are
            // fully replaced.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (var writer = new StreamWriter(fileStream, EncodingConstants.DefaultEncoding))
            {
                jsonSerializer.Serialize(writer, data);
            }
        }
    }
}
