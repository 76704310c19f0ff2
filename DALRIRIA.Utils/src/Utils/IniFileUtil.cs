/*
 * Reads and writes single key=value entries in an INI-style UTF-8 text file. The public methods
 * pass all access through one static lock, every call reads the whole file, and each write
 * rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DALRIRIA.Utils.Utils
{
    /// <summary>
    /// INI 文件读写：[节] 下的 键=值，文件不存在时读出空字符串，写入时创建；各线程依次读写
    /// </summary>
    public static class IniFileUtil
    {
        private static readonly object _lock = new object();

        public static string IniReadValue(string section, string key, string path)
        {
            lock (_lock)
            {
                return ReadValue(section, key, path);
            }
        }

        private static string ReadValue(string section, string key, string path)
        {
            if (!File.Exists(path)) return string.Empty;
            string current = null;
            // Each line is trimmed, so indentation is ignored, but "key = v" with a space before
            // '=' never matches.
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8).Select(l => l.Trim()))
            {
                // A header line switches the current section. The first key= line inside the
                // requested section wins, and its value keeps any space after '='; for example,
                // "port= 80" yields " 80".
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2);
                else if (current == section && line.StartsWith(key + "="))
                    return line.Substring(key.Length + 1);
            }
            return string.Empty;
        }

        public static void IniWriteValue(string section, string key, string value, string path)
        {
            lock (_lock)
            {
                WriteValue(section, key, value, path);
            }
        }

        private static void WriteValue(string section, string key, string value, string path)
        {
            var lines = File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            // A section that is missing is appended at the end of the file.
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            // The section ends at the next line starting with '[' or at the end of the file. For
            // example, with the header at index 2 and the next header at 5, the key is searched in
            // indices 3 and 4, and a new key is inserted at 5.
            int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
            if (end < 0) end = lines.Count;
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Trim().StartsWith(key + "="));
            if (at < 0) lines.Insert(end, key + "=" + value);
            else lines[at] = key + "=" + value;
            // The parent folder is created so that a file which doesn't exist yet can be written.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines, Encoding.UTF8);
        }
    }
}
