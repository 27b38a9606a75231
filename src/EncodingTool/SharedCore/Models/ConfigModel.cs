using System.Collections.Generic;

namespace EncodingTool.SharedCore.Models
{
    /// <summary>
    /// Persisted settings: the Name values of the chosen encodings.
    /// A null list in the file is passed through as-is.
    /// </summary>
    public class ConfigModel
    {
        public List<string> Encodings { get; set; }
    }
}
