/*
 * Holds the table of USB command templates and turns a row into a PrinterCommandFormat. Rows are
 * looked up by their Type column, using the name of a UsbCommandType value. The command text has
 * its named control-code placeholders replaced, and the parameter descriptions are gathered from
 * rows two relation levels below the command row.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンタへのコマンド情報を扱います。
    /// </summary>
    public class UsbCommandTable
    {
        /// <summary>
        /// Each member's name, not its number, is the Type text matched in the table, so renaming a
        /// member breaks the lookup of its row.
        /// </summary>
        public enum UsbCommandType
        {
            StartCommand,
            FileListInfoStartCommand,
            FileListInfoCommand,
            SystemInfoStartCommand,
            SystemInfoCommand,
            PresetTableDefinition1StartCommand,
            PresetTableDefinition1Command,
            PresetTableDefinition2StartCommand,
            PresetTableDefinition2Command,
            PresetTableHeaderStartCommand,
            PresetTableHeaderCommand,
            PresetTableDataStartCommand,
            PresetTableDataCommand,
            PresetLayoutStartCommand,
            LayoutStartCommand,
            LayoutItemCommand,
            LayoutListCommand,
            LayoutHeaderCommand,
            LayoutCommand,
            SearchNameIndexStartCommand,
            PresetSearchNameIndexCommand,
            LayoutSearchNameIndexCommand,
            SearchBarcodeIndexStartCommand,
            PresetSearchBarcodeIndexCommand,
            LayoutSearchBarcodeIndexCommand,
            KanjiTableStartCommand,
            KanjiTableHeaderItemCommand,
            KanjiTableHeaderCommand,
            KanjiTableCommand,
            StoreNameTableStartCommand,
            StoreNameTableCommand,
            GraphicTableStartCommand,
            GraphicTableHeaderCommand,
            GraphicTableItemCommand,
            GraphicTableCommand,
            EndCommand,
        }

        protected const string ColumnNameCommand = "Command";
        

        /// <summary>
        /// Every lookup shares this table. The constructor keeps the caller's DataTable by
        /// reference.
        /// </summary>
        protected DataTable mCommand;

        #region プロパティ
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public UsbCommandTable(DataTable dataCommand)
        {
            this.mCommand = dataCommand;
        }
        #endregion

        /// <summary>
        /// Command書式を取得する。
        /// </summary>
        /// <param name="type">コマンド種別</param>
        public PrinterCommandFormat GetCommandFormat(UsbCommandType type)
        {
            string filter = @"Type = '{0}'";
            string commandFilter = string.Format(
                CultureInfo.InvariantCulture, filter, type);
            // At least one row must match, because reading fi[0] throws when none does. Any extra
            // matches are ignored.
            DataRow[] fi = mCommand.Select(commandFilter);
            PrinterCommandFormat dcmd = GetCommandFormat(fi[0]);
            return dcmd;
        }

        /// <summary>
        /// 行データからコマンド書式を作成する
        /// </summary>
        /// <param name="rowCommand">行データ</param>
        public static PrinterCommandFormat GetCommandFormat(DataRow rowCommand)
        {
            string command = System.Convert.ToString(rowCommand[ColumnNameCommand], CultureInfo.InvariantCulture);
                        // 上記書式は主にコントロールに表示する文字に使うのでここでコード文字に変換する。
            command = command.Replace("{SOH}", "\x0001");
            command = command.Replace("{STX}", "\x0002");
            command = command.Replace("{ETX}", "\x0003");
            command = command.Replace("{EOT}", "\x0004");
            command = command.Replace("{ENQ}", "\x0005");
            command = command.Replace("{ACK}", "\x0006");
            command = command.Replace("{NAK}", "\x0015");
            command = command.Replace("{SYN}", "\x0016");
            command = command.Replace("{CAN}", "\x0018");
            command = command.Replace("{ESC}", "\x001B");

            // The row's table must have a child relation, and the row must have at least one child
            // through it. Only the first relation and the first child row are used.
            DataRow[] setRows = rowCommand.GetChildRows(rowCommand.Table.ChildRelations[0].RelationName);
            DataRow setRow = setRows[0];
            // The same first-relation rule applies one level down. Every child of the set row
            // becomes one description, read from its first column, in row order.
            DataRow[] descRows = setRow.GetChildRows(setRow.Table.ChildRelations[0].RelationName);
            string[] description = new string[descRows.Length];
            for (int i = 0; i < descRows.Length; i++)
            {
                description[i] = System.Convert.ToString(descRows[i][0], CultureInfo.InvariantCulture);
            }

            // The description array is empty when the set row has no children.
            PrinterCommandFormat dcmd = new PrinterCommandFormat(command, description);
            return dcmd;
        }
    }
}
