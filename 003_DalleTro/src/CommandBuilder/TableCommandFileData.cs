using System.IO;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// 表データコマンドファイルデータ情報
    /// </summary>
    public struct TableCommandFileData
    {
        /// <summary>表名</summary>
        public string TableName;
        /// <summary>番号</summary>
        public int TableNo;
        /// <summary>コマンドファイルデータ</summary>
        public Stream FileData;
    }
}
