/*
 * Writes PCM audio as a WAV file: a canonical 44-byte RIFF header with a PCM fmt chunk and a data
 * chunk, followed by the raw bytes. SavePcmToWav writes the header and then copies an entire
 * seekable source stream. AppendPcmToWav adds bytes at the output's current position and leaves
 * the header as it is.
 */
using System;
using System.IO;

namespace BrivoTo.BaseLibrary
{
	public class WavHelper
	{
		public const int HEADER_LENGTH = 44;

		public static void WriteWavHeader(Stream outputStream, int rawLength, int sampleRate, int bitsPerSample, int channels)
		{
			if (outputStream.Position != 0)
			{
				// This only logs in debug builds; the header is still written at the current
				// position.
				System.Diagnostics.Debug.WriteLine("OutputStream position is not 0 when writing WavHeader!");
			}
            
			// BinaryWriter writes little-endian values and one byte per ASCII char. Example: 88200
			// data bytes at 44100 Hz, 16 bits and mono give ChunkSize 88236 (the 36 header bytes
			// after the size field plus the data), ByteRate 88200 and BlockAlign 2. The writer is
			// not disposed, so the stream stays open.
			var wr = new BinaryWriter(outputStream);

			// ChunkID
			wr.Write("RIFF".ToCharArray());

			// ChunkSize
			wr.Write((UInt32)(rawLength + 36));

			// Format
			wr.Write("WAVE".ToCharArray());

			// Subchunk1ID
			wr.Write("fmt ".ToCharArray());

			// Subchunk1Size
			wr.Write((UInt32)16);

			// AudioFormat
			wr.Write((UInt16)1);

			// NumChannels
			wr.Write((UInt16)channels);
            
			// SampleRate
			wr.Write(sampleRate);

			// ByteRate
			wr.Write((UInt32)(bitsPerSample * sampleRate * channels / 8));

			// BlockAlign
			wr.Write((UInt16)(bitsPerSample * channels / 8));

			// BitsPerSample
			wr.Write((UInt16)bitsPerSample);

			// Subchunk2ID
			wr.Write("data".ToCharArray());

			// Subchunk2Size
			wr.Write((UInt32)rawLength);
		}

		/// <param name="rawLength">Length of rawData</param>
		/// <param name="rawData">16bit PCM raw Data</param>
		public static void SavePcmToWav(Stream rawData, Stream output, int rawLength, int sampleRate, int bitsPerSample, int channels)
		{
			// The header uses rawLength as given, while the copy below takes every byte of
			// rawData, so the two agree only when rawLength is the full source length.
			WriteWavHeader(output, rawLength, sampleRate, bitsPerSample, channels);
			long originalPosition = rawData.Position;
			// Copies from the start regardless of the current position and restores that position
			// afterwards, so rawData must be seekable.
			rawData.Seek(0, SeekOrigin.Begin);
			BinaryWriter wr = new BinaryWriter(output);
			// Reads in 4 KB chunks; the last read may be shorter, which is why only bytesRead
			// bytes are written.
			byte[] buff = new byte[4096];
			int bytesRead;
			while ((bytesRead = rawData.Read(buff, 0, buff.Length)) > 0)
			{
				wr.Write(buff, 0, bytesRead);
			}
			rawData.Seek(originalPosition, SeekOrigin.Begin);
		}

		/// <param name="rawDataToAppend">16bit PCM raw Data to append</param>
		public static void AppendPcmToWav(Stream orinalStream, byte[] rawDataToAppend)
		{
			var insertWriter = new BinaryWriter(orinalStream);

			// Bytes go at the stream's current position; the header's size fields keep their old
			// values.
			insertWriter.Write(rawDataToAppend, 0, rawDataToAppend.Length);
            
		}
	}
}
