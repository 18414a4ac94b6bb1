using System.IO;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// フォーマット本体コマンドファイルデータ情報
    /// </summary>
    public struct FormatCommandFileData
    {
        /// <summary>レイアウト番号</summary>
        public int LayoutNo;
        /// <summary>コマンドファイルデータ</summary>
        public Stream FileData;
    }
}
