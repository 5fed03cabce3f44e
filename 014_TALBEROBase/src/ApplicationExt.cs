using System;
using System.IO;
using System.Reflection;

namespace TALBERO.Base
{
	/// <summary>
	/// Extensions to application settings related to system environment
	/// </summary>
    public static class ApplicationExt
    {
        /// <summary>
        /// Defaults to the user's Personal folder; the setter below accepts any value, including
        /// null, unchecked.
        /// </summary>
        private static string settingsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Startup directory based on current assembly path
        /// </summary>
        public static string StartupPath
        {
            get
            {
                // This is the assembly holding this class, which need not be the entry executable.
                string s = Assembly.GetExecutingAssembly().Location;
                return Path.GetDirectoryName(s);
            }
        }

        public static string SettingsDirectory
        {
            get { return settingsDirectory; }
            set { settingsDirectory = value; }
        }

        /// <summary>
        /// Make the relative path of a full path based on a given working directory.
        /// If this fails, return the full path.
        /// </summary>
        /// <param name="workingDirectory"></param>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string MakeRelativePath(string workingDirectory, string fullPath)
        {
            string result = string.Empty;

            // If full path lies inside the working directory, return the rest of it
            string dir = workingDirectory.TrimEnd('\\', '/');
            // Both sides are trimmed of trailing separators, so "C:\a\" and "C:\a" both give ".".
            if (fullPath.TrimEnd('\\', '/') == dir)
                return ".";
            // The separator check stops "C:\ab" from counting as inside "C:\a". The comparison is
            // case-sensitive.
            if (fullPath.Length > dir.Length && fullPath.StartsWith(dir) && (fullPath[dir.Length] == '\\' || fullPath[dir.Length] == '/'))
                return fullPath.Substring(dir.Length+1);

            int firstPathPartLength = 0;
            // Example: "C:\a\b" against "C:\a\c\d.txt" splits to [C,,a,b] and [C,,a,c,d.txt].
            // Parts 0 to 2 match, so the result is one "..", then "c", then "d.txt".
            string[] cwdParts = dir.Split(new char[] { ':', '\\', '/' });
            string[] fullPathParts = fullPath.Split(new char[] { ':', '\\', '/' });
            // A different first part, such as another drive letter, falls through and returns the
            // full path unchanged.
            if (cwdParts.Length > 0 && fullPathParts.Length > 0 && cwdParts[0] == fullPathParts[0])
            {
                for (firstPathPartLength = 1; firstPathPartLength < cwdParts.Length && firstPathPartLength < fullPathParts.Length; firstPathPartLength++)
                {
                    if (cwdParts[firstPathPartLength] != fullPathParts[firstPathPartLength])
                    {
                        break;
                    }
                }
                for (int i = 0; i < cwdParts.Length - firstPathPartLength; i++)
                {
                    // Output always uses the platform separator, whatever separators the inputs
                    // used.
                    result += ".." + Path.DirectorySeparatorChar;
                }
                for (int i = firstPathPartLength; i < fullPathParts.Length - 1; i++)
                {
                    result += fullPathParts[i] + Path.DirectorySeparatorChar;
                }
                result += fullPathParts[fullPathParts.Length - 1];
                return result;
            }

            // No common parts so return full path
            return fullPath;
        }
    }
}
