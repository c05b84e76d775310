/*
 * Writes one deflate stored (uncompressed) block. It emits a 3-bit header, aligns to a byte,
 * writes LEN and its complement NLEN, then copies raw input bytes. Block size is capped by the
 * output buffer's free space and by the 16-bit LEN field. A null input produces an empty block.
 */
using System;

namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {
        public CopyEncoder()
        {
        }

        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int length = 0;
            if (input != null)
            {
                // Reserves PaddingSize bytes for the header and the two 16-bit length fields
                // before counting how much input fits.
                int count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                // 65536 - 5 = 65531, which keeps the length within a ushort LEN.
                length = Math.Min(count, MaxUncompressedBlockSize - PaddingSize);
            }
            if (isFinal)
            {
                // Writes BFINAL=1 with BTYPE=00 (stored block).
                output.WriteBits(3, 1);
            }
            else
            {
                output.WriteBits(3, 0);
            }
            output.FlushBits();
            WriteLenNLen((ushort)length, output);
            if ((input != null) && (length > 0))
            {
                output.WriteBytes(input.Buffer, input.StartIndex, length);
                input.ConsumeBytes(length);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            // NLEN is the one's complement of LEN; for example, a length of 10 (0x000A) is
            // followed by 0xFFF5.
            output.WriteUInt16((ushort)~len);
        }


        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;
    }
}
