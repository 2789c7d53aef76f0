/*
 * Detects beats in a stream of 16-bit PCM bytes and publishes the beat count, the latest tempo and
 * the average tempo as realtime properties. Each chunk passed to SendData after Start is appended
 * to Raw as a page. findBeats then scans forward from the saved byte offset i, so each sample is
 * looked at once across calls. A beat starts when the absolute sample rises past BeatTopLimit and
 * ends when it falls below BeatBottomLimit. Each start is stored as an absolute sample index, and
 * analyzeBeats recomputes the tempo from those indexes, while droppedBytes keeps indexes absolute
 * after old pages are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivoTo.BaseLibrary;

namespace BrivoTo.Analysers
{
    public class BpmAnalyser:RealTimeAnalyserBase
    {
        IntegerRealtimeProperty AverageBPM;
        IntegerRealtimeProperty CurrentBPM;
        IntegerRealtimeProperty TotalBeats;
        /// <summary>
        /// Page length in bytes given to PagedArray, whose indexing treats every added chunk as
        /// exactly this long.
        /// </summary>
        int rawDataBufferSize;
        PagedArray<byte> Raw;
        /// <summary>
        /// Byte offset in Raw of the next sample pair to compare; it survives between calls so
        /// scanning resumes where it stopped, and it is shifted back when pages are dropped.
        /// </summary>
        int i = 0;
        public short BeatTopLimit { get; set; }
        public short BeatBottomLimit { get; set; }

        /// <summary>
        /// Beats as Raw Indexes of sample (2 bytes)!
        /// </summary>
        public List<int> beatStarts = new List<int>();
        /// <summary>
        /// Tells, if Beats allready are begin analysed
        /// </summary>
        bool analysing = false;
        /// <summary>
        /// Sample index of the beat in progress, or -1 when none is open; this keeps one loud
        /// stretch from being counted as several beats.
        /// </summary>
        int currentBeatStart = -1;
        int max = 0;
        /// <summary>
        /// Bytes of the pages already dropped from Raw, so beat indexes count from the start.
        /// </summary>
        int droppedBytes = 0;

        /// <param name="rawDataBufferSize">Number of bytes stored in Memory for analyse</param>
        public BpmAnalyser(int sampleRate, int bitsPerSample, int rawDataBufferSize)
            :base(sampleRate, bitsPerSample)
        {
            this.rawDataBufferSize = rawDataBufferSize;
            Status = "waiting for signal";

            Raw = new PagedArray<byte>(rawDataBufferSize);
            AverageBPM = new IntegerRealtimeProperty("Average BPM");
            CurrentBPM = new IntegerRealtimeProperty("Current BPM");
            TotalBeats = new IntegerRealtimeProperty("TotalBeats");

            BeatTopLimit = 26213;
            // The lower limit gives hysteresis: 26213 * 0.9 truncates to 23591, and the signal
            // must fall below it before a new beat can start; setting BeatTopLimit later leaves
            // this value unchanged.
            BeatBottomLimit = (short)(BeatTopLimit * 0.9);

        }

        public override void Start()
        {
            // Start clears the scan position, the beat list and the buffer, so after a restart
            // beats and indexes count from zero.
            i = 0;
            droppedBytes = 0;
            currentBeatStart = -1;
            analysing = false;
            beatStarts = new List<int>();
            Raw = new PagedArray<byte>(rawDataBufferSize);
            base.Start();
        }

        protected override void recieveData(byte[] pcmData)
        {
            Raw.AddPage(pcmData);
            // The flag keeps a chunk from starting a second scan while one is running; the page is
            // still stored and is scanned by the next call.
            if (!analysing)
                findBeats();
        }

        private void findBeats()
        {
            analysing = true;
            if (Raw.Count <= Helper.BYTES_PER_SAMPLE)
                return;
            int prev;
			// cur starts as the sample at i, which the previous call read last; the loop then
			// compares each pair of samples at i and i + 2.
			int cur = Math.Abs((int)Helper.GetSampleAtPosition(Raw, i));
			// Stops two bytes short so that the sample at i + 2 can be read.
			for (; i < Raw.Count - Helper.BYTES_PER_SAMPLE; i += Helper.BYTES_PER_SAMPLE)
            {
                prev = cur;
				cur = Math.Abs((int)Helper.GetSampleAtPosition(Raw, i + Helper.BYTES_PER_SAMPLE));
				if (cur > max)
				{
					max = cur;
				}
                
                // A rising crossing of the top limit with no open beat starts a beat, indexed at
                // the sample just before the crossing and counted from the start of the run; for
                // example, droppedBytes 8192 and i 100 give sample 4146.
                if (cur > BeatTopLimit && prev < BeatTopLimit && currentBeatStart < 0)
                {
					currentBeatStart = (droppedBytes + i) / Helper.BYTES_PER_SAMPLE;
					beatStarts.Add(currentBeatStart);
                    analyzeBeats();
                }
                else if (cur < BeatBottomLimit && prev > BeatBottomLimit && currentBeatStart >= 0)
                {
                    // Falling below the bottom limit closes the beat, so the next rise past the
                    // top limit counts as a new beat.
                    currentBeatStart = -1;
                }
            }
            // Only the page holding i is read again, so earlier pages are dropped to keep memory
            // bounded on a long run.
            int firstKept = i / rawDataBufferSize;
            // Example with 4096-byte pages: i 9000 gives firstKept 2, so pages 0 and 1 are
            // dropped, i becomes 808 and droppedBytes grows by 8192.
            if (firstKept > 0)
            {
                var pages = Raw.GetPages();
                Raw = new PagedArray<byte>(rawDataBufferSize);
                for (int page = firstKept; page < pages.Length; page++)
                    Raw.AddPage(pages[page]);
                i -= firstKept * rawDataBufferSize;
                droppedBytes += firstKept * rawDataBufferSize;
            }
            analysing = false;
        }

        private void analyzeBeats()
        {
            // Tempo needs at least two beats; with only one, just the count is updated.
            TotalBeats.Value = beatStarts.Count;
            if (beatStarts.Count > 1)
            {
                // The gap between the last two beats in samples, divided by SampleRate, gives
                // seconds per beat; at 44100 Hz a gap of 22050 samples is 0.5 s, or 120 BPM.
                double pulse = (double)Math.Abs(beatStarts[beatStarts.Count - 1] - beatStarts[beatStarts.Count - 2]) / SampleRate;
                double bpm = 1 / pulse;
                CurrentBPM.Value = (int)Math.Round(bpm * 60.0);
                // Average rate over the span from the first to the last beat, which holds one beat
                // interval fewer than there are beats.
                pulse = (double)Math.Abs(beatStarts[beatStarts.Count - 1] - beatStarts[0]) / SampleRate;
                // Example at 44100 Hz: beats at 0, 22050 and 44100 span 1 s with 2 intervals,
                // giving 120 BPM.
                bpm = 1 / pulse * (beatStarts.Count - 1);
                AverageBPM.Value = (int)Math.Round(bpm * 60.0);
            }
        }

        public override List<RealtimePropertyBase> GetProperties()
        {
            // Each call builds a new list holding the same three property objects, so subscribers
            // keep seeing later updates.
            List<RealtimePropertyBase> properties = new List<RealtimePropertyBase>();
            properties.Add(AverageBPM);
            properties.Add(CurrentBPM);
            properties.Add(TotalBeats);
            return properties;
        }
    }
}
