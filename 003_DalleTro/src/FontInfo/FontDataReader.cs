/*
 * Reads big-endian integers and fixed-length strings through one BinaryReader, so every read moves
 * the same position that BaseStream exposes. Multi-byte integers go through ReadBytesInternal,
 * while single bytes and strings are read directly.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace DalleTro.FontInfo
{
    internal class FontDataReader
    {
        private BinaryReader mReader;

        public FontDataReader(Stream input)
        {
            mReader = new BinaryReader(input);
        }

        public Stream BaseStream => mReader.BaseStream;

        public string ReadString(int byteCount, Encoding encoding)
        {
            // At end of stream, ReadBytes returns fewer bytes, and the shorter data is decoded
            // without any error.
            byte[] data = mReader.ReadBytes(byteCount);
            var result = encoding.GetString(data);
            return result;
        }

        public byte ReadByte()
        {
            return mReader.ReadByte();
        }

        public UInt16 ReadUInt16()
        {
            return BitConverter.ToUInt16(ReadBytesInternal(2), 0);
        }

        public Int16 ReadInt16()
        {
            return BitConverter.ToInt16(ReadBytesInternal(2), 0);
        }

        public UInt32 ReadUInt32()
        {
            return BitConverter.ToUInt32(ReadBytesInternal(4), 0);
        }

        public Int32 ReadInt32()
        {
            return BitConverter.ToInt32(ReadBytesInternal(4), 0);
        }

        public UInt64 ReadUInt64()
        {
            return BitConverter.ToUInt64(ReadBytesInternal(8), 0);
        }

        public Int64 ReadInt64()
        {
            return BitConverter.ToInt64(ReadBytesInternal(8), 0);
        }

        // リトルエンディアンの環境ならバイト列を逆順にしたものを返す
        // ビッグエンディアンの環境ならそのままのバイト列を返す
        private byte[] ReadBytesInternal(int count)
        {
            // On a little-endian host, the bytes 01 02 are reversed to 02 01, so ReadUInt16
            // returns 0x0102, which is 258. At end of stream a short array comes back, and the
            // BitConverter call then throws ArgumentException.
            byte[] bytes = mReader.ReadBytes(count);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
