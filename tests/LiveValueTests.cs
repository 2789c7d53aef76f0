using System.Collections.Generic;
using BrivoTo.Analysers;
using BrivoTo.BaseLibrary;
using Xunit;

public class LiveValueTests
{
    // A caller's own analyser, built on the library's base class as BpmAnalyser is.
    class StatusAnalyser : RealTimeAnalyserBase
    {
        public StatusAnalyser() : base(44100, 16) { }
        public void SetStatus(string status) { Status = status; }
        public override List<RealtimePropertyBase> GetProperties() { return new List<RealtimePropertyBase>(); }
        protected override void recieveData(byte[] pcmData) { }
    }

    [Fact]
    public void IntegerPropertyRaisesChangesOnEveryAssignment()
    {
        var property = new IntegerRealtimeProperty("Current BPM");
        var raised = new List<string>();
        property.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

        property.Value = 120;
        property.Value = 120;

        Assert.Equal("120", property.FormattedValue);
        Assert.Equal(new[] { "RealtimeValue", "FormattedValue", "RealtimeValue", "FormattedValue" }, raised);
    }

    [Fact]
    public void StatusRaisesOnlyOnChange()
    {
        Assert.Equal("waiting for signal", new BpmAnalyser(44100, 16, 4096).Status);

        var analyser = new StatusAnalyser();
        var raised = new List<string>();
        analyser.PropertyChanged += (sender, e) => raised.Add(e.PropertyName + "=" + analyser.Status);
        analyser.SetStatus("analysing");
        analyser.SetStatus("analysing");

        Assert.Equal(new[] { "Status=analysing" }, raised);
    }
}
