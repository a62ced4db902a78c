using System;
using System.IO;

namespace FPClient
{
    public static class IniFileHelper
    {
        /// <summary>
        /// The value of key in [section], names matched ignoring case; the default when the file, section or key is missing.
        /// </summary>
        public static string ReadValue(string section, string key, string iniFilePath, string defaultValue)
        {
            bool inSection = false;
            foreach (string raw in File.Exists(iniFilePath) ? File.ReadAllLines(iniFilePath) : new string[0])
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line.Trim('[', ']', ' '), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return defaultValue;
        }
    }
}
