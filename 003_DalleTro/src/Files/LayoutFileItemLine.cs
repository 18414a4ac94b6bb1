/*
 * Holds a line object's saved form for XML layout files: its direction, a byte pattern written as
 * hexBinary, the linkage length text and the length value. The constructor sets the defaults, and
 * Clone gives each copy a pattern array of its own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files {
    /// <summary>
    /// 線オブジェクトのファイル内容クラス
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType("Line")]
    public class LayoutFileItemLine : LayoutFileItem {
        /// <summary>
        /// 線の方向
        /// </summary>
        [XmlElementAttribute("Direction")]
        public LineDirectionTypes Direction;
        /// <summary>
        /// 線のパターン
        /// </summary>
        [XmlElementAttribute("Pattern", DataType = "hexBinary")]
        public byte[] Pattern;
        /// <summary>
        /// 他のオブジェクト連動時の縦、横位置移動値 (旧[LengthValueForLinkage])
        /// </summary>
        [XmlElementAttribute("UnderlyingObjectLength")]
        public string UnderlyingObjectLength;
        /// <summary>
        /// 線オブジェクトの長さ
        /// </summary>
        [XmlElementAttribute("RelativeValueLength")]
        public decimal RelativeValueLength;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutFileItemLine() {
            Direction = LineDirectionTypes.Horizontal;
            // A new line starts with an empty pattern array, not null.
            Pattern = new byte[0];
            UnderlyingObjectLength = null;
            RelativeValueLength = 0;
        }

        /// <summary>オブジェクトの複製を作成します。</summary>
        public override object Clone() {
            // After the base copy, the clone gets its own byte array holding the same bytes, so
            // editing one pattern cannot change the other; a null Pattern is left as the base copy
            // set it.
            LayoutFileItemLine result = (LayoutFileItemLine)base.Clone();

            if (this.Pattern != null) {
                result.Pattern = new byte[this.Pattern.Length];
                this.Pattern.CopyTo(result.Pattern, 0);
            }

            return result;
        }
    }
}
