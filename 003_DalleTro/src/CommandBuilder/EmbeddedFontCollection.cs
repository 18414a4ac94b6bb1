/*
 * Keeps an ordered list of distinct font infos and hands out 1-based font numbers by list
 * position, with 0 meaning no font. Embed looks a font up by family and style, appends it if it is
 * not yet listed, and returns its number. GetFontNo only reports the number of a font already
 * listed. Clear empties the list, so numbering restarts at 1. Enumeration yields the fonts in
 * font-number order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DalleTro.FontInfo;

namespace DalleTro.CommandBuilder
{
    /// <summary>埋め込みフォントのコレクションです。</summary>
    public class EmbeddedFontCollection : IEnumerable<OpenTypeFontInfo>
    {
        private List<OpenTypeFontInfo> mEmbeddedFonts;

        /// <summary>EmbeddedFontCollectionクラスの新しいインスタンスを初期化する</summary>
        public EmbeddedFontCollection()
        {
            mEmbeddedFonts = new List<OpenTypeFontInfo>();
        }

        #region IEnumerable<OpenTypeFontInfo> メンバ
        /// <summary>列挙子を取得します。</summary>
        /// <returns>列挙子</returns>
        public IEnumerator<OpenTypeFontInfo> GetEnumerator()
        {
            return mEmbeddedFonts.GetEnumerator();
        }
        #endregion

        #region IEnumerable メンバ
        /// <summary>列挙子を取得します。</summary>
        /// <returns>列挙子</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return mEmbeddedFonts.GetEnumerator();
        }
        #endregion

        #region Public methods
        /// <summary>フォントを埋め込みます。</summary>
        /// <param name="fontFamilyName">フォントファミリー</param>
        /// <param name="bold">ボールドにするとき true。ボールドにしないとき false。</param>
        /// <param name="italic">オブリークにするとき true。オブリークにしないとき false。</param>
        /// <returns>フォント番号、フォントが存在しないとき 0</returns>
        /// <exception cref="System.ArgumentException">
        /// fontFamilyに不適切な値を指定したときに発生します。
        /// </exception>
        public int Embed(string fontFamilyName, bool bold, bool italic)
        {
            int index;
            OpenTypeFontInfo fontInfo = SystemFontInfo.GetFontInfo(fontFamilyName, bold, italic);
            if (fontInfo == null)
            {
                index = -1;
            }
            else
            {
                // Duplicate detection relies on List.IndexOf, that is, on OpenTypeFontInfo's
                // Equals, so an equal font reuses its existing number.
                index = mEmbeddedFonts.IndexOf(fontInfo);
                if (index < 0)
                {
                    this.mEmbeddedFonts.Add(fontInfo);
                    index = this.mEmbeddedFonts.Count - 1;
                }
            }
            // Converts the 0-based index to a font number: the first font added has index 0 and
            // gets 1, and a missing font's -1 becomes 0.
            return index + 1;
        }

        /// <summary>
        /// 既に登録されている OpenTypeFontInfo のフォント番号を取得する。
        /// 未登録の場合は 0。
        /// </summary>
        /// <param name="embeddedFont">フォント情報</param>
        /// <returns>フォント番号</returns>
        public int GetFontNo(OpenTypeFontInfo embeddedFont)
        {
            int index = mEmbeddedFonts.IndexOf(embeddedFont);
            // An unlisted font gives IndexOf -1, which becomes 0.
            return index + 1;
        }

        /// <summary>
        /// 既に登録されている OpenTypeFontInfo をクリアする。
        /// </summary>
        public void Clear()
        {
            this.mEmbeddedFonts.Clear();
        }
        #endregion
    }
}
