using System.IO;
using System.Text;
using BrivoTo.BaseLibrary;
using Xunit;

public class WavHelperTests
{
    [Fact]
    public void HeaderHolds44BytesOfPcmFormat()
    {
        var output = new MemoryStream();
        WavHelper.WriteWavHeader(output, 1000, 44100, 16, 2);
        var header = new BinaryReader(new MemoryStream(output.ToArray()));

        Assert.Equal(WavHelper.HEADER_LENGTH, output.Length);
        Assert.Equal("RIFF", Encoding.ASCII.GetString(header.ReadBytes(4)));
        Assert.Equal(1036u, header.ReadUInt32());
        Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(header.ReadBytes(8)));
        Assert.Equal(16u, header.ReadUInt32());
        Assert.Equal(1, header.ReadUInt16());
        Assert.Equal(2, header.ReadUInt16());
        Assert.Equal(44100, header.ReadInt32());
        Assert.Equal(176400u, header.ReadUInt32());
        Assert.Equal(4, header.ReadUInt16());
        Assert.Equal(16, header.ReadUInt16());
        Assert.Equal("data", Encoding.ASCII.GetString(header.ReadBytes(4)));
        Assert.Equal(1000u, header.ReadUInt32());
    }

    [Fact]
    public void SavesWholePcmStreamAndAppends()
    {
        var pcm = new MemoryStream(new byte[] { 1, 2, 3, 4 });
        pcm.Position = 2;
        var output = new MemoryStream();

        WavHelper.SavePcmToWav(pcm, output, 4, 8000, 16, 1);
        WavHelper.AppendPcmToWav(output, new byte[] { 5, 6 });

        var wav = output.ToArray();
        Assert.Equal(2, pcm.Position);
        Assert.Equal(WavHelper.HEADER_LENGTH + 6, wav.Length);
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, wav[WavHelper.HEADER_LENGTH..]);
    }
}
