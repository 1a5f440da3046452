/*
 * Turns a relative test file name into a full path under test/TestCaseFiles by walking up from the
 * current directory, which must end in code/AARDAmalgKit/bin/Release.
 */
using System;
using System.IO;

namespace Lorvivo.AmalgamationTool.Actions
{
    internal static class DebugActionTestFilePathResolver
    {
        public static string ResolveTestPath(string filename)
        {
            string resolved = null;

            // A null file name returns null instead of a path.
            if (filename != null)
            {
                // The release run-time is in the code/AARDAmalgKit/bin/Release folder
                var currentDirectory = new DirectoryInfo(Environment.CurrentDirectory);
                // The folder names are checked innermost first, so running from any other folder,
                // such as bin/Debug, throws before any path is built.
                foreach (var directory in new[] { "Release", "bin", "AARDAmalgKit", "code" })
                {
                    if (currentDirectory.Name != directory)
                    {
                        throw new Exception("Unexpected runtime directory");
                    }

                    currentDirectory = currentDirectory.Parent;
                }


                resolved = currentDirectory.FullName;
                // Each nested folder must exist, or an exception is thrown; the file itself is
                // never checked.
                foreach (var directory in new[] { "test", "TestCaseFiles" })
                {
                    resolved = Path.Combine(resolved, directory);
                    if (!Directory.Exists(resolved))
                    {
                        throw new Exception("Unexpected runtime directory");
                    }
                }

                resolved = Path.Combine(resolved, filename);
            }

            return resolved;
        }
    }
}
