using System;

namespace DalleTro.Elements
{
    /// <summary>
    /// ファイル名の変更が取り消されたことを表す例外。名前や番号を変更する処理は、これを受け取ると何もせずに終わる。
    /// </summary>
    public class CancelChangingFileNameException : Exception
    {
        /// <summary>
        /// CancelChangingFileNameException クラスのインスタンスを初期化します。
        /// </summary>
        public CancelChangingFileNameException()
            : base()
        {
        }
    }
}
