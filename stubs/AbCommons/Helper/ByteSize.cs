// Stand-in for the outside library AbCommons: a size that counts in units of 1024 and writes
// B, KB, MB, GB, TB. The binary arithmetic is handed on to the ByteSize package, whose binary
// symbols (KiB, MiB, ...) are written without the "i" the callers do not expect.
using System.Globalization;

namespace AbCommons.Helper
{
    public class ByteSize
    {
        private readonly ByteSizeLib.ByteSize _size;

        public ByteSize(double bytes)
        {
            _size = ByteSizeLib.ByteSize.FromBytes(bytes);
        }

        public double MegaBytes => _size.MebiBytes;

        public double LargestWholeNumberValue => _size.LargestWholeNumberBinaryValue;

        public string LargestWholeNumberSymbol => _size.LargestWholeNumberBinarySymbol.Replace("i", string.Empty);

        public static ByteSize FromBytes(double bytes) => new ByteSize(bytes);

        public static ByteSize FromMegaBytes(double megaBytes) => new ByteSize(ByteSizeLib.ByteSize.FromMebiBytes(megaBytes).Bytes);

        public override string ToString() =>
            LargestWholeNumberValue.ToString("0.##", CultureInfo.CurrentCulture) + " " + LargestWholeNumberSymbol;
    }
}
