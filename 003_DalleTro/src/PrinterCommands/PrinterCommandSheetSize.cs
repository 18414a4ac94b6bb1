/*
 * Builds the sheet-size header command and helpers around it. FormatCommand fills the sheet type
 * and the sheet height and width, in dots or millimetres, from the layout settings.
 * FormatSubstitutionCommand does the same but writes a caller-given string in place of the height.
 * GetSheetSizeUnit tells from the format's parameter names which unit it uses, and
 * GetSheetSizeLength measures how many characters one size value takes in the formatted command.
 * Each method returns a neutral value (null, Dot or 0) when the printer has no sheet-size format.
 */
using System;
using System.Linq;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using System.Data;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// シートのサイズ設定のコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandSheetSize : PrinterCommand
    {
        /// <summary>
        /// シートサイズの単位を表します。
        /// </summary>
        public enum SheetSizeUnit
        {
            /// <summary>
            /// ドット単位のシートサイズです。
            /// </summary>
            Dot,
            /// <summary>
            /// ミリ単位のシートサイズです。
            /// </summary>
            Mm,
        }
        #region - 内部変数 -
        /// <summary>
        /// シートタイプを表します。
        /// </summary>
        private const string SheetType = "SheetType";

        /// <summary>
        /// シートサイズ(高さ、ドット単位)を表します。
        /// </summary>
        private const string SheetSizeYDot = "SheetSizeYDot";

        /// <summary>
        /// シートサイズ(幅、ドット単位)を表します。
        /// </summary>
        private const string SheetSizeXDot = "SheetSizeXDot";

        /// <summary>
        /// シートサイズ(高さ、ミリ単位)を表します。
        /// </summary>
        private const string SheetSizeYMm = "SheetSizeYMm";

        /// <summary>
        /// シートサイズ(幅、ミリ単位)を表します。
        /// </summary>
        private const string SheetSizeXMm = "SheetSizeXMm";
        #endregion

        #region - メソッド -

        #region コンストラクタ

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public PrinterCommandSheetSize(DataTable dataCommand) : base(dataCommand)
        {
        }
        #endregion

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        /// <param name="editMode">編集モード</param>
        public string FormatCommand(Layout layout, BinaryCommandTable binaryCommandTable, bool isHeadLabel, bool isTailLabel, LayoutItem.EditMode editMode)
        {
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            if (printerCommandFormat == null)
            {
                // No format means this printer takes no sheet-size command, so null is returned
                // rather than an error.
                return null;
            }

            LayoutSettings settings = layout.Settings;
            PrinterInfo printerInfo = settings.PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Height is read from a clone of the settings with the edit mode, and width from the
            // original settings.
            LayoutSettings editLayoutSettings = (LayoutSettings)settings.Clone();
            foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case SheetType:
                        // Label layouts send L; all other layouts send T.
                        if (settings.IsLabel)
                        {
                            parameter.Value = "L";
                        }
                        else
                        {
                            parameter.Value = "T";
                        }
                        break;

                    case SheetSizeYDot:
                        // The height is converted with MmToDot and raised to at least 1, so a zero
                        // or very small height still sends 1.
                        parameter.Value = Math.Max(printerBasicInfo.MmToDot((float)editLayoutSettings.GetSheetSizeY(editMode)), 1);
                        break;

                    case SheetSizeXDot:
                        // Width uses the same conversion and minimum of 1 as the height, but is
                        // read from the original settings without an edit mode.
                        parameter.Value = Math.Max(printerBasicInfo.MmToDot((float)settings.GetSheetSizeX()), 1);
                        break;

                    case SheetSizeYMm:
                        // Millimetre values are rounded half away from zero, so 49.5 becomes 50
                        // and 49.4 becomes 49. No minimum is applied to the millimetre values.
                        parameter.Value = (int)Math.Round(editLayoutSettings.GetSheetSizeY(editMode), 0, MidpointRounding.AwayFromZero);
                        break;

                    case SheetSizeXMm:
                        parameter.Value = (int)Math.Round(settings.GetSheetSizeX(), 0, MidpointRounding.AwayFromZero);
                        break;

                    default:
                        // Any parameter name other than the five above stops the build.
                        int errorNo = 10098;
                        BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            string command = printerCommandFormat.FormatCommand();
            return command;
        }

        /// <summary>
        /// シートサイズ置換コマンドをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="heightSubstitutionString">高さ置換文字列</param>
        public string FormatSubstitutionCommand(Layout layout, string heightSubstitutionString)
        {
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            if (printerCommandFormat == null)
            {
                // As in FormatCommand, a printer without this format gets null.
                return null;
            }

            LayoutSettings settings = layout.Settings;
            PrinterInfo printerInfo = settings.PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;

            foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
            {
                switch (parameter.Name)
                {
                    case SheetType:
                        if (settings.IsLabel)
                        {
                            parameter.Value = "L";
                        }
                        else
                        {
                            parameter.Value = "T";
                        }
                        break;

                    case SheetSizeYDot:
                        // The caller's string replaces the height in both the dot and the
                        // millimetre slot, while the width is still computed from the settings.
                        parameter.Value = heightSubstitutionString;
                        break;

                    case SheetSizeXDot:
                        parameter.Value = Math.Max(printerBasicInfo.MmToDot((float)settings.GetSheetSizeX()), 1);
                        break;

                    case SheetSizeYMm:
                        parameter.Value = heightSubstitutionString;
                        break;

                    case SheetSizeXMm:
                        parameter.Value = (int)Math.Round(settings.GetSheetSizeX(), 0, MidpointRounding.AwayFromZero);
                        break;

                    default:
                        int errorNo = 10098;
                        BuildStatus status = new BuildStatus(errorNo, string.Empty, ErrorMessage.CommandBuildErrorHeader);
                        throw new CommandFormatException(status);
                }
            }

            string command = printerCommandFormat.FormatCommand();
            return command;
        }

        /// <summary>
        /// シートサイズ設定コマンドの単位を取得します。
        /// </summary>
        public SheetSizeUnit GetSheetSizeUnit()
        {
            // Dot is the result when there is no format or when none of the four size parameters
            // appear.
            var unit = SheetSizeUnit.Dot;
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            if (printerCommandFormat != null)
            {
                // If a format held both dot and millimetre parameters, the last one in parameter
                // order would decide the result.
                foreach (PrinterCommandParameter parameter in printerCommandFormat.Parameters)
                {
                    switch (parameter.Name)
                    {
                        case SheetSizeYDot:
                        case SheetSizeXDot:
                            unit = SheetSizeUnit.Dot;
                            break;

                        case SheetSizeYMm:
                        case SheetSizeXMm:
                            unit = SheetSizeUnit.Mm;
                            break;
                    }
                }
            }
            return unit;
        }

        /// <summary>
        /// シートサイズ設定コマンドの長さを取得します。
        /// </summary>
        public int GetSheetSizeLength()
        {
            int commandlength;
            // Two formats are requested: one is filled with zeros and the other with a
            // placeholder, and both are formatted for comparison.
            PrinterCommandFormat printerCommandFormat1 = GetCommandFormat();
            PrinterCommandFormat printerCommandFormat2 = GetCommandFormat();
            if (printerCommandFormat1 == null || printerCommandFormat2 == null)
            {
                return 0;
            }

            // substitutionCount counts the size parameters, so the length difference can be
            // divided per slot.
            int substitutionCount = 0;
            foreach (PrinterCommandParameter parameter in printerCommandFormat1.Parameters)
            {
                switch (parameter.Name)
                {
                    case SheetSizeYDot:
                    case SheetSizeXDot:
                    case SheetSizeYMm:
                    case SheetSizeXMm:
                        parameter.Value = 0;
                        substitutionCount++;
                        break;
                }
            }
            string command1 = printerCommandFormat1.FormatCommand();
            // The placeholder is inserted into each size slot and then deleted, leaving the
            // command text without any size values.
            string substitution = "{value}";
            foreach (PrinterCommandParameter parameter in printerCommandFormat2.Parameters)
            {
                switch (parameter.Name)
                {
                    case SheetSizeYDot:
                    case SheetSizeXDot:
                    case SheetSizeYMm:
                    case SheetSizeXMm:
                        parameter.Value = substitution;
                        break;
                }
            }
            string command2 = printerCommandFormat2.FormatCommand();
            string command3 = command2.Replace(substitution, string.Empty);
            if (substitutionCount > 0)
            {
                // Example: two size slots where 0 is rendered as 0000. command1 is then 8
                // characters longer than command3, giving 8 / 2 = 4.
                commandlength = (command1.Length - command3.Length) / substitutionCount;
            }
            else
            {
                commandlength = 0;
            }
            // If the value 0 is written as a single character, the per-slot difference is 1, and
            // that result is turned into 0 like any value of one or less.
            if (commandlength <= 1)
            {
                commandlength = 0;
            }

            return commandlength;
        }
        #endregion
    }
}
