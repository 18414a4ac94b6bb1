using System.IO;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// SP-Pro専用。図形表データ情報。
    /// </summary>
    public struct GraphicTableFileData
    {
        /// <summary>ファイル名</summary>
        public string FileName;
        /// <summary>コマンドファイルデータ</summary>
        public Stream FileData;
    }
}
