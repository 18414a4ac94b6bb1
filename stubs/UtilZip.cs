// Stand-in for Util.Zip (ZipStream, ZipEntry, CompressionMethodType, Crc32), the zip library of the
// project's maker, which no registry serves. Written over SharpZipLib with only the members the
// suite calls. One ZipStream both reads and writes: the entries of the base stream are read when it
// is opened, written entries are kept in memory and the whole archive is written back to the base
// stream on Flush, Close or Dispose. Extra fields are kept byte for byte, and an Info-ZIP Unicode
// path record ("up") names the entry when an archive is read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace Util.Zip
{
	/// <summary>Compression method of an entry.</summary>
	public enum CompressionMethodType
	{
		Stored = 0,
		Deflated = 8,
	}

	/// <summary>CRC-32 checksum.</summary>
	public class Crc32
	{
		private readonly ICSharpCode.SharpZipLib.Checksum.Crc32 mCrc = new ICSharpCode.SharpZipLib.Checksum.Crc32();

		public void Update(byte[] buffer)
		{
			mCrc.Update(buffer);
		}

		public long Value
		{
			get { return mCrc.Value; }
		}
	}

	/// <summary>One entry of a zip archive.</summary>
	public class ZipEntry
	{
		private const int UnicodePathHeaderId = 0x7075;

		internal byte[] mData;
		internal SharpZip.ZipEntry mSource;

		public ZipEntry(string name)
		{
			Name = name;
			Time = DateTime.Now;
			Method = CompressionMethodType.Deflated;
		}

		public string Name { get; private set; }

		public DateTime Time { get; set; }

		public CompressionMethodType Method { get; set; }

		/// <summary>The raw extra field: records of a 2-byte id, a 2-byte length and the data.</summary>
		public byte[] Extra { get; set; }

		/// <summary>Uncompressed size.</summary>
		public long Size { get; internal set; }

		public bool IsDirectory
		{
			get { return Name.EndsWith("/", StringComparison.Ordinal) || Name.EndsWith("\\", StringComparison.Ordinal); }
		}

		/// <summary>Returns the data of the extra record with the given id, or null.</summary>
		public byte[] FindExtraData(ushort headerId)
		{
			byte[] extra = Extra;
			if (extra == null)
			{
				return null;
			}
			int index = 0;
			while (index + 4 <= extra.Length)
			{
				int id = extra[index] | (extra[index + 1] << 8);
				int length = extra[index + 2] | (extra[index + 3] << 8);
				if (index + 4 + length > extra.Length)
				{
					break;
				}
				if (id == headerId)
				{
					byte[] data = new byte[length];
					Buffer.BlockCopy(extra, index + 4, data, 0, length);
					return data;
				}
				index += 4 + length;
			}
			return null;
		}

		internal static ZipEntry FromSharpZip(SharpZip.ZipEntry source)
		{
			ZipEntry entry = new ZipEntry(source.Name);
			entry.Time = source.DateTime;
			entry.Method = source.CompressionMethod == SharpZip.CompressionMethod.Stored ? CompressionMethodType.Stored : CompressionMethodType.Deflated;
			entry.Extra = source.ExtraData;
			entry.Size = source.Size;
			entry.mSource = source;
			// Version 1 of the Unicode path record holds the CRC of the stored name, then the name in UTF-8.
			byte[] unicodePath = entry.FindExtraData(UnicodePathHeaderId);
			if (unicodePath != null && unicodePath.Length > 5 && unicodePath[0] == 1)
			{
				entry.Name = Encoding.UTF8.GetString(unicodePath, 5, unicodePath.Length - 5);
			}
			return entry;
		}
	}

	/// <summary>A zip archive over a stream that entries are read from and written to.</summary>
	public class ZipStream : IDisposable
	{
		private Stream mBaseStream;
		private readonly bool mLeaveOpen;
		private SharpZip.ZipFile mZipFile;
		private readonly List<ZipEntry> mEntries = new List<ZipEntry>();
		private int mReadIndex = -1;
		private Stream mReadStream;
		private ZipEntry mWriteEntry;
		private MemoryStream mWriteBuffer;
		private bool mChanged;

		/// <summary>Opens the archive held by the stream, if any.</summary>
		/// <param name="baseStream">stream of the archive</param>
		/// <param name="leaveOpen">true to leave the stream open when this object is closed</param>
		public ZipStream(Stream baseStream, bool leaveOpen)
		{
			mBaseStream = baseStream;
			mLeaveOpen = leaveOpen;
			if (baseStream.CanRead && baseStream.CanSeek && baseStream.Length > 0)
			{
				mZipFile = new SharpZip.ZipFile(baseStream, true);
				foreach (SharpZip.ZipEntry entry in mZipFile)
				{
					mEntries.Add(ZipEntry.FromSharpZip(entry));
				}
			}
		}

		#region Reading

		public ZipEntry GetFirstEntry()
		{
			return SelectEntry(0);
		}

		public ZipEntry GetNextEntry()
		{
			return SelectEntry(mReadIndex + 1);
		}

		/// <summary>Selects the entry with the given name for reading; null when there is none.</summary>
		public ZipEntry GetEntry(string name)
		{
			int index = mEntries.FindIndex(e => string.Equals(e.Name, name, StringComparison.Ordinal));
			if (index < 0)
			{
				index = mEntries.FindIndex(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
			}
			if (index < 0)
			{
				CloseReadStream();
				return null;
			}
			return SelectEntry(index);
		}

		/// <summary>Reads data of the selected entry; 0 at its end.</summary>
		public int Read(byte[] buffer)
		{
			if (mReadStream == null)
			{
				return 0;
			}
			int total = 0;
			while (total < buffer.Length)
			{
				int size = mReadStream.Read(buffer, total, buffer.Length - total);
				if (size <= 0)
				{
					break;
				}
				total += size;
			}
			return total;
		}

		private ZipEntry SelectEntry(int index)
		{
			CloseReadStream();
			if (index < 0 || index >= mEntries.Count)
			{
				mReadIndex = mEntries.Count;
				return null;
			}
			mReadIndex = index;
			mReadStream = OpenEntry(mEntries[index]);
			return mEntries[index];
		}

		private Stream OpenEntry(ZipEntry entry)
		{
			if (entry.mData != null)
			{
				return new MemoryStream(entry.mData, false);
			}
			if (entry.mSource != null && mZipFile != null)
			{
				return mZipFile.GetInputStream(entry.mSource);
			}
			return new MemoryStream(new byte[0], false);
		}

		private byte[] ReadAll(ZipEntry entry)
		{
			using (Stream input = OpenEntry(entry))
			using (MemoryStream output = new MemoryStream())
			{
				input.CopyTo(output);
				return output.ToArray();
			}
		}

		private void CloseReadStream()
		{
			if (mReadStream != null)
			{
				mReadStream.Dispose();
				mReadStream = null;
			}
		}

		#endregion

		#region Writing

		/// <summary>Starts a new entry; the data follows through Write.</summary>
		public void PutNextEntry(ZipEntry entry)
		{
			CloseEntry();
			mWriteEntry = entry;
			mWriteBuffer = new MemoryStream();
		}

		/// <summary>Copies the selected entry of another archive, its data and its extra field.</summary>
		public void PutNextEntry(ZipStream source)
		{
			CloseEntry();
			ZipEntry sourceEntry = source.mReadIndex >= 0 && source.mReadIndex < source.mEntries.Count ? source.mEntries[source.mReadIndex] : null;
			if (sourceEntry == null)
			{
				throw new InvalidOperationException();
			}
			ZipEntry entry = new ZipEntry(sourceEntry.Name);
			entry.Time = sourceEntry.Time;
			entry.Method = sourceEntry.Method;
			entry.Extra = sourceEntry.Extra;
			entry.mData = source.ReadAll(sourceEntry);
			entry.Size = entry.mData.Length;
			AddEntry(entry);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			if (mWriteBuffer == null)
			{
				throw new InvalidOperationException();
			}
			mWriteBuffer.Write(buffer, offset, count);
		}

		/// <summary>Ends the entry being written.</summary>
		public void CloseEntry()
		{
			if (mWriteEntry != null)
			{
				mWriteEntry.mData = mWriteBuffer.ToArray();
				mWriteEntry.Size = mWriteEntry.mData.Length;
				AddEntry(mWriteEntry);
				mWriteEntry = null;
				mWriteBuffer = null;
			}
		}

		private void AddEntry(ZipEntry entry)
		{
			mEntries.Add(entry);
			mChanged = true;
		}

		/// <summary>Writes the archive to the base stream when entries were added.</summary>
		public void Flush()
		{
			CloseEntry();
			if (!mChanged || mBaseStream == null)
			{
				return;
			}
			if (!mBaseStream.CanWrite)
			{
				throw new NotSupportedException();
			}
			CloseReadStream();
			mReadIndex = -1;
			// The data of entries read from the base stream is taken into memory before the stream
			// is overwritten.
			foreach (ZipEntry entry in mEntries)
			{
				if (entry.mData == null)
				{
					entry.mData = ReadAll(entry);
				}
				entry.mSource = null;
			}
			if (mZipFile != null)
			{
				mZipFile.Close();
				mZipFile = null;
			}

			mBaseStream.Position = 0;
			mBaseStream.SetLength(0);
			SharpZip.ZipOutputStream output = new SharpZip.ZipOutputStream(mBaseStream, SharpZip.StringCodec.FromEncoding(Encoding.UTF8));
			output.IsStreamOwner = false;
			output.UseZip64 = SharpZip.UseZip64.Off;
			foreach (ZipEntry entry in mEntries)
			{
				SharpZip.ZipEntry outEntry = new SharpZip.ZipEntry(entry.Name);
				outEntry.IsUnicodeText = true;
				outEntry.DateTime = entry.Time;
				outEntry.CompressionMethod = entry.Method == CompressionMethodType.Stored ? SharpZip.CompressionMethod.Stored : SharpZip.CompressionMethod.Deflated;
				if (entry.Extra != null)
				{
					outEntry.ExtraData = entry.Extra;
				}
				outEntry.Size = entry.mData.Length;
				if (outEntry.CompressionMethod == SharpZip.CompressionMethod.Stored)
				{
					ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
					crc.Update(entry.mData);
					outEntry.Crc = crc.Value;
					outEntry.CompressedSize = entry.mData.Length;
				}
				output.PutNextEntry(outEntry);
				output.Write(entry.mData, 0, entry.mData.Length);
				output.CloseEntry();
			}
			output.Finish();
			output.Dispose();
			mBaseStream.Flush();
			mChanged = false;
		}

		#endregion

		public void Close()
		{
			Dispose();
		}

		public void Dispose()
		{
			if (mBaseStream == null)
			{
				return;
			}
			try
			{
				Flush();
			}
			finally
			{
				CloseReadStream();
				if (mZipFile != null)
				{
					mZipFile.Close();
					mZipFile = null;
				}
				if (!mLeaveOpen)
				{
					mBaseStream.Dispose();
				}
				mBaseStream = null;
			}
		}
	}
}
