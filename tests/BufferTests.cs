using System.Collections.Generic;
using System.Linq;
using BrivoTo.BaseLibrary;
using Xunit;

public class BufferTests
{
    static PagedArray<byte> TwoPages()
    {
        var paged = new PagedArray<byte>(2);
        paged.AddPage(new byte[] { 1, 2 });
        paged.AddPage(new byte[] { 3, 4 });
        return paged;
    }

    [Fact]
    public void PagedArrayIndexesCountsAndEnumeratesAcrossPages()
    {
        var paged = TwoPages();
        paged[3] = 5;

        Assert.Equal(3, paged[2]);
        Assert.Equal(4, paged.Count);
        Assert.Equal(new byte[] { 3, 5 }, paged.GetPages()[1]);
        Assert.Equal(new byte[] { 1, 2, 3, 5 }, paged.ToArray());
    }

    [Fact]
    public void ResetStartsAgainAtTheFirstElement()
    {
        IEnumerator<byte> enumerator = ((IEnumerable<byte>)TwoPages()).GetEnumerator();
        enumerator.MoveNext();
        enumerator.Reset();

        var read = new List<byte>();
        while (enumerator.MoveNext())
            read.Add(enumerator.Current);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, read);
    }

    [Fact]
    public void HelperReadsLittleEndianSamples()
    {
        Assert.Equal(0x0201, Helper.GetSampleAtPosition(new byte[] { 1, 2, 3, 4 }, 0));
        Assert.Equal(-1, Helper.GetSampleAtPosition(new byte[] { 0, 0xFF, 0xFF }, 1));
        Assert.Equal(0x0302, Helper.GetSampleAtPosition(TwoPages(), 1));
        Assert.Equal(new short[] { 0x0201, 0x0403 }, Helper.GetSamples(new byte[] { 1, 2, 3, 4 }));
        Assert.Equal(new short[] { 0x0201 }, Helper.GetSamples(new byte[] { 1, 2, 3 }));
    }
}
