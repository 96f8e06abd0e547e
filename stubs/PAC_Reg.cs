// Stand-in for the PAC controller's registry (library PACNET): keys are folders under
// "registry" in the current directory, and each value is a file that holds its text.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PACNET
{
    public static class PAC_Reg
    {
        static string ValuePath(string KeyName)
        {
            string[] parts = KeyName.Split('\\', StringSplitOptions.RemoveEmptyEntries);
            return Path.Combine("registry", Path.Combine(parts));
        }

        // Fills lpData's own characters, as the device's native call fills its buffer: at most
        // nSize bytes, ended by '\0'. A missing value leaves the buffer as it was.
        public static void RegGetString(string KeyName, string lpData, uint nSize)
        {
            string path = ValuePath(KeyName);
            if (!File.Exists(path))
            {
                return;
            }
            string value = File.ReadAllText(path);
            Span<char> buffer = MemoryMarshal.AsMemory(lpData.AsMemory()).Span;
            int length = Math.Min(value.Length, Math.Min((int)(nSize / 2), buffer.Length) - 1);
            value.AsSpan(0, length).CopyTo(buffer);
            buffer[length] = '\0';
        }

        public static uint RegGetDWORD(string KeyName)
        {
            string path = ValuePath(KeyName);
            return File.Exists(path) ? uint.Parse(File.ReadAllText(path)) : 0;
        }

        public static void RegSetString(string KeyName, string assignStr, uint nSize)
        {
            string path = ValuePath(KeyName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, assignStr);
        }

        public static void RegSetDWORD(string KeyName, uint Val)
        {
            RegSetString(KeyName, Val.ToString(), 0);
        }

        public static bool RegKeyExist(string KeyName)
        {
            string path = ValuePath(KeyName);
            return Directory.Exists(path) || File.Exists(path);
        }
    }
}
