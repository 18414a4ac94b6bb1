/*
 * Builds the text printing command for a layout field, including barcodes, whose OCR text is used
 * as the data. It first gets the edited text for the field, with or without a page. It then picks
 * the format row matching the font number and six style flags, and checks whether that format
 * needs an area definition. Next it computes the command rectangle and printer location, validates
 * section placement, and fills each parameter from the field and font data. Field text and any
 * pre-built value or width-reduction command go into the binary table, the parameter keeping the
 * value returned, and unhandled parameter names throw.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Drawing;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// フォント設定のコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandFont : PrinterCommand
    {
        /// <summary>
        /// 太字フォントを設定するタイプを表します。
        /// </summary>
        public enum BoldTypes
        {
            /// <summary>
            /// 通常フォント
            /// </summary>
            None,

            /// <summary>
            /// 太字　標準
            /// </summary>
            Standard,

            /// <summary>
            /// 太字　特定の文字
            /// </summary>
            SpecialMode
        }
        /// <summary>
        /// スマートスケーラブル変形タイプを表します。
        /// </summary>
        /// <remarks>
        /// 以下の変形処理をします。
        /// normal    変形しない（大きくするのも不可）
        /// bold      ＢＯＬＤ
        /// italic    斜体
        /// ＢＯＬＤ＋斜体
        /// </remarks>
        public enum ScarableModificationTypes
        {
            Standard,
            Bold,
            Italic,
            BoldAndItalic
        }

        #region - 内部変数 -
        /// <summary>
        /// ROTATE文字列を表します。
        /// </summary>
        protected const string ROTATE = "ROTATE";

        /// <summary>
        /// 垂直位置文字列を表します。
        /// </summary>
        protected const string VERTICAL = "VERTICAL";

        /// <summary>
        /// 水平位置文字列を表します。
        /// </summary>
        protected const string HORIZONTAL = "HORIZONTAL";

        /// <summary>
        /// ピッチ幅文字列を表します。
        /// </summary>
        protected const string PITCH = "PITCH";

        /// <summary>
        /// 横拡大文字列を表します。
        /// </summary>
        protected const string LARGE_X = "LARGEX";

        /// <summary>
        /// 縦拡大文字列を表します。
        /// </summary>
        protected const string LARGE_Y = "LARGEY";

        /// <summary>
        /// 改行文字列を表します。
        /// </summary>
        protected const string NEWLINE = "NEWLINE";

        /// <summary>
        /// フィールド枠の高さを表します。
        /// </summary>
        protected const string AreaDefinitionHeight = "AreaDefinitionHeight";

        /// <summary>
        /// フィールド枠の幅を表します。
        /// </summary>
        protected const string AreaDefinitionWidth = "AreaDefinitionWidth";

        /// <summary>
        /// フィールド枠の基準位置(縦)を表します。
        /// </summary>
        protected const string AreaDefinitionVerticalAlignment = "AreaDefinitionVerticalAlignment";

        /// <summary>
        /// フィールド枠の基準位置(横)を表します。
        /// </summary>
        protected const string AreaDefinitionHorizontalAlignment = "AreaDefinitionHorizontalAlignment";

        /// <summary>
        /// 縁取り高さを表します。
        /// </summary>
        protected const string OUTLINE_HEIGHT = "OUTLINEHEIGHT";

        /// <summary>
        /// 縁取り幅を表します。
        /// </summary>
        protected const string OUTLINE_WIDTH = "OUTLINEWIDTH";

        /// <summary>
        /// 縁取り形状を表します。
        /// </summary>
        protected const string OUTLINE_TYPE = "OUTLINETYPE";

        /// <summary>
        /// 太字モードを表します。
        /// </summary>
        protected const string BoldMode = "BoldMode";

        /// <summary>
        /// スマートスケーラブル変形を表します。
        /// </summary>
        protected const string SCARABLE_MODIFICATION_TYPES = "SCARABLEMODIFICATIONTYPES";

        /// <summary>
        /// フォントデータを表します。
        /// </summary>
        protected const string FONT_DATA = "FONTDATA";
        #endregion

        #region - メソッド -
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public PrinterCommandFont(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="field">フィールド</param>
        /// <param name="fontNo">フォント種別</param>
        /// <param name="smoothing">縁取りフラグ</param>
        /// <param name="bold">ボールドフラグ</param>
        /// <param name="proportional">プロポーショナルフラグ</param>
        /// <param name="newline">LF発行フラグ</param>
        /// <param name="areapos">位置調整フラグ</param>
        /// <param name="vertical">回転フラグ</param>
        /// <param name="editMode">編集モード</param>
        /// <param name="fieldWidthReductionCommand">フィールド幅縮小コマンド</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        public string FormatCommand(LayoutItemField field, int fontNo, bool smoothing, BoldTypes bold, bool proportional, bool newline,
                                           bool areapos, bool vertical, LayoutItem.EditMode editMode, int page,
                                           string fieldValueCommand, string fieldWidthReductionCommand, BinaryCommandTable binaryCommandTable)
        {
            // fontInfo is read later for the proportional width factor and to decide whether the
            // data is sent as big-endian UTF-16.
            PrinterInfo printerInfo = field.PrinterInfo;
            LayoutSettings layoutSettings = field.Settings;
            PrinterFontInfo fontInfo = printerInfo.GetFont(fontNo);

            EditField editField;
            // For a barcode the OCR edit result replaces the normal field edit, so the printed
            // text is the barcode's human-readable line.
            if (field is LayoutItemBarcode)
            {
                LayoutItemBarcode barcodeObject = (LayoutItemBarcode)field;
                // バーコードの場合はOCRの文字をデータ文字列とする
                editField = page <= 0 ? barcodeObject.GetEditBarcodeOCR(editMode) : barcodeObject.GetEditBarcodeOCR(editMode, page);
            }
            else
            {
                // A page of zero or less calls the overload without a page, and a positive page is
                // passed on; the barcode branch follows the same rule.
                editField = page <= 0 ? field.GetEditField(editMode) : field.GetEditField(editMode, page);
            }
            // An edit error stops the build with the edit's own message, before any format lookup.
            if (editField.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(editField.ErrorMessage);
            }
            string dataDisplayField = editField.Text;
            // The format row must match all seven keys at once; see the filter in the overload
            // below.
            PrinterCommandFormat printerCommandFont = GetCommandFormat(fontNo, smoothing, bold, proportional, newline, areapos, vertical);
            if (printerCommandFont == null)
            {
                int errorNo = 50102;
                BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorExFont);
                throw new CommandFormatException(status);
            }

            // The first pass only records whether the format uses an area height or width. That
            // flag is an argument to GetCommandRectangle, and the rectangle is needed by the
            // second pass, so this pass must come first.
            bool needAreaGetAreaCommand = false;
            foreach (PrinterCommandParameter parameter in printerCommandFont.Parameters)
            {
                switch (parameter.Name)
                {
                    case AreaDefinitionHeight:
                    case AreaDefinitionWidth:
                        needAreaGetAreaCommand = true;
                        break;
                }
            }
            Rectangle rect = field.GetCommandRectangle(editMode, needAreaGetAreaCommand);
            // Only the rectangle's location is converted into printer coordinates for the section
            // and edit mode; its size is used as is below.
            Point point = layoutSettings.CalculateCommandLocation(rect.Location, field.Section, editMode);
            int fieldSection = field.Section;

            // A negative section skips the check. Otherwise, a false result for either axis
            // throws, with a message built from both results.
            if (fieldSection >= 0)
            {
                bool outOfSheetX;
                bool outOfSheetY;

                outOfSheetX = field.IsInSection(fieldSection, false);
                outOfSheetY = field.IsInSection(fieldSection, true);

                if (!outOfSheetX || !outOfSheetY)
                {
                    string erroMsg = field.GetOutOfSheetMessage(true, true, outOfSheetX, outOfSheetY);

                    throw new InvalidOperationException(erroMsg);
                }
            }

            foreach (PrinterCommandParameter parameter in printerCommandFont.Parameters)
            {
                switch (parameter.Name)
                {
                    case ROTATE:
                        // Rotation is resolved from the layout settings together with the field's
                        // own rotation.
                        parameter.Value = GetRotation(layoutSettings, field.Rotation);
                        break;

                    case VERTICAL:
                        parameter.Value = point.Y;
                        break;

                    case HORIZONTAL:
                        parameter.Value = point.X;
                        break;

                    case PITCH:
                        parameter.Value = field.CharPitchDot;
                        break;

                    case LARGE_X:
                        parameter.Value = field.PrinterFontWidth;
                        break;

                    case LARGE_Y:
                        parameter.Value = field.PrinterFontHeight;
                        break;

                    case OUTLINE_HEIGHT:
                        parameter.Value = field.PrinterFontOutlineHeightDot;
                        break;

                    case OUTLINE_WIDTH:
                        // When a width-reduction command is supplied it replaces the outline width
                        // value. The XML is registered in the binary table, and the parameter
                        // holds what AddXml returns.
                        if (string.IsNullOrEmpty(fieldWidthReductionCommand))
                        {
                            parameter.Value = field.PrinterFontOutlineWidthDot;
                        }
                        else
                        {
                            parameter.Value = binaryCommandTable.AddXml(fieldWidthReductionCommand);
                        }
                        break;

                    case OUTLINE_TYPE:
                        parameter.Value = (int)field.PrinterFontOutlineShape;
                        break;

                    case NEWLINE:
                        parameter.Value = field.GetLineFeedPitchDot();
                        break;

                    case AreaDefinitionHeight:
                        // Height comes straight from the command rectangle; only the width may be
                        // scaled.
                        parameter.Value = rect.Height;
                        break;

                    case AreaDefinitionWidth:
                        // Scaling needs all three conditions: proportional was requested, the font
                        // family supports it, and its expansion factor is non-zero. Example: width
                        // 200 with factor 1.25 gives 250, while 201 gives 251.25, which the int
                        // cast truncates to 251.
                        if (proportional && fontInfo.FontFamily.IsAvailableProportional && fontInfo.FontFamily.ProportionalWidthExpansion != 0)
                        {
                            parameter.Value = (int)(rect.Width * fontInfo.FontFamily.ProportionalWidthExpansion);
                        }
                        else
                        {
                            parameter.Value = rect.Width;
                        }
                        break;

                    case AreaDefinitionVerticalAlignment:
                        parameter.Value = (int)field.VerticalAlignmentForCommand;
                        break;

                    case AreaDefinitionHorizontalAlignment:
                        parameter.Value = (int)field.HorizontalAlignmentForCommand;
                        break;

                    case BoldMode:
                        parameter.Value = (int)field.PrinterFontBoldMode;
                        break;

                    case FONT_DATA:
                        // A pre-built value command takes priority; in that case the edited text
                        // is not sent at all.
                        if (string.IsNullOrEmpty(fieldValueCommand))
                        {
                            // Scalable fonts get the text as encoded bytes, while other font types
                            // get it as a string through AddString. Example: the text A becomes
                            // the two bytes 00 41.
                            if (fontInfo.FontFamily.Type == PrinterFontType.Scalable)
                            {
                                // Unicodeビッグエンディアンで変換
                                parameter.Value = binaryCommandTable.AddBinary(Encoding.GetEncoding("unicodeFFFE").GetBytes(dataDisplayField));
                            }
                            else
                            {
                                parameter.Value = binaryCommandTable.AddString(dataDisplayField);
                            }
                        }
                        else
                        {
                            parameter.Value = binaryCommandTable.AddXml(fieldValueCommand);
                        }
                        break;

                    case SCARABLE_MODIFICATION_TYPES:
                        // Bold alone gives Bold, italic alone gives Italic, both give
                        // BoldAndItalic, and neither gives Standard; the enum's integer value is
                        // sent.
                        if (field.Bold || field.Italic)
                        {
                            if (field.Bold && field.Italic == false)
                            {
                                parameter.Value = (int)ScarableModificationTypes.Bold;
                            }
                            else if (field.Bold == false && field.Italic)
                            {
                                parameter.Value = (int)ScarableModificationTypes.Italic;
                            }
                            else
                            {
                                parameter.Value = (int)ScarableModificationTypes.BoldAndItalic;
                            }
                        }
                        else
                        {
                            parameter.Value = (int)ScarableModificationTypes.Standard;
                        }
                        break;

                    // Any other parameter name stops the build, so the format may use only the
                    // names handled above.
                    default:
                        int errorNo = 50198;
                        BuildStatus status = new BuildStatus(errorNo, field, ErrorMessage.CommandBuildErrorBody);
                        throw new CommandFormatException(status);
                }
            }
            string command = printerCommandFont.FormatCommand();
            return command;
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="fontNo">フォント種別</param>
        /// <param name="smoothing">縁取りフラグ</param>
        /// <param name="bold">ボールドフラグ</param>
        /// <param name="proportional">プロポーショナルフラグ</param>
        /// <param name="newline">LF発行フラグ</param>
        /// <param name="areapos">位置調整フラグ</param>
        /// <param name="vertical">回転フラグ</param>
        protected PrinterCommandFormat GetCommandFormat(int fontNo, bool smoothing, BoldTypes bold, bool proportional, bool newline, bool areapos, bool vertical)
        {
            PrinterCommandFormat command;

            // フォントのコマンドを取得
            string filter = "No = {0} And Smoothing = {1} And Bold = '{2}' And Proportional = {3} And Newline = {4} And AreaPos = {5} And Vertical = {6}";
            // Booleans format as True or False and the BoldTypes value by name. Font 3 with
            // smoothing on and bold Standard therefore yields No = 3 And Smoothing = True And Bold
            // = 'Standard' and so on, matched with DataTable.Select.
            filter = string.Format(CultureInfo.InvariantCulture, filter, fontNo, smoothing, bold, proportional, newline, areapos, vertical);
            DataRow[] row = mCommand.Select(filter);
            // Only the first matching row is used. Null is returned when no row fits, and
            // FormatCommand turns that into a CommandFormatException.
            if (row.Length > 0)
            {
                command = GetCommandFormat(row[0]);
            }
            else
            {
                command = null;
            }
            return command;

        }
        #endregion
    }
}
