using System.Xml.Serialization;

using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary> 
    /// Undo 履歴を管理する
    /// </summary>
    public class PresetTableUndoOperationCollection
    {
        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PresetTableUndoOperationCollection()
        {
        }
        #endregion
    }
}
