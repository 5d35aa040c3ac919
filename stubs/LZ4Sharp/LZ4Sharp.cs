// Stand-in for the LZ4Sharp library: its decompressor interface and factory, handing on to the
// K4os.Compression.LZ4 package, so data compressed with LZ4Pickler.Pickle reads back whole.
using K4os.Compression.LZ4;

namespace LZ4Sharp
{
    public interface ILZ4Decompressor
    {
        byte[] Decompress(byte[] compressed);
    }

    public static class LZ4DecompressorFactory
    {
        public static ILZ4Decompressor CreateNew()
        {
            return new PicklerDecompressor();
        }

        class PicklerDecompressor : ILZ4Decompressor
        {
            public byte[] Decompress(byte[] compressed)
            {
                return LZ4Pickler.Unpickle(compressed);
            }
        }
    }
}
