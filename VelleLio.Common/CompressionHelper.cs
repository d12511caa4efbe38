/*
 * Gzip-compresses or decompresses a stream into a new in-memory stream, copying 4096 bytes at a
 * time from the input's current position to its end.
 */
using System.IO;
using System.IO.Compression;

namespace VelleLio.Common
{
	public class CompressionHelper
	{
		private const int BUFFER_SIZE = 4096;

		public static Stream Compress(Stream inputStream)
		{
			Stream outputStream = new MemoryStream();

			// leaveOpen keeps the memory stream usable after the GZipStream is disposed; disposing
			// is what writes the final gzip data.
			using (GZipStream compressionStream = new GZipStream(outputStream, CompressionMode.Compress, true))
			{
				int count;
				byte[] buffer = new byte[BUFFER_SIZE];
				while ((count = inputStream.Read(buffer, 0, BUFFER_SIZE)) > 0)
				{
					compressionStream.Write(buffer, 0, count);
				}
			}

			// Rewound so the caller reads the result from its start.
			outputStream.Seek(0, SeekOrigin.Begin);

			return outputStream;
		}

		public static Stream Decompress(Stream inputStream)
		{
			Stream outputStream = new MemoryStream();

			// leaveOpen leaves the caller's input stream open after decompression.
			using (GZipStream decompressionStream = new GZipStream(inputStream, CompressionMode.Decompress, true))
			{
				int count;
				byte[] buffer = new byte[BUFFER_SIZE];
				while ((count = decompressionStream.Read(buffer, 0, BUFFER_SIZE)) > 0)
				{
					outputStream.Write(buffer, 0, count);
				}
			}

			outputStream.Seek(0, SeekOrigin.Begin);

			return outputStream;
		}
	}
}
