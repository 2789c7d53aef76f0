/*
 * Reads signed 16-bit little-endian samples, two bytes each, from raw PCM held either in a plain
 * array or in a PagedArray.
 */
namespace BrivoTo.BaseLibrary
{
	public static class Helper
	{
		public const int BYTES_PER_SAMPLE = 2;

		public static int GetSamplesCount(byte[] rawData)
		{
			// An odd trailing byte is not counted: 5 bytes give 2 samples.
			return rawData.Length / BYTES_PER_SAMPLE;
		}

		/// <summary>
		/// The combined int is cast to short, so the bytes {0xFF, 0xFF} read as -1; position + 1
		/// must still lie inside the data.
		/// </summary>
		public static short GetSampleAtPosition(byte[] rawData, int position)
		{
			/*
			 * rawData = {0x01,0x02,0x03,0x04}
			 * 
			 * position: 0
			 * ((rawData[1] << 8) | rawData[0]) 
			 *	0000 0010
			 *	<< 8 = 0x 0200
			 *	|
			 *	0000 0001
			 *	
			 *	0x0201
			 */
			return (short)(rawData[position + 1] << 8 | rawData[position]);
		}

		public static short GetSampleAtPosition(PagedArray<byte> rawData, int position)
		{
			/*
			 * rawData = {0x01,0x02,0x03,0x04}
			 * 
			 * position: 0
			 * ((rawData[1] << 8) | rawData[0]) 
			 *	0000 0010
			 *	<< 8 = 0x 0200
			 *	|
			 *	0000 0001
			 *	
			 *	0x0201
			 */
			return (short)(rawData[position+1] << 8 | rawData[position]);
		}

		public static short[] GetSamples(byte[] rawData)
		{
			var samples = new short[GetSamplesCount(rawData)];
			// The i + 1 bound skips an odd last byte, matching the count from GetSamplesCount.
			for (int i = 0; i + 1 < rawData.Length; i += BYTES_PER_SAMPLE)
			{
				samples[i / BYTES_PER_SAMPLE] = (short)(rawData[i + 1] << 8 | rawData[i]);
			}
			return samples;
		}
	}

}
