/*
 * Fills the CompareObjectFieldName parameter of the command format with the caller's field name
 * and returns the formatted command text. Parameters with any other name keep whatever value the
 * format already holds.
 */
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 照合対象フィールドに格納するデータの登録コマンドを作成するクラスです。
    /// </summary>
    public class InputDeviceCommandCopyFieldCompareData : PrinterCommand
    {
        #region - 内部変数 -

        /// <summary>
        /// 照合対象フィールド名のパラメタ名を表します。
        /// </summary>
        protected const string CompareObjectFieldName = "CompareObjectFieldName";

        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public InputDeviceCommandCopyFieldCompareData(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="compareObjectFieldName">照合対象フィールド名</param>
        public string FormatCommand(string compareObjectFieldName)
        {

            // The format object is filled in place, so the values set in the loop are the ones
            // FormatCommand reads afterwards.
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();

            foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
            {
                // Only an exact match on the parameter name sets a value. Unmatched names are
                // skipped rather than rejected, unlike the other builders in this folder.
                switch (parameter.Name)
                {
                    case CompareObjectFieldName:
                        parameter.Value = compareObjectFieldName;
                        break;
                }
            }

            // The result is whatever text the format produces from its current parameter values.
            string command = printerCommandFormat.FormatCommand();
            return command;
        }
        #endregion
    }
}
