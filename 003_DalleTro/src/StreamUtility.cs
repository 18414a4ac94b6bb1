/*
 * Compares two streams byte by byte in 8192-byte chunks, reading each one from its current
 * position to its end.
 */
using System.IO;

namespace DalleTro
{
	/// <summary>
	/// ストリームのユーティリティ。
	/// </summary>
	public class StreamUtility
	{
		/// <summary>
		/// 2つのストリームのコンテンツが等しいかどうかを取得します。
		/// </summary>
		/// <param name="streamA">比較元のストリーム。</param>
		/// <param name="streamB">比較先のストリーム。</param>
		/// <returns>コンテンツが等しければ true を、それ以外は false を返します。</returns>
		public static bool ContentsEquals(Stream streamA, Stream streamB)
		{
			bool result = true;

			byte[] streamA_Buffer = new byte[8192];
			byte[] streamB_Buffer = new byte[8192];

			// ReadFully fills the buffer as far as data allows, so chunks from both streams line
			// up even when Read returns short counts. Otherwise equal content could give unequal
			// counts.
			int streamA_Count = ReadFully(streamA, streamA_Buffer);
			int streamB_Count = ReadFully(streamB, streamB_Buffer);
			// Stops once both streams are exhausted. Two empty streams compare equal.
			while ((streamA_Count > 0) || (streamB_Count > 0))
			{
				// Different counts mean one stream ended first. For 10000 versus 10000 bytes, the
				// counts are 8192 and 8192, then 1808 and 1808.
				if (streamA_Count == streamB_Count)
				{
					for (int n = 0; n < streamA_Count; n++)
					{
						if (streamA_Buffer[n] != streamB_Buffer[n])
						{
							result = false;
							break;
						}
					}
				}
				else
				{
					result = false;
				}

				if (!result)
				{
					break;
				}

				streamA_Count = ReadFully(streamA, streamA_Buffer);
				streamB_Count = ReadFully(streamB, streamB_Buffer);
			}

			return result;
		}

		private static int ReadFully(Stream stream, byte[] buffer)
		{
			int total = 0;
			int count;
			// Stops when the buffer is full or Read returns 0 at the end of the stream.
			while ((total < buffer.Length) && ((count = stream.Read(buffer, total, buffer.Length - total)) > 0))
			{
				total += count;
			}
			return total;
		}
	}
}
