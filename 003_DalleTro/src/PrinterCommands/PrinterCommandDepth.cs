/*
 * Builds the density command for a layout. Both methods fetch the parameterless command format,
 * return null when there is none, and fill its DEPTH parameter. FormatCommand uses the command
 * string of the density selected in the layout settings, passed through the binary command table,
 * while FormatSubstitutionCommand places a caller-supplied string directly. Any other parameter
 * name throws with code 10098.
 */
using System.Data;

using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// クラス説明:濃度のプリンターコマンドを生成するクラス。
    /// プリンタコマンド情報から濃度コマンドを生成する。
    /// </summary>
    /// <remarks>
    /// ※ PrinterCommandDepth
    /// </remarks>
    public class PrinterCommandDepth : PrinterCommand
    {
        #region メンバ変数
        /// <summary>
        /// 基本属性の濃度（DEPTH）
        /// </summary>
        private const string DEPTH = "DEPTH";
        #endregion
        #region コンストラクタ
        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="dataCommand">PrinterCommandの帳票から取得したDataTableを参照する</param>
        public PrinterCommandDepth(DataTable dataCommand)
            : base(dataCommand)
        {

        }
        #endregion
        #region コマンドフォーマットメソッド
        /// <summary>
        /// 濃度のコマンドをフォーマットするメソッド
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="binaryCommandTable">バイナリーコマンドデータテーブル</param>
        /// <returns>濃度コマンド文字列</returns>
        public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable)
        {
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                // A missing format yields null rather than an exception, so callers must handle a
                // null command.
                return null;
            }

            // レイアウトから印刷濃度を取得
            LayoutSettings settings = layout.Settings;

            // レイアウトからプリンタ情報を取得
            PrinterInfo printerInfo = settings.PrinterInfo;


            //コマンドフォーマットに必要な置き換える引数を設定する
            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case DEPTH:

                        //濃度のコマンド文字列
                        string depth = printerInfo.OperationInfo.Depths[settings.Depth].Command;

                        param.Value = binaryCommandTable.AddString(depth);

                        break;
                    default:
                        //該当する置き換える引数がない場合　エラーを通知する
                        //ヘッダにするので問題ない
                        int errorCode = 10098;
                        BuildStatus status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            // コマンドを生成して返す
            return commandFormat.FormatCommand();
        }

        /// <summary>
        /// 開始処理ダイアログの印刷濃度をフォーマットするメソッド
        /// </summary>
        /// <param name="substitutionString">値</param>
        /// <returns>開始処理ダイアログの印刷濃度コマンド文字列</returns>
        public string FormatSubstitutionCommand(string substitutionString)
        {
            // This uses the same format lookup and null result as FormatCommand, but needs no
            // layout.
            PrinterCommandFormat commandFormat = GetCommandFormat();
            if (commandFormat == null)
            {
                return null;
            }

            //コマンドフォーマットに必要な置き換える引数を設定する
            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case DEPTH:

                        //濃度の値
                        param.Value = substitutionString;

                        break;
                    default:
                        //該当する置き換える引数がない場合　エラーを通知する
                        int errorCode = 10098;
                        // Uses the same code and header message as FormatCommand for an unknown
                        // parameter name.
                        BuildStatus status = new BuildStatus(errorCode, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            // コマンドを生成して返す
            return commandFormat.FormatCommand();
        }
        #endregion        
    }
}
