/*
 * Flag values for DrawText options, combined with bitwise OR. The enum is based on uint so that a
 * top-bit flag fits. DT_TOP and DT_LEFT are both zero, so no mask or HasFlag test can detect them:
 * every value includes them, and they take effect whenever no other vertical or horizontal flag is
 * set. Example: DT_CENTER | DT_VCENTER | DT_SINGLELINE gives 0x25, which centers a single line
 * both ways. DT_VCENTER and DT_BOTTOM work only together with DT_SINGLELINE.
 */
using System;

namespace DalleTro.Elements
{
    /// <summary>
    /// DrawText関数で使用する呼び出し表示オプションを指定します。
    /// </summary>
    [Flags]
    public enum TextFormat : uint
    {
        /// <summary>クライアント四角形の上から文字列を出力</summary>
        DT_TOP = 0x00000000,
        /// <summary>クライアント四角形の左から文字列を出力</summary>
        DT_LEFT = 0x00000000,
        /// <summary>クライアント四角形の左右の中央に配置</summary>
        DT_CENTER = 0x00000001,
        /// <summary>クライアント四角形の右から文字列を出力</summary>
        DT_RIGHT = 0x00000002,
        /// <summary>上下の中央に配置（DT_SINGLELINE が指定されているときだけ有効）</summary>
        DT_VCENTER = 0x00000004,
        /// <summary>クライアント四角形の下から文字列を出力（DT_SINGLELINE が指定されているときだけ有効）</summary>
        DT_BOTTOM = 0x00000008,
        /// <summary>ワードごとの折り返しを行う。クライアント四角形からはみ出る単語は折り返される。</summary>
        DT_WORDBREAK = 0x00000010,
        /// <summary>改行を無視して単一行でテキストを表示する。</summary>
        DT_SINGLELINE = 0x00000020,
        /// <summary>タブ文字を展開する。既定ではタブ位置は8文字です。</summary>
        DT_EXPANDTABS = 0x00000040,
        /// <summary>タブ位置を指定可能にする。</summary>
        DT_TABSTOP = 0x00000080,
        /// <summary>テキストのクリッピングを行わないで出力する（クリッピングを行わなくして出力すると、DrawText 関数の処理時間が高速化する）</summary>
        DT_NOCLIP = 0x00000100,
        /// <summary>行の高さにフォントの外部レディングを含める。</summary>
        DT_EXTERNALLEADING = 0x00000200,
        /// <summary>テキストを描画するのに要するクライアント四角形の高さと幅を与える（描画を行わない）</summary>
        DT_CALCRECT = 0x00000400,
        /// <summary>文字「＆」をプレフィックス文字として処理しないようにする。</summary>
        DT_NOPREFIX = 0x00000800,
        /// <summary>テキストメトリックの計算にシステムフォントを使用する。</summary>
        DT_INTERNAL = 0x00001000,
        /// <summary>複数行エディット コントロールが表示するような方法でテキストを描画する。</summary>
        DT_EDITCONTROL = 0x00002000,
        /// <summary>文字列がクライアント四角形に収まらない場合、文字列の途中を「...」で置き換える。</summary>
        DT_PATH_ELLIPSIS = 0x00004000,
        /// <summary>文字列がクライアント四角形の幅を超えている場合、文字列の終わりを切り取り、「...」で置き換える。</summary>
        DT_END_ELLIPSIS = 0x00008000,
        /// <summary>省略記号を付けた場合、表示される内容に合わせて文字列を書き換える。</summary>
        DT_MODIFYSTRING = 0x00010000,
        /// <summary>テキストの順序を、右から左へのレイアウトが可能になるヘブライ語、アラビア語などの場合へ置き換える。</summary>
        DT_RTLREADING = 0x00020000,
        /// <summary>省略記号 ("...") は、クライアント四角形より大きいワードの端 (文字列の中) に追加される。</summary>
        DT_WORD_ELLIPSIS = 0x00040000,
        /// <summary>全角文字の途中での行の分割を行わない。</summary>
        DT_NOFULLWIDTHCHARBREAK = 0x00080000,
        /// <summary>プレフィックス文字「＆」による下線を表示しない。</summary>
        DT_HIDEPREFIX = 0x00100000,
        /// <summary>プレフィックス文字「＆」の位置に下線のみを描画する。</summary>
        DT_PREFIXONLY = 0x00200000,
        /// <summary>
        /// 0x80000000 needs the uint base: as an int it would be negative and would not fit an
        /// int-based enum.
        /// </summary>
        DT_EVENPITCH = 0x80000000,      // jetでは不使用
    }
}
