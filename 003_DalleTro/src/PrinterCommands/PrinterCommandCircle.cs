/*
 * Builds a circle or quarter-circle drawing command for a layout item. The method shifts the
 * rectangle origin by the radius according to the circle type, transforms the point and converts
 * it to printer coordinates. It then checks that the item lies inside its section and that a frame
 * item's relative sizes are valid, and looks up the command format row matching the circle type.
 * Each format parameter is filled from rotation, position, radius and line width. An unknown
 * parameter name or a missing format row throws CommandFormatException, while the placement and
 * frame checks throw InvalidOperationException with a message.
 */
using System;
using System.Globalization;
using System.Linq;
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
    /// 円・四分の一円設定のコマンドを作成するクラスです。
    /// </summary>
    public class PrinterCommandCircle : PrinterCommand
    {
        /// <summary>
        /// 円・四分の一円の描画タイプを表します。
        /// </summary>
        public enum CircleType
        {
            /// <summary>
            /// 円
            /// </summary>
            Circle,

            /// <summary>
            /// 四分の一円(右左軸の右下側)
            /// </summary>
            TopRight,

            /// <summary>
            /// 四分の一円(右左軸の右上側)
            /// </summary>
            BottomRight,

            /// <summary>
            /// 四分の一円(右左軸の左上側)
            /// </summary>
            BottomLeft,

            /// <summary>
            /// 四分の一円(右左軸の左下側)
            /// </summary>
            TopLeft,

            /// <summary>
            /// 四分の一円(右半分・上下軸)
            /// </summary>
            Right,

            /// <summary>
            /// 四分の一円(下半分・右左軸)
            /// </summary>
            Bottom,

            /// <summary>
            /// 四分の一円(左半分・上下軸)
            /// </summary>
            Left,

            /// <summary>
            /// 四分の一円(上半分・右左軸)
            /// </summary>
            Top,
        }
        #region - 内部変数 -
        /// <summary>
        /// ROTATE文字列を表します。
        /// </summary>
        protected const string ROTATE = "ROTATE";

        /// <summary>
        /// VERTICAL文字列を表します。
        /// </summary>
        protected const string VERTICAL = "VERTICAL";

        /// <summary>
        /// HORIZONTAL文字列を表します。
        /// </summary>
        protected const string HORIZONTAL = "HORIZONTAL";

        /// <summary>
        /// 半径文字列を表します。
        /// </summary>
        protected const string CIRCLE_RADIUS = "CIRCLERADIUS";

        /// <summary>
        /// 線幅文字列を表します。
        /// </summary>
        protected const string CIRCLE_WIDTH = "CIRCLEWIDTH";

        #endregion
        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        public PrinterCommandCircle(DataTable dataCommand) : base(dataCommand)
        {
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="item">オブジェクト</param>
        /// <param name="type">描画タイプ</param>
        /// <param name="rect">矩形</param>
        /// <param name="radius">半径</param>
        /// <param name="lineWidth">線幅</param>
        /// <param name="binaryCommandTable">バイナリデータテーブル</param>
        /// <param name="editMode">編集モード</param>
        public string FormatCommand(LayoutItem item, CircleType type, Rectangle rect, int radius, int lineWidth, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
        {
            // Both shifts start at zero, so types not listed in the switch below, such as
            // BottomRight, use the rectangle origin unchanged.
            int widthShift = 0;
            int heightShift = 0;

            LayoutSettings settings = item.Settings;

            // Example with rect at (10, 20) and radius 5. Circle, Top, Left and TopLeft give (15,
            // 25). TopRight and Right add 5 only to the second coordinate, giving (10, 25).
            // BottomLeft and Bottom add 5 only to the first, giving (15, 20).
            switch (type)
            {
                case CircleType.Circle:
                case CircleType.Top:
                case CircleType.Left:
                case CircleType.TopLeft:
                    widthShift = radius;
                    heightShift = radius;
                    break;

                case CircleType.TopRight:
                case CircleType.Right:
                    widthShift = radius;
                    break;

                case CircleType.BottomLeft:
                case CircleType.Bottom:
                    heightShift = radius;
                    break;

                default:
                    break;
            }

            // The shifted point is transformed by the item first, and CalculateCommandLocation
            // then turns it into printer coordinates for the item's section and edit mode.
            Point point = item.TransformPoint(new Point((rect.X + heightShift), (rect.Y + widthShift)));
            Point commandPoint = settings.CalculateCommandLocation(point, item.Section, editMode);
            int fieldSection = item.Section;
            // A negative section skips the placement check entirely.
            if (fieldSection >= 0)
            {
                bool outOfSheetX;
                bool outOfSheetY;

                outOfSheetX = item.IsInSection(fieldSection, false);
                outOfSheetY = item.IsInSection(fieldSection, true);

                // If either IsInSection call returns false the build stops, and both results are
                // passed on to build the message.
                if (!outOfSheetX || !outOfSheetY)
                {
                    string erroMsg = item.GetOutOfSheetMessage(true, true, outOfSheetX, outOfSheetY);

                    throw new InvalidOperationException(erroMsg);
                }
            }

            // Only frame items get the two relative-value checks; other items go straight to the
            // format lookup.
            if (item is LayoutItemFrame)
            {
                LayoutItemFrame layoutItemFrame = (LayoutItemFrame)item;

                // 相対値でmin(1)未満
                if (!LayoutItem.IsErrorRelativeValueUnderMinDot(layoutItemFrame))
                {
                    string erroMsg = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDot,
                        DisplayString.DisplayNameHeight, layoutItemFrame.HeightMin);
                    throw new InvalidOperationException(erroMsg);
                }

                // 相対値でmin(1)未満
                if (!LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(layoutItemFrame))
                {
                    string erroMsg = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDotMinimumNumberOfLines,
                        DisplayString.DisplayNameHeight, layoutItemFrame.HeightMin);
                    throw new InvalidOperationException(erroMsg);
                }
            }

            // The format is chosen by circle type through the overload below, because each type
            // has its own row in the command table.
            PrinterCommandFormat printerCommandFont = GetCommandFormat(type);
            if (printerCommandFont == null)
            {
                int errorNo = 51402;
                BuildStatus status = new BuildStatus(errorNo, item, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter parameter in printerCommandFont.Parameters)
            {
                switch (parameter.Name)
                {
                    case ROTATE:
                        // GetRotation combines the layout settings with the item's own rotation.
                        parameter.Value = GetRotation(settings, item.Rotation);
                        break;

                    case VERTICAL:
                        // VERTICAL and HORIZONTAL take the Y and X of the converted command point,
                        // not of the original rectangle.
                        parameter.Value = commandPoint.Y;
                        break;

                    case HORIZONTAL:
                        parameter.Value = commandPoint.X;
                        break;

                    case CIRCLE_RADIUS:
                        // Radius and line width are sent exactly as the caller passed them, with
                        // no conversion here.
                        parameter.Value = radius;
                        break;

                    case CIRCLE_WIDTH:
                        parameter.Value = lineWidth;
                        break;

                    // Any parameter name not handled above aborts the build, so a format row may
                    // only use these five names.
                    default:
                        int errorNo = 51498;
                        BuildStatus status = new BuildStatus(errorNo, item, ErrorMessage.CommandBuildErrorBody);
                        throw new CommandFormatException(status);
                }
            }
            string command = printerCommandFont.FormatCommand();
            return command;
        }

        /// <summary>
        /// ラベルデータをプリンタで処理可能な形式にコマンド化します。
        /// </summary>
        /// <param name="type">描画タイプ</param>
        protected PrinterCommandFormat GetCommandFormat(CircleType type)
        {
            PrinterCommandFormat command;

            // 円のコマンドを取得
            string filter = "Type = '{0}'";
            // The enum is formatted by name, so Circle gives the filter Type = 'Circle' for
            // DataTable.Select on the command table.
            filter = string.Format(CultureInfo.InvariantCulture, filter, type);
            DataRow[] row = mCommand.Select(filter);
            // When several rows match, the first one Select returns is used. With no match the
            // result is null, which FormatCommand reports as an error.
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
    }
}
