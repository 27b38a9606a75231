using System.Collections.Generic;

namespace EncodingTool.SharedCore.Models;

/// <summary>
/// Persisted settings: the encoding names to display. A null list in the file is passed through
/// as-is.
/// </summary>
public class ConfigModel
{
    public List<string> Encodings { get; set; }
}
