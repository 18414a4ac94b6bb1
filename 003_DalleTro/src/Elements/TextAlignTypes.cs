using System;

namespace DalleTro.Elements
{
    /// <summary>テキストの配置方法</summary>
    [Flags]
    public enum TextAlignTypes : uint
    {
        /// <summary>描画時に、カレント位置を更新しない。</summary>
        TA_NOUPDATECP = 0,
        /// <summary>描画時に、現在の座標を更新する。</summary>
        TA_UPDATECP = 1,
        /// <summary>水平方向にテキストを整列する。（１）座標を基準にテキストを配置する。</summary>
        TA_LEFT = 0,
        /// <summary>水平方向にテキストを整列する。（２）テキストは座標の右端にある。</summary>
        TA_RIGHT = 2,
        /// <summary>水平方向にテキストを整列する。（３）テキストは座標の中央に整列する。</summary>
        TA_CENTER = 6,
        /// <summary>テキストの垂直位置を指定する。（１）指定された座標の上縁と四角形の上縁が一致。</summary>
        TA_TOP = 0,
        /// <summary>テキストの垂直位置を指定する。（２）指定された座標の下縁と四角形の下辺が一致。</summary>
        TA_BOTTOM = 8,
        /// <summary>テキストの垂直位置を指定する。（３）指定された座標のベースラインがボックスのベースラインと一致。</summary>
        TA_BASELINE = 24,
        /// <summary>右から左への読み順でテキストを表示する。</summary>
        TA_RTLREADING = 256,
    }
}
