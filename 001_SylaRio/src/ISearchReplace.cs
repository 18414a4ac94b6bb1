using System.Globalization;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// 検索と置換操作のインターフェース
    /// </summary>
    interface ISearchReplace
    {
        /// <summary>
        /// 検索文字列に一致する（または部分的に一致する）次のセルを探します。
        /// </summary>
        /// <param name="targetColumns">検索対象のカラム</param>
        /// <param name="searchString">対象文字列</param>
        /// <param name="compareOption">設定</param>
        /// <param name="exactMatch">完全一致</param>
        /// <param name="firstFoundCell">最初に見つかったセル</param>
        /// <returns>次のセル</returns>
        DataGridViewCell SearchNext(DataGridViewColumn[] targetColumns, string searchString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell);

        /// <summary>
        /// 文字列を置換して、現在のセルを移動します。
        /// </summary>
        /// <param name="targetColumns">検索対象のカラム</param>
        /// <param name="searchString">対象文字列</param>
        /// <param name="replaceString">置換後文字列</param>
        /// <param name="compareOption">設定</param>
        /// <param name="exactMatch">完全一致</param>
        /// <param name="firstFoundCell">最初に見つかったセル</param>
        /// <returns>置換したセル、見つかったセルを返却する（ReplacementResult）</returns>
        ReplacementResult Replace(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch, DataGridViewCell firstFoundCell);

        /// <summary>
        /// 全てのセルの文字を置換し、現在のセルを移動します。
        /// </summary>
        /// <param name="targetColumns">検索対象のカラム</param>
        /// <param name="searchString">対象文字列</param>
        /// <param name="replaceString">置換後文字列</param>
        /// <param name="compareOption">設定</param>
        /// <param name="exactMatch">完全一致</param>
        void ReplaceAll(DataGridViewColumn[] targetColumns, string searchString, string replaceString, CompareOptions compareOption, bool exactMatch);
    }


    /// <summary>
    /// 置換操作の結果
    /// </summary>
    public struct ReplacementResult
    {
        /// <summary>
        /// 置換が行われた場合:　置き換えたセル
        /// 置換が行われなかった場合: null
        /// </summary>
        public DataGridViewCell ReplacementCell;

        /// <summary>
        /// 見つかったセル
        /// </summary>
        public DataGridViewCell FoundCell;
    }
}
