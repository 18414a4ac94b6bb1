/*
 * Produces one density command for each density entry the printer lists. When a command format
 * exists, it walks the OperationInfo.Depths of the layout's printer and, for each entry, fills the
 * SETTINGVALUE parameter with that entry's command string via the binary command table, then
 * formats the command. The same format object is reused for every entry, so each pass overwrites
 * the parameter before formatting. Without a format the result is an empty array, and any other
 * parameter name throws with code 50098.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// クラス説明:入力デバイスの濃度のプリンターコマンドを生成する。
    /// プリンタコマンド情報から濃度コマンドを生成する。
    /// </summary>
    /// <remarks>
    /// ※ InputDeviceCommandDepth
    /// </remarks>
    public class InputDeviceCommandDepth : PrinterCommand
    {
        #region メンバ変数
        /// <summary>
        /// 基本属性の線濃度
        /// </summary>
        private const string SETTING_VALUE = "SETTINGVALUE";
        #endregion
        #region コンストラクタ
        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="dataCommand">PrinterCommandの帳票から取得したDataTableを参照する</param>
        public InputDeviceCommandDepth(DataTable dataCommand) : base(dataCommand)
        {
        }
        #endregion
        #region コマンドフォーマットメソッド
        /// <summary>
        /// 入力デバイスの濃度のコマンドをフォーマットするメソッド
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="binaryCommandTable">バイナリーコマンドデータテーブル</param>
        /// <returns>入力デバイスの濃度コマンド文字列</returns>
        public string[] FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            // 作成結果を格納するリスト
            List<string> retVal = new List<string>();

            // The parameterless lookup is used, so one format serves every density.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat != null)
            {
                // レイアウトから印刷濃度を取得
                LayoutSettings settings = layout.Settings;

                // レイアウトからプリンタ情報を取得
                PrinterInfo printerInfo = settings.PrinterInfo;

                // プリンタのすべての濃度分のコマンドを作成
                foreach (PrinterDepthInfo depthInfo in printerInfo.OperationInfo.Depths)
                {
                    //コマンドフォーマットに必要な置き換える引数を設定する
                    foreach (PrinterCommandParameter param in commandFormat.Parameters)
                    {
                        switch (param.Name)
                        {
                            case SETTING_VALUE:

                                //濃度のコマンド文字列
                                param.Value = binaryCommandTable.AddString(depthInfo.Command);
                                break;

                            default:

                                //該当する置き換える引数がない場合　エラーを通知する
                                int errorCode = 50098;
                                BuildStatus status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                                throw new CommandFormatException(status);
                        }
                    }
                    // 作成したコマンドをリストに追加
                    String command = commandFormat.FormatCommand();
                    // The returned array follows the order of Depths: a printer with three
                    // densities yields three strings in that order.
                    retVal.Add(command);
                }
            }
            // リストを配列に変換する
            return retVal.ToArray();
        }
        #endregion
    }
}
