/*
 * Checks that CopyEncoder writes deflate stored blocks, each a five-byte header before the raw
 * bytes, by inflating its output with a DeflateStream and comparing it with the input, and checks
 * how much input one block takes.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

public class CompressionTests
{
    private static byte[] Data(int n)
    {
        // Adding i / 256 shifts each 256-byte run, so a block taken from the wrong offset fails
        // the comparison.
        return Enumerable.Range(0, n).Select(i => (byte)(i * 7 + i / 256)).ToArray();
    }

    private static byte[] Inflate(byte[] deflated, int count)
    {
        using (var s = new DeflateStream(new MemoryStream(deflated, 0, count), CompressionMode.Decompress))
        using (var m = new MemoryStream())
        {
            s.CopyTo(m);
            return m.ToArray();
        }
    }

    [Fact]
    public void StoredBlocksInflateToInput()
    {
        byte[] data = Data(300);
        var buf = new byte[400];
        var output = new OutputBuffer();
        output.UpdateBuffer(buf);
        new CopyEncoder().GetBlock(new DeflateInput { Buffer = data, Count = 300 }, output, true);
        // 300 data bytes plus the 5-byte header.
        Assert.Equal(305, output.BytesWritten);
        Assert.Equal(data, Inflate(buf, output.BytesWritten));

        // A non-final block followed by a final one.
        output.UpdateBuffer(buf);
        // With the buffer set again, writing restarts at zero: 100 + 5 + 200 + 5 gives the 310
        // expected, not a total added to 305.
        var input = new DeflateInput { Buffer = data, Count = 100 };
        var encoder = new CopyEncoder();
        encoder.GetBlock(input, output, false);
        // The first call advanced StartIndex to 100, so a Count of 200 hands over the rest.
        input.Count = 200;
        encoder.GetBlock(input, output, true);
        Assert.Equal(310, output.BytesWritten);
        Assert.Equal(data, Inflate(buf, output.BytesWritten));
    }

    [Fact]
    public void NullInputWritesEmptyBlock()
    {
        var buf = new byte[16];
        var output = new OutputBuffer();
        output.UpdateBuffer(buf);
        new CopyEncoder().GetBlock(null, output, true);
        // An empty final block: the final-block header byte, then a length of zero and its ones'
        // complement.
        Assert.Equal(new byte[] { 0x01, 0, 0, 0xFF, 0xFF }, buf.Take(output.BytesWritten).ToArray());
        Assert.Empty(Inflate(buf, output.BytesWritten));
    }

    [Theory]
    [InlineData(70000, 70000, 65531)] // block size cap
    [InlineData(300, 105, 100)]       // output space: FreeBytes - 5
    public void BlockIsLimited(int inputSize, int outputSize, int taken)
    {
        byte[] data = Data(inputSize);
        var buf = new byte[outputSize];
        var output = new OutputBuffer();
        output.UpdateBuffer(buf);
        var input = new DeflateInput { Buffer = data, Count = inputSize };
        new CopyEncoder().GetBlock(input, output, true);
        Assert.Equal(taken, input.StartIndex);
        Assert.Equal(inputSize - taken, input.Count);
        // For 70000 bytes, 65531 taken plus 5 of header fill exactly 65536 bytes, and the other
        // 4469 stay in input.
        Assert.Equal(taken + 5, output.BytesWritten);
        Assert.Equal(data.Take(taken).ToArray(), Inflate(buf, output.BytesWritten));
    }
}
