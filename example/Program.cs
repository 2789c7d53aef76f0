using System;
using System.IO;
using BrivoTo.Analysers;
using BrivoTo.BaseLibrary;

// Prints the BPM of a 16-bit mono PCM WAV file: dotnet run --project example -- file.wav
public static class Program
{
    const int PageSize = 4096;

    public static int Main(string[] args)
    {
        byte[] wav = null;
        try
        {
            if (args.Length == 1)
                wav = File.ReadAllBytes(args[0]);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
        {
        }
        if (wav == null || wav.Length < WavHelper.HEADER_LENGTH)
        {
            Console.Error.WriteLine("usage: BpmExample <16-bit mono PCM WAV file>");
            return 1;
        }

        int sampleRate = BitConverter.ToInt32(wav, 24);
        var analyser = new BpmAnalyser(sampleRate, 16, PageSize);
        analyser.Start();
        // PagedArray assumes every page holds exactly PageSize bytes, so only full pages are sent.
        for (int offset = WavHelper.HEADER_LENGTH; offset + PageSize <= wav.Length; offset += PageSize)
        {
            var page = new byte[PageSize];
            Array.Copy(wav, offset, page, 0, PageSize);
            analyser.SendData(page);
        }
        analyser.Stop();

        foreach (var property in analyser.GetProperties())
            Console.WriteLine(property.Name + ": " + property.FormattedValue);
        return 0;
    }
}
