/*
 * Gives each test its own empty directory under the system temporary path, builds file paths
 * inside it, and deletes the directory with everything in it on dispose.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace Solroto.Tests
{
    /// <summary>
    /// A fresh folder under the temporary path, removed when the test is done.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public TestFolder()
        {
            // A new GUID in its 32-digit "N" form names the folder, so tests running side by side
            // never share files.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "solroto-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string File(string name) => System.IO.Path.Combine(Path, name);

        public void Dispose() => Directory.Delete(Path, true);

        public static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
                secure.AppendChar(c);
            return secure;
        }
    }
}
