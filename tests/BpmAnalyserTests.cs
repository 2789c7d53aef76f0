using System;
using System.Collections.Generic;
using System.Linq;
using BrivoTo.Analysers;
using Xunit;

public class BpmAnalyserTests
{
    const int SampleRate = 44100;
    const int PageSize = 4096;

    // 6 s of silence with a 2000-sample pulse at +30000 every 22050 samples (120 BPM), in full pages.
    static List<byte[]> ClickTrack(int firstPulse)
    {
        var bytes = new byte[(6 * SampleRate * 2) / PageSize * PageSize];
        for (int start = firstPulse; start < bytes.Length / 2; start += SampleRate / 2)
            for (int s = start; s < start + 2000 && s < bytes.Length / 2; s++)
                BitConverter.GetBytes((short)30000).CopyTo(bytes, s * 2);
        return Enumerable.Range(0, bytes.Length / PageSize)
            .Select(p => bytes.Skip(p * PageSize).Take(PageSize).ToArray()).ToList();
    }

    static Dictionary<string, string> Run(BpmAnalyser analyser, IEnumerable<byte[]> pages)
    {
        foreach (var page in pages)
            analyser.SendData(page);
        return analyser.GetProperties().ToDictionary(p => p.Name, p => p.FormattedValue);
    }

    [Theory]
    [InlineData(100)]
    [InlineData(1)] // the first beat is found at sample index 0
    public void SteadyClickTrackGives120Bpm(int firstPulse)
    {
        var analyser = new BpmAnalyser(SampleRate, 16, PageSize);
        analyser.Start();
        var values = Run(analyser, ClickTrack(firstPulse));

        Assert.Equal("120", values["Current BPM"]);
        Assert.Equal("120", values["Average BPM"]);
        Assert.Equal("12", values["TotalBeats"]);
    }

    [Fact]
    public void DataBeforeStartOrAfterStopIsIgnored()
    {
        var analyser = new BpmAnalyser(SampleRate, 16, PageSize);
        var track = ClickTrack(100);
        Assert.Equal("0", Run(analyser, track)["TotalBeats"]);

        analyser.Start();
        Run(analyser, track.Take(track.Count / 2));
        analyser.Stop();
        Assert.Equal("6", Run(analyser, track.Skip(track.Count / 2))["TotalBeats"]);
    }

    [Fact]
    public void StartClearsThePreviousRun()
    {
        var analyser = new BpmAnalyser(SampleRate, 16, PageSize);
        analyser.Start();
        Run(analyser, ClickTrack(100));
        analyser.Start();
        var values = Run(analyser, ClickTrack(100));

        Assert.Equal("12", values["TotalBeats"]);
        Assert.Equal("120", values["Average BPM"]);
    }

    [Fact]
    public void LongRunKeepsMemoryBounded()
    {
        var analyser = new BpmAnalyser(SampleRate, 16, PageSize);
        analyser.Start();
        long before = GC.GetTotalMemory(true);
        for (int page = 0; page < 4000; page++)
            analyser.SendData(new byte[PageSize]);

        Assert.True(GC.GetTotalMemory(true) - before < 4000000);
        GC.KeepAlive(analyser);
    }
}
