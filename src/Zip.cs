using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    /// <summary>
    /// LZMA (7-Zip "alone" format: 5 property bytes, the 8-byte unpacked size, then the data).
    /// </summary>
    public static class Zip
    {
        public static byte[] UnZipDate(byte[] data)
        {
            byte[] props = new byte[5];
            Array.Copy(data, 0, props, 0, 5);
            long outSize = BitConverter.ToInt64(data, 5);
            using (MemoryStream input = new MemoryStream(data, 13, data.Length - 13))
            using (LzmaStream lzma = new LzmaStream(props, input, data.Length - 13, outSize))
            using (MemoryStream output = new MemoryStream())
            {
                lzma.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
