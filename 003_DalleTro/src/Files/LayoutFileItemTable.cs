/*
 * Holds one table element of a layout file for XmlSerializer: row and column counts, line widths,
 * hex-encoded line patterns, a corner radius, per-boundary sizes and two merge-flag grids. The
 * public fields are written under the element names set by their attributes, with the byte
 * patterns as hexBinary text. The constructor gives a 3-row, 2-column default whose array lengths
 * follow from the counts, and Clone gives the copy its own arrays.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// テーブル要素を表すLayoutFileItemTableクラス。
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "Table")]
    public class LayoutFileItemTable : LayoutFileItem
    {
        #region フィールド

        /// <summary>
        /// この行数まで処理を行います
        /// </summary>
        [XmlElement(ElementName = "RowCount")]
        public int RowCount;

        /// <summary>
        /// この列数まで処理を行います
        /// </summary>
        [XmlElement(ElementName = "ColCount")]
        public int ColCount;

        /// <summary>
        /// フレーム線の太さ[ドット]
        /// </summary>
        [XmlElement(ElementName = "FrameLineWidth")]
        public int FrameLineWidth;

        /// <summary>
        /// 水平線の太さ[ドット]
        /// </summary>
        [XmlElement(ElementName = "HorizontalLineWidth")]
        public int HorizontalLineWidth;

        /// <summary>
        /// 垂直線の太さ[ドット]
        /// </summary>
        [XmlElement(ElementName = "VerticalLineWidth")]
        public int VerticalLineWidth;

        /// <summary>
        /// フレーム線のパターン
        /// </summary>
        [XmlElement(ElementName = "FramePattern", DataType = "hexBinary")]
        public byte[] FramePattern;

        /// <summary>
        /// 水平線のパターン
        /// </summary>
        [XmlElement(ElementName = "HorizontalLinePattern", DataType = "hexBinary")]
        public byte[] HorizontalLinePattern;

        /// <summary>
        /// 垂直線のパターン
        /// </summary>
        [XmlElement(ElementName = "VerticalLinePattern", DataType = "hexBinary")]
        public byte[] VerticalLinePattern;

        /// <summary>
        /// フレーム線の丸め[ドット]
        /// </summary>
        [XmlElement(ElementName = "CornerRadius")]
        public int CornerRadius;
        /// <summary>
        /// 水平線の高さ[ドット]
        /// </summary>
        [XmlArray(ElementName = "RowHeight")]
        public int[] RowHeight;

        /// <summary>
        /// 垂直線の幅[ドット]
        /// </summary>
        [XmlArray(ElementName = "ColWidth")]
        public int[] ColWidth;

        /// <summary>
        /// 下の結合状態
        /// </summary>
        [XmlArray(ElementName = "LowerCombine")]
        public bool[] LowerCombine;

        /// <summary>
        /// 右側の結合状態
        /// </summary>
        [XmlArray(ElementName = "RightCombine")]
        public bool[] RightCombine;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// LayoutFileItemTableクラスの新しいインスタンスを初期化します
        /// </summary>
        public LayoutFileItemTable()
        {
            // Default grid of 3 rows by 2 columns; the array lengths below are derived from these
            // two counts, so change them together.
            this.RowCount = 3;
            this.ColCount = 2;
            this.FrameLineWidth = 2;
            this.HorizontalLineWidth = 2;
            this.VerticalLineWidth = 2;
            // Patterns start as empty arrays rather than null, so Clone below copies them as well.
            this.FramePattern = new byte[0];
            this.VerticalLinePattern = new byte[0];
            this.HorizontalLinePattern = new byte[0];
            // One entry fewer than the counts: with 3 rows and 2 columns RowHeight gets 2 entries
            // and ColWidth 1. These lengths are set only here; changing RowCount or ColCount later
            // leaves the arrays at their old size.
            this.RowHeight = new int[this.RowCount - 1];
            this.ColWidth = new int[this.ColCount - 1];
            // LowerCombine has (RowCount - 1) * ColCount flags, (3 - 1) * 2 = 4, and RightCombine
            // has RowCount * (ColCount - 1), 3 * 1 = 3, for the default grid.
            this.LowerCombine = new bool[(this.RowCount - 1) * this.ColCount];
            this.RightCombine = new bool[this.RowCount * (this.ColCount - 1)];
        }

        #endregion

        /// <summary>
        /// 複製する
        /// </summary>
        /// <returns>複製されたLayoutFileItemTable</returns>
        public override object Clone()
        {
            // Whatever base.Clone returns is cast to this type; each non-null array below is then
            // replaced in it by a new array with the same contents, so editing the clone's arrays
            // does not touch this instance's. A null array here is left as base.Clone set it.
            LayoutFileItemTable returnValue = (LayoutFileItemTable)base.Clone();

            if (this.FramePattern != null)
            {
                returnValue.FramePattern = new byte[this.FramePattern.Length];
                this.FramePattern.CopyTo(returnValue.FramePattern, 0);
            }

            if (this.VerticalLinePattern != null)
            {
                returnValue.VerticalLinePattern = new byte[this.VerticalLinePattern.Length];
                this.VerticalLinePattern.CopyTo(returnValue.VerticalLinePattern, 0);
            }

            if (this.HorizontalLinePattern != null)
            {
                returnValue.HorizontalLinePattern = new byte[this.HorizontalLinePattern.Length];
                this.HorizontalLinePattern.CopyTo(returnValue.HorizontalLinePattern, 0);
            }

            if (this.RowHeight != null)
            {
                returnValue.RowHeight = new int[this.RowHeight.Length];
                this.RowHeight.CopyTo(returnValue.RowHeight, 0);
            }

            if (this.ColWidth != null)
            {
                returnValue.ColWidth = new int[this.ColWidth.Length];
                this.ColWidth.CopyTo(returnValue.ColWidth, 0);
            }

            if (this.LowerCombine != null)
            {
                returnValue.LowerCombine = new bool[this.LowerCombine.Length];
                this.LowerCombine.CopyTo(returnValue.LowerCombine, 0);
            }

            if (this.RightCombine != null)
            {
                returnValue.RightCombine = new bool[this.RightCombine.Length];
                this.RightCombine.CopyTo(returnValue.RightCombine, 0);
            }

            return returnValue;
        }
    }
}
