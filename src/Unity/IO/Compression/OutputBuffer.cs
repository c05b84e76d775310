/*
 * Packs bits and bytes into a byte array. WriteBits gathers bits in a 32-bit accumulator and
 * spills whole bytes low-first, and FlushBits pads the partial byte with zeros. WriteBytes and
 * WriteUInt16 store whole bytes at pos. UpdateBuffer swaps in a new array and restarts pos without
 * clearing the pending bits.
 */
namespace Unity.IO.Compression
{
    /// <summary>
    /// Writes bits (least significant first) and bytes into a byte array.
    /// </summary>
    internal class OutputBuffer
    {
        private byte[] byteBuffer;
        private int pos;
        private uint bitBuf;
        private int bitCount;

        public int BytesWritten
        {
            get { return pos; }
        }

        public int FreeBytes
        {
            get { return byteBuffer.Length - pos; }
        }

        public int BitsInBuffer
        {
            // Bytes that the pending bits would fill, rounded up; after WriteBits fewer than 8
            // bits stay pending, so this is 0 or 1.
            get { return (bitCount + 7) / 8; }
        }

        public void UpdateBuffer(byte[] output)
        {
            byteBuffer = output;
            pos = 0;
        }

        public void WriteBits(int n, uint bits)
        {
            // New bits go above the pending ones: with 3 pending and n = 6, bitCount becomes 9,
            // one byte is stored and 1 bit stays.
            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        public void FlushBits()
        {
            // Zero bits up to the byte boundary write out the last partial byte.
            WriteBits((8 - bitCount) % 8, 0);
        }

        public void WriteBytes(byte[] array, int offset, int count)
        {
            // Bytes go straight to pos, so pending bits must be flushed first or they would land
            // after these bytes.
            System.Buffer.BlockCopy(array, offset, byteBuffer, pos, count);
            pos += count;
        }

        public void WriteUInt16(ushort value)
        {
            // Low byte first.
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }
    }
}
