/*
 * Builds the printer command for a box drawn from a layout item. FormatCommand first checks the
 * item against its section and, for frames, against minimum height rules. It then fills each
 * parameter of the command format by name and formats the result. A rotatable item passes its
 * location and size unchanged. Otherwise the item's rotation, adjusted for the print direction,
 * decides which side is measured and how far the origin moves. A missing format, or any parameter
 * name outside the known set, aborts with a CommandFormatException.
 */
using System;
using System.Data;
using System.Drawing;
using BinaryCommandTable = DalleTro.CommandBuilder.BinaryCommandTable;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using LayoutItem = DalleTro.Elements.LayoutItem;
using LayoutItemFrame = DalleTro.Elements.LayoutItemFrame;
using LayoutItemTable = DalleTro.Elements.LayoutItemTable;
using BuildStatus = DalleTro.CommandBuilder.BuildStatus;
using CommandFormatException = DalleTro.CommandBuilder.CommandFormatException;
using ErrorMessage = DalleTro.Language.ErrorMessage;
using DisplayString = DalleTro.Language.DisplayString;
using RotationTypes = DalleTro.Files.RotationTypes;

namespace DalleTro.PrinterCommands
{
    public class PrinterCommandBox : PrinterCommand
    {
        #region Private fields

        /// <summary>
        /// Parameter names matched against the command format; any other name makes FormatCommand
        /// throw.
        /// </summary>
        const string Rotation = "Rotation";
        const string VerticalPosition = "VerticalPosition";
        const string HorizontalPosition = "HorizontalPosition";
        const string HorizontalLineWidth = "HorizontalLineWidth";
        const string VerticalLineWidth = "VerticalLineWidth";
        const string VerticalLineLength = "VerticalLineLength";
        const string HorizontalLineLength = "HorizontalLineLength";
        const string PatternHexString = "PatternHexString";

        #endregion

        #region Constructors

        public PrinterCommandBox(DataTable dataCommand)
            : base(dataCommand)
        { }

        #endregion

        /// <summary>
        /// rectには倍率は掛かっていない想定
        /// </summary>
        public string FormatCommand(LayoutItem item, bool isRotatable, Rectangle rect, int lineWidth
                                    , BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
        {
            LayoutSettings layoutSettings = item.Settings;
            // The command origin comes from the settings for the item's section and edit mode; the
            // position helpers below start from this point and not from rect.Location.
            Point layoutLocation = layoutSettings.CalculateCommandLocation(rect.Location, item.Section, editMode);
            int section = item.Section;
            // Only a section of zero or above is checked; the item must lie inside it on both
            // axes, and the message is built from whichever axis failed.
            if (0 <= section)
            {
                bool isInSectionCommandLocationX = item.IsInSection(section, false);
                bool isInSectionCommandLocationY = item.IsInSection(section, true);
                if (!isInSectionCommandLocationX || !isInSectionCommandLocationY)
                {
                    string message = item.GetOutOfSheetMessage(true, true, isInSectionCommandLocationX, isInSectionCommandLocationY);
                    throw new InvalidOperationException(message);
                }
            }

            // Only frames get the height checks; a false result from either check throws, with a
            // message built from the height display name and the frame's HeightMin.
            LayoutItemFrame layoutItemFrame = item as LayoutItemFrame;
            if (layoutItemFrame != null)
            {
                // 字枠幅下限値以下チェック
                if (false == LayoutItem.IsErrorRelativeValueUnderMinDot(layoutItemFrame))
                {
                    string message
                        = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDot
                                        , DisplayString.DisplayNameHeight
                                        , layoutItemFrame.HeightMin);
                    throw new InvalidOperationException(message);
                }
                // 字枠の最小行数値以下チェック
                if (false == LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(layoutItemFrame))
                {
                    string message
                        = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDotMinimumNumberOfLines
                                        , DisplayString.DisplayNameHeight
                                        , layoutItemFrame.HeightMin);
                    throw new InvalidOperationException(message);
                }
            }

            // A missing command format throws with code 51302; an unrecognised parameter name
            // below throws with code 51398.
            PrinterCommandFormat commandFormat = this.GetCommandFormat();
            if (commandFormat == null)
            {
                int code = 51302;
                BuildStatus buildStatus = new BuildStatus(code, item, ErrorMessage.CommandBuildErrorBody);
                throw new CommandFormatException(buildStatus);
            }
            // Values are assigned in the order the format lists its parameters; both line-width
            // parameters take the same lineWidth.
            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case Rotation:
                        param.Value = GetCommandRotation(layoutSettings, isRotatable, item.Rotation);
                        break;
                    case VerticalPosition:
                        param.Value = GetCommandVerticalPosition(layoutSettings, layoutLocation, isRotatable
                                                                 , item.Rotation, rect.Width, rect.Height);
                        break;
                    case HorizontalPosition:
                        param.Value = GetCommandHorizontalPosition(layoutSettings, layoutLocation, isRotatable
                                                                   , item.Rotation, rect.Width, rect.Height);
                        break;
                    case HorizontalLineWidth:
                        param.Value = lineWidth;
                        break;
                    case VerticalLineWidth:
                        param.Value = lineWidth;
                        break;
                    case VerticalLineLength:
                        param.Value = GetCommandVerticalLineLength(layoutSettings, rect.Width, rect.Height
                                                                   , isRotatable, item.Rotation);
                        break;
                    case HorizontalLineLength:
                        param.Value = GetCommandHorizontalLineLength(layoutSettings, rect.Width, rect.Height
                                                                     , isRotatable, item.Rotation);
                        break;
                    case PatternHexString:
                        // Frames supply PatternHexString and tables supply FramePatternHexString;
                        // for any other item this parameter keeps whatever value it already had.
                        if (item is LayoutItemFrame)
                        {
                            param.Value = ((LayoutItemFrame)item).PatternHexString;
                        }
                        else if (item is LayoutItemTable)
                        {
                            param.Value = ((LayoutItemTable)item).FramePatternHexString;
                        }
                        break;
                    default:
                        {
                            int code = 51398;
                            BuildStatus buildStatus = new BuildStatus(code, item, ErrorMessage.CommandBuildErrorBody);
                            throw new CommandFormatException(buildStatus);
                        }
                }
            }
            // Formatting happens only after every parameter has been assigned without an
            // exception.
            return commandFormat.FormatCommand();
        }

        #region Private static methods

        /// <summary>
        /// 回転量取得
        /// </summary>
        static int GetCommandRotation(LayoutSettings layoutSettings, bool isRotatable, RotationTypes rotation)
        {
            // A rotatable item passes its own rotation to GetRotation; otherwise Rotation0
            // adjusted for the print direction is used, so the item's own rotation is not passed
            // on.
            int angle;
            if (isRotatable)
            {
                angle = GetRotation(layoutSettings, rotation);
            }
            else
            {
                RotationTypes considerdRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, RotationTypes.Rotation0);
                angle = GetRotation(layoutSettings, considerdRotation);
            }
            return angle;
        }

        /// <summary>
        /// 縦位置取得
        /// </summary>
        static int GetCommandVerticalPosition(LayoutSettings layoutSettings, Point layoutItemLocation, bool isRotatable
                                              , RotationTypes rotation, int width, int height)
        {
            // Example with location (100, 200), width 30 and height 10: the adjusted rotation
            // gives top 200 for Rotation0, 170 for Rotation90, 190 for Rotation180 and 200 for
            // Rotation270, and a rotatable item keeps 200. An unlisted rotation value is treated
            // like Rotation0.
            int top;
            if (isRotatable)
            {
                top = layoutItemLocation.Y;
            }
            else
            {
                RotationTypes considerdRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
                switch (considerdRotation)
                {
                    case RotationTypes.Rotation0:
                        top = layoutItemLocation.Y;
                        break;
                    case RotationTypes.Rotation90:
                        top = layoutItemLocation.Y - width;
                        break;
                    case RotationTypes.Rotation180:
                        top = layoutItemLocation.Y - height;
                        break;
                    case RotationTypes.Rotation270:
                        top = layoutItemLocation.Y;
                        break;
                    default:
                        top = layoutItemLocation.Y;
                        break;
                }
            }
            return top;
        }

        /// <summary>
        /// With the same location (100, 200), width 30 and height 10, left is 100 for Rotation0 and
        /// Rotation90, 70 for Rotation180 and 90 for Rotation270, and a rotatable item keeps 100.
        /// With the vertical offsets, 180 moves both axes, while 90 and 270 each move one.
        /// </summary>
        static int GetCommandHorizontalPosition(LayoutSettings layoutSettings, Point layoutItemLocation, bool isRotatable
                                                , RotationTypes rotation, int width, int height)
        {
            int left;
            if (isRotatable)
            {
                left = layoutItemLocation.X;
            }
            else
            {
                RotationTypes considerdRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
                switch (considerdRotation)
                {
                    case RotationTypes.Rotation0:
                        left = layoutItemLocation.X;
                        break;
                    case RotationTypes.Rotation90:
                        left = layoutItemLocation.X;
                        break;
                    case RotationTypes.Rotation180:
                        left = layoutItemLocation.X - width;
                        break;
                    case RotationTypes.Rotation270:
                        left = layoutItemLocation.X - height;
                        break;
                    default:
                        left = layoutItemLocation.X;
                        break;
                }
            }
            return left;
        }

        /// <summary>
        /// For Rotation90 and Rotation270 the sides swap, so the vertical length is the width: with
        /// width 30 and height 10 it is 30 at Rotation90 and 10 at Rotation0, and rotatable items
        /// always use the height.
        /// </summary>
        static int GetCommandVerticalLineLength(LayoutSettings layoutSettings, int width, int height, bool isRotatable, RotationTypes rotation)
        {
            int length;
            if (isRotatable)
            {
                length = height;
            }
            else
            {
                RotationTypes considerdRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
                switch (considerdRotation)
                {
                    case RotationTypes.Rotation0:
                        length = height;
                        break;
                    case RotationTypes.Rotation90:
                        length = width;
                        break;
                    case RotationTypes.Rotation180:
                        length = height;
                        break;
                    case RotationTypes.Rotation270:
                        length = width;
                        break;
                    default:
                        length = height;
                        break;
                }
            }
            return length;
        }

        /// <summary>
        /// Mirror of the vertical length: the width for Rotation0, Rotation180 and rotatable items,
        /// the height for Rotation90 and Rotation270, so width 30 and height 10 give 10 at
        /// Rotation270.
        /// </summary>
        static int GetCommandHorizontalLineLength(LayoutSettings layoutSettings, int width, int height, bool isRotatable, RotationTypes rotation)
        {
            int length;
            if (isRotatable)
            {
                length = width;
            }
            else
            {
                RotationTypes considerdRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
                switch (considerdRotation)
                {
                    case RotationTypes.Rotation0:
                        length = width;
                        break;
                    case RotationTypes.Rotation90:
                        length = height;
                        break;
                    case RotationTypes.Rotation180:
                        length = width;
                        break;
                    case RotationTypes.Rotation270:
                        length = height;
                        break;
                    default:
                        length = width;
                        break;
                }
            }
            return length;
        }

        #endregion
    }
}
