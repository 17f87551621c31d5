// Stand-in for SevenZip.Compression.LZMA.Encoder of the LZMA SDK (not served here): the raw LZMA
// stream, with the SDK encoder's default properties, is written by SharpCompress's LzmaStream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	public class Encoder
	{
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
		{
			using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(false, 1 << 22, 32), false, outStream))
			{
				inStream.CopyTo(lzma);
			}
		}
	}
}
