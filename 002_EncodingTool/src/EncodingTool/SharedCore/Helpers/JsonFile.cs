using EncodingTool.SharedCore.Common;

using Newtonsoft.Json;

using System.IO;

namespace EncodingTool.SharedCore.Helpers
{
    public static class JsonFile
    {
        /// <summary>
        /// One serializer shared by all reads and writes, built from the project's settings.
        /// </summary>
        private static readonly JsonSerializer jsonSerializer = JsonSerializer.Create(EncodingConstants.JsonSettings);


        /// <summary>
        /// 读取json文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static T FromJsonFile<T>(string filePath) where T : class, new()
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fileStream, EncodingConstants.DefaultEncoding))
                {
                    return jsonSerializer.Deserialize(sr, typeof(T)) as T;
                }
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
            // Create truncates any existing file before writing.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fileStream, EncodingConstants.DefaultEncoding))
                {
                    jsonSerializer.Serialize(sw, data);
                }
            }
        }
    }
}
