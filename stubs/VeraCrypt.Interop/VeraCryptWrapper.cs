// Stand-in for VeraCrypt.Interop, the program's door to the VeraCrypt driver (a device, not rebuilt here).
// A container is a plain file: a header with a salted password hash, then unused space up to its size.
// Nothing is encrypted and no drive appears; which container is mounted at which drive index is kept
// for as long as the process runs.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using AbLog.Commons.Interfaces;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Core.Commons.Models.Mount.Enums;
using Solroto.Core.Commons.Models.Progress;
using Solroto.Core.Commons.Models.Progress.Enums;

namespace VeraCrypt.Interop
{
    public class VeraCryptWrapper
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("VCSTANDIN1");
        private const int SaltLength = 16;
        private const int HashLength = 32;
        private static readonly ConcurrentDictionary<int, string> MountedVolumes = new();
        private readonly IAbLog _log;

        public VeraCryptWrapper(IAbLog log)
        {
            _log = log;
        }

        public void CreateContainer(string path, SecureString password, ulong sizeInBytes, bool dynamicSize, ProgressUpdate progress)
        {
            const ulong steps = 6;
            ulong step = 0;

            void Report(ProgressSubTasks subTask, ulong position = 0, ulong total = 0) =>
                progress?.Invoke(new ProgressUpdateArgs
                {
                    CurrentTask = ProgressTasks.CREATE_CONTAINER,
                    currentPosition = step,
                    totalPosition = steps,
                    CurrentSubTask = subTask,
                    currentSubTaskPosition = position,
                    totalSubTaskPosition = total
                });

            try
            {
                Report(ProgressSubTasks.INITIALIZE);
                step++;
                Report(ProgressSubTasks.ATTACH_DRIVER);
                step++;
                Report(ProgressSubTasks.CREATE_TEMPORARY_HEADER);
                var header = CreateHeader(ToPlainText(password));
                step++;
                Report(ProgressSubTasks.PREALLOCATE_CONTAINER);
                using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    var length = dynamicSize ? (ulong)header.Length : Math.Max(sizeInBytes, (ulong)header.Length);
                    stream.SetLength((long)length);
                    step++;
                    Report(ProgressSubTasks.WRITE_HEADER);
                    stream.Write(header, 0, header.Length);
                    step++;
                    Report(ProgressSubTasks.FORMAT_CONTAINER, length, length);
                }

                step++;
                Report(ProgressSubTasks.SUCCESS);
                _log?.Info($"Created container {path} ({sizeInBytes} bytes, dynamic: {dynamicSize}).");
            }
            catch (Exception e)
            {
                _log?.Error($"Could not create container {path}.", e);
                Report(ProgressSubTasks.FAILURE);
                throw;
            }
        }

        public int ChangePassword(string path, SecureString oldPassword, SecureString newPassword)
        {
            if (!File.Exists(path))
                return 1;

            using var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
            var header = ReadHeader(stream);
            if (header == null)
                return 2;

            if (!Verify(header, ToPlainText(oldPassword)))
                return 3;

            var newHeader = CreateHeader(ToPlainText(newPassword));
            stream.Position = 0;
            stream.Write(newHeader, 0, newHeader.Length);
            return 0;
        }

        public void Mount(string path, string name, int driveIndex, string password, MountUpdate update, bool readOnly)
        {
            void Report(MountTasks task, MountErrorCodes code) =>
                update?.Invoke(new MountUpdateArgs { CurrentTask = task, TotalTasks = 3, ErrorCode = (long)code });

            Report(MountTasks.MOUNT_PREPARE, MountErrorCodes.MOUNT_SUCCESS);

            var fullPath = Path.GetFullPath(path);
            MountErrorCodes error;
            if (MountedVolumes.Values.Contains(fullPath, StringComparer.OrdinalIgnoreCase))
                error = MountErrorCodes.MOUNT_ERROR_ALREADY_MOUNTED;
            else if (driveIndex < 0 || driveIndex > 25 || MountedVolumes.ContainsKey(driveIndex))
                error = MountErrorCodes.MOUNT_ERROR_DRIVELETTER_NOT_AVAILABLE;
            else if (!File.Exists(fullPath))
                error = MountErrorCodes.MOUNT_ERROR;
            else
            {
                using var stream = File.OpenRead(fullPath);
                var header = ReadHeader(stream);
                error = header == null ? MountErrorCodes.MOUNT_ERROR
                    : !Verify(header, password) ? MountErrorCodes.MOUNT_ERROR_INVALID_PASSWORD
                    : MountedVolumes.TryAdd(driveIndex, fullPath) ? MountErrorCodes.MOUNT_SUCCESS
                    : MountErrorCodes.MOUNT_ERROR_DRIVELETTER_NOT_AVAILABLE;
            }

            if (error != MountErrorCodes.MOUNT_SUCCESS)
            {
                _log?.Warn($"Mounting {fullPath} as '{name}' failed: {error}.");
                Report(MountTasks.MOUNT_ERROR, error);
                return;
            }

            _log?.Info($"Mounted {fullPath} as '{name}' at drive index {driveIndex} (read-only: {readOnly}).");
            Report(MountTasks.MOUNT_ATTACH_DRIVER, MountErrorCodes.MOUNT_SUCCESS);
            Report(MountTasks.MOUNT_FINALIZED, MountErrorCodes.MOUNT_SUCCESS);
        }

        /// <summary>
        /// The version of VeraCrypt this stands for, 1.26, written as VeraCrypt writes it (0x0126).
        /// </summary>
        public int GetVersion() => 0x0126;

        public bool IsMountedVolume(string path) =>
            !string.IsNullOrEmpty(path) && MountedVolumes.Values.Contains(Path.GetFullPath(path), StringComparer.OrdinalIgnoreCase);

        public void Unmount(int driveIndex)
        {
            if (MountedVolumes.TryRemove(driveIndex, out var path))
                _log?.Info($"Unmounted {path} from drive index {driveIndex}.");
        }

        private static byte[] CreateHeader(string password)
        {
            var salt = RandomNumberGenerator.GetBytes(SaltLength);
            return Magic.Concat(salt).Concat(Hash(password, salt)).ToArray();
        }

        private static byte[] ReadHeader(Stream stream)
        {
            var header = new byte[Magic.Length + SaltLength + HashLength];
            if (stream.Read(header, 0, header.Length) != header.Length || !header.Take(Magic.Length).SequenceEqual(Magic))
                return null;
            return header;
        }

        private static bool Verify(byte[] header, string password)
        {
            var salt = header.Skip(Magic.Length).Take(SaltLength).ToArray();
            var hash = header.Skip(Magic.Length + SaltLength).ToArray();
            return CryptographicOperations.FixedTimeEquals(hash, Hash(password, salt));
        }

        private static byte[] Hash(string password, byte[] salt) =>
            Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, 10000, HashAlgorithmName.SHA256, HashLength);

        private static string ToPlainText(SecureString secureString)
        {
            if (secureString == null)
                return string.Empty;

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
