/*
 * Keeps a string as a byte list in one fixed encoding and records whether any appended text failed
 * to survive a round trip. Each SetValue clears the bytes and the flag, then appends. Appending
 * another instance copies its bytes when the encodings are equal and otherwise decodes and
 * re-encodes it. Substring works on byte offsets and can split a multibyte character, and ToString
 * decodes all of the bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DalleTro.Edit
{
    /// <summary>指定した文字コード(プリンターのコードページ)でエンコードしたバイト列として文字列を扱うクラスです。</summary>
    /// <remarks>長さと部分文字列の位置はすべてバイト単位です。</remarks>
    public class EncodedString
    {
        private Encoding mEncoding;
        private List<byte> mBytes;
        /// <summary>
        /// The flag stays set until Clear or SetValue; it is raised by a failed string append or
        /// merged from an instance with the same encoding.
        /// </summary>
        private bool mIsEncodingError;

        /// <summary>EncodedStringクラスの新しいインスタンスを、空の値で初期化します。</summary>
        /// <param name="encoding">文字コード</param>
        public EncodedString(Encoding encoding)
        {
            mEncoding = encoding;
            mBytes = new List<byte>();
        }

        /// <summary>文字コードを取得します。</summary>
        public Encoding Encoding
        {
            get { return mEncoding; }
        }

        /// <summary>バイト数を取得します。</summary>
        public int ByteCount
        {
            get { return mBytes.Count; }
        }

        /// <summary>文字コードで表せない文字が設定または追加されたかどうかを取得します。</summary>
        public bool IsEncodingError
        {
            get { return mIsEncodingError; }
        }

        /// <summary>値を空にします。</summary>
        public void Clear()
        {
            mBytes.Clear();
            mIsEncodingError = false;
        }

        /// <summary>値を設定します。</summary>
        public void SetValue(string value)
        {
            Clear();
            Append(value);
        }

        /// <summary>値を設定します。</summary>
        public void SetValue(EncodedString value)
        {
            Clear();
            Append(value);
        }

        /// <summary>値を設定します。</summary>
        public void SetValue(byte[] value)
        {
            Clear();
            Append(value);
        }

        /// <summary>値を設定します。</summary>
        public void SetValue(char value)
        {
            Clear();
            Append(value);
        }

        /// <summary>文字列をエンコードして末尾に追加します。</summary>
        public void Append(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            // Decoding the bytes and comparing them with the input detects any character that the
            // encoding replaced during encoding.
            byte[] bytes = mEncoding.GetBytes(value);
            // 置換文字に変わった文字があれば、デコードしても元の文字列に戻らない
            if (mEncoding.GetString(bytes) != value)
            {
                mIsEncodingError = true;
            }
            mBytes.AddRange(bytes);
        }

        /// <summary>別のEncodedStringのバイト列を末尾に追加します。</summary>
        public void Append(EncodedString value)
        {
            if (value == null)
            {
                return;
            }
            // With different encodings the other value is decoded and re-encoded, and only that
            // new encoding step can raise the flag.
            if (value.mEncoding.Equals(mEncoding))
            {
                mBytes.AddRange(value.mBytes);
                mIsEncodingError |= value.mIsEncodingError;
            }
            else
            {
                Append(value.ToString());
            }
        }

        /// <summary>バイト列をそのまま末尾に追加します。</summary>
        public void Append(byte[] value)
        {
            if (value != null)
            {
                // Raw bytes are added without any check and never change the flag.
                mBytes.AddRange(value);
            }
        }

        /// <summary>文字をエンコードして末尾に追加します。</summary>
        public void Append(char value)
        {
            Append(value.ToString());
        }

        /// <summary>指定したバイト位置から指定したバイト数の部分を返します。</summary>
        /// <param name="byteStart">開始位置(0から始まるバイト位置)</param>
        /// <param name="byteCount">バイト数</param>
        /// <exception cref="ArgumentOutOfRangeException">範囲がバイト列の外にある場合</exception>
        public EncodedString Substring(int byteStart, int byteCount)
        {
            EncodedString result = new EncodedString(mEncoding);
            // Byte offsets can cut through a multibyte character, so ToString on the result may
            // decode a partial character.
            result.mBytes.AddRange(mBytes.GetRange(byteStart, byteCount));
            // The flag is copied from the whole value even when the extracted part holds no
            // replaced character.
            result.mIsEncodingError = mIsEncodingError;
            return result;
        }

        /// <summary>バイト列を返します。</summary>
        public byte[] ToBytes()
        {
            return mBytes.ToArray();
        }

        /// <summary>バイト列をデコードした文字列を返します。</summary>
        public override string ToString()
        {
            return mEncoding.GetString(mBytes.ToArray());
        }
    }
}
