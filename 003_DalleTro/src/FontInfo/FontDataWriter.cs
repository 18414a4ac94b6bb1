/*
 * Writes values to a stream in big-endian byte order, as the OpenType specification requires. Each
 * integer is turned into bytes with BitConverter, and the bytes are reversed on little-endian
 * machines. Strings are written as the bytes of the given encoding, with no length or terminator,
 * and single bytes are written unchanged.
 */
using System;
using System.Text;
using System.IO;

namespace DalleTro.FontInfo
{
    class FontDataWriter
    {
        private BinaryWriter mWriter;

        public FontDataWriter(Stream output)
        {
            // No Dispose is offered, so the caller keeps ownership of the stream.
            mWriter = new BinaryWriter(output);
        }

        public Stream BaseStream
        {
            get { return mWriter.BaseStream; }
        }

        public void Write(string data, Encoding encoding)
        {
            byte[] buf = encoding.GetBytes(data);
            mWriter.Write(buf);
        }

        public void Write(byte data)
        {
            mWriter.Write(data);
        }

        public void Write(ushort data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        public void Write(short data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        public void Write(uint data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        public void Write(int data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        public void Write(ulong data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        public void Write(long data)
        {
            byte[] buf = BitConverter.GetBytes(data);
            WriteBytesInternal(buf);
        }

        private void WriteBytesInternal(byte[] data)
        {
            byte[] source;
            if (BitConverter.IsLittleEndian)
            {
                // バイトデータ配列をOpen Type仕様(ビッグエンディアン)に合わせて反転させます
                source = new byte[data.Length];
                // The bytes are copied before reversing, so the array passed in is not changed.
                // For example, ushort 0x1234 becomes bytes 12 34.
                Array.Copy(data, source, data.Length);
                Array.Reverse(source);
            }
            else
            {
                source = data;
            }

            mWriter.Write(source);
        }
    }
}
