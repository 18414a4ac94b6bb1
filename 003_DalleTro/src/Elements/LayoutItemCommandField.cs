/*
 * Defines the layout item for a command field. It carries an add-position flag, an escape string
 * and a send timing. Most inherited size, font, rotation and data settings are locked to fixed
 * values by hidden overrides whose setters ignore writes. Each command setting reads and writes
 * the LayoutFileItemCommandField held in mLayoutFileItem, and each change runs between
 * StartTransaction and CommitTransaction. The IsEnabled flags feed the property grid's read-only
 * state, and turning AddPosition on also forces SendTiming to Data. Drawing paints a fixed icon,
 * then picks a color and an error message from the edit result and from sheet-bounds checks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;
using DalleTro.Properties;

namespace DalleTro.Elements
{
    /// <summary>
    /// LayoutItemCommandFieldConverter hides RelativeValue and UnderlyingObject for this type. It
    /// also makes AddPosition, EscapeString and SendTiming read-only whenever the matching
    /// IsEnabled property is false.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LayoutItemCommandFieldConverter))]
    public class LayoutItemCommandField : LayoutItemField
    {
        // コンストラクタ
        public LayoutItemCommandField(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
            // A new item takes the printer's default and initially selected font info. On a
            // printer whose country is Japan, the file item's PrinterFontProportional is then set
            // to true directly on the file item, after InitPrinterFont has run, rather than
            // through a property.
            var printerInfo = this.PrinterInfo;
            this.InitPrinterFont(printerInfo.DefaultFontInfo, printerInfo.InitialSelectFontInfo, printerInfo.BasicInfo);
            if (printerInfo.Country == PrinterCountryType.Japan) { ((LayoutFileItemField)mLayoutFileItem).PrinterFontProportional = true; }
        }

        /// <summary>
        /// Wraps an existing file item, so the command properties below read whatever AddPosition,
        /// EscapeString and SendTiming it already holds. No font setup is done on this path.
        /// </summary>
        public LayoutItemCommandField(LayoutFileItemCommandField fileItemText, LayoutItemFinder layoutFinder)
            : base(fileItemText, layoutFinder) { }

        public override string DefaultName { get { return DisplayString.DefaultCommandName; } }

        #region 共通プロパティ

        /// <summary>
        /// Width and Height are hidden and ignore writes. The only size this class sets is the 5 mm
        /// square that SetSize writes straight to the file item.
        /// </summary>
        [Browsable(false)]
        public override decimal Width { get => base.Width; set { } }

        [Browsable(false)]
        public override decimal Height { get => base.Height; set { } }

        /// <summary>
        /// Reverse, Rotation and their enable flags are pinned to off and to 0 degrees, and
        /// Rotate90Degrees does nothing to match.
        /// </summary>
        [Browsable(false)]
        public override bool Reverse { get => false; set { } }

        public override bool IsEnabledReverse { get => false; }

        [Browsable(false)]
        public override RotationTypes Rotation { get => RotationTypes.Rotation0; set { } }

        public override bool IsAllowToRotate { get => false; }

        #endregion

        #region 識別プロパティ

        // 入力欄か
        public override bool IsInputFieldItem
        {
            get
            {
                // For Text data, the item is an input field when DataSet is on; otherwise it is
                // one only when it has non-empty Text and another item refers to it. This class's
                // DataSet always returns false, so the second rule decides here. Other data types
                // follow the base rule.
                if (DataType == DataTypes.Text)
                {
                    if (DataSet)
                    {
                        return true;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(Text)) { return false; }
                        return IsReferredTo;
                    }
                }
                else
                {
                    return base.IsInputFieldItem;
                }
            }
        }

        // 参照入力項目か判定
        public override bool IsReferenceFieldItem
        {
            get
            {
                // With this class's DataSet fixed to false, a Text command field is reported as
                // not being a reference field. Other data types use the base rule.
                if (DataType == DataTypes.Text)
                {
                    if (DataSet)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return base.IsReferenceFieldItem;
                }
            }
        }

        #endregion

        #region 印刷通番項目・印刷空間確保テーブル対象属性プロパティ

        /// <summary>
        /// These keep the command field out of display, print history and condition tables,
        /// whatever its data type.
        /// </summary>
        public override bool IsAllowDisplay { get => false; }
        public override bool IsAllowPrintHistory { get => false; }
        public override bool IsAllowConditionTable { get => false; }

        #endregion

        #region フィールドの種類プロパティ

        public override FieldTypes FieldType
        {
            get
            {
                // An input command field is classed as binary data, so FieldType follows
                // IsInputFieldItem above.
                if (IsInputFieldItem) { return FieldTypes.BinaryData; }
                else { return FieldTypes.None; }
            }
        }

        #endregion

        #region 可変長印字プロパティ

        /// <summary>
        /// Hidden from the grid, but unlike most hidden properties here it still passes reads and
        /// writes through to the base.
        /// </summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            get
            {
                return base.VariableLength;
            }
            set
            {
                base.VariableLength = value;
            }
        }

        #endregion

        #region フォントプロパティ

        /// <summary>
        /// All font and alignment settings are pinned: getters return the base or a fixed value,
        /// setters drop writes, and each IsEnabled flag reports false.
        /// </summary>
        [Browsable(false)]
        public override FontTypes FontType { get => base.FontType; set { } }

        [Browsable(false)]
        public override PrinterFont PrinterFont { get => base.PrinterFont; set { } }

        public override bool IsEnabledPrinterFont { get => false; }

        [Browsable(false)]
        public override Font WindowsFont { get => base.WindowsFont; set { } }

        public override bool IsEnabledWindowsFont { get => false; }

        [Browsable(false)]
        public override float FontWidth { get => base.FontWidth; set { } }

        public override bool IsEnabledPrinterFontBold { get => false; }

        public override bool IsEnabledPrinterFontSmoothing { get => false; }

        public override bool IsEnabledPrinterFontProportional { get => false; }

        [Browsable(false)]
        public override FontCharSetTypes FontCharset { get => base.FontCharset; set { } }

        [Browsable(false)]
        public override bool FontVertical { get => base.FontVertical; set { } }

        public override bool IsEnabledFontVertical { get => false; }

        [Browsable(false)]
        public override decimal CharPitch { get => base.CharPitch; set { } }

        public override bool IsEnabledCharPitch { get => false; }

        [Browsable(false)]
        public override HorizontalAlignmentTypes HorizontalAlignment { get => base.HorizontalAlignment; set { } }

        public override bool IsEnabledHorizontalAlignment { get => false; }

        [Browsable(false)]
        public override VerticalAlignmentTypes VerticalAlignment { get => base.VerticalAlignment; set { } }

        public override bool IsEnabledVerticalAlignment { get => false; }

        [Browsable(false)]
        public override FillingTypes Filling { get => FillingTypes.NotFill; set { } }

        public override bool IsEnabledFilling { get => false; }

        public override bool IsEnabledFillingAlignLeftWithSpace { get => false; }

        public override bool IsEnabledFillingAlignRightWithSpace { get => false; }

        public override bool IsEnabledFillingAlignRightWithZero { get => false; }

        #endregion

        #region データ処理プロパティ

        /// <summary>
        /// DataSet, preset table, text usage, table conversion, extended character and input check
        /// settings are pinned the same way, with their IsEnabled flags false.
        /// </summary>
        [Browsable(false)]
        public override bool DataSet { get => false; set { } }

        public override bool IsEnabledDataSet { get => false; }

        [Browsable(false)]
        public override string PresetTableDefinitionName { get => string.Empty; set { } }

        public override bool IsEnabledPresetTableDefinitionName { get => false; }

        /// <summary>
        /// The data type checks allow Text, BinaryData and Joined by returning quietly. They reject
        /// ExChar, Input and Reference by throwing InvalidOperationException with the invalid data
        /// type message.
        /// </summary>
        public override void CheckEnabledDataTypeText() { }

        public override void CheckEnabledDataTypeBinaryData() { }

        public override void CheckEnabledDataTypeExChar()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeInput()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeJoined() { }

        public override void CheckEnabledDataTypeReference()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        [Browsable(false)]
        public override TextUseageTypes TextUseage { get => TextUseageTypes.Default; set { } }

        public override bool IsEnabledTextUseage { get => false; }

        [Browsable(false)]
        public override bool TableConversion { get => false; set { } }

        public override bool IsEnabledTableConversion { get => false; }

        [Browsable(false)]
        public override int TableNo { get => 0; set { } }

        public override bool IsEnabledTableNo { get => false; }

        [Browsable(false)]
        public override int ExCharNo { get => base.ExCharNo; set { } }

        public override bool IsEnabledExCharNo { get => false; }

        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType { get => InputCharCheckTypes.DontCare; set { } }

        public override bool IsEnabledInputCharCheckType { get => false; }

        [Browsable(false)]
        public override InputLengthCheckTypes InputLengthCheck { get => InputLengthCheckTypes.DontCare; set { } }

        public override bool IsEnabledInputLengthCheck { get => false; }

        /// <summary>
        /// Joined binary data and joining without fill are both reported as available for this
        /// item.
        /// </summary>
        public override bool IsAvailableJoinedBinaryData { get => true; }
        public override bool IsAvailableJoinNotFill { get => true; }

        // フィールド名称参照
        [Browsable(false)]
        public override string ReferenceFieldName { get => string.Empty; set { } }

        public override bool IsEnabledReferenceFieldName { get => false; }

        public override bool IsEnabledSearchBarcode { get => false; }

        #endregion

        #region コマンドフィールドプロパティ

        // 位置合わせ制御をコマンドで設定する
        [LocalizedDisplayName("DisplayNameCommandAddPosition")]
        [LocalizedCategory("DisplayNameCommandCategoryCommand")]
        [DefaultValue(false)]
        [TypeConverter(typeof(BoolTypeConverter))]
        public bool AddPosition
        {
            get
            {
                // Reads go straight to the file item. The cast depends on mLayoutFileItem being a
                // LayoutFileItemCommandField, as created in CreateLayoutFileItem or passed to the
                // second constructor.
                var file = (LayoutFileItemCommandField)mLayoutFileItem;
                return file.AddPosition;
            }
            set
            {
                LayoutFileItemCommandField file = (LayoutFileItemCommandField)mLayoutFileItem;
                bool before = file.AddPosition;
                // Writes only when the value changes, so setting the same value starts no
                // transaction. When AddPosition becomes true, SendTiming is forced to Data inside
                // the same try block. Turning it off leaves SendTiming as it was.
                if (before != value)
                {
                    var tran = this.StartTransaction();
                    try
                    {
                        SetFieldValue(tran, mLayoutFileItem, "AddPosition", value);

                        if (value)
                        {
                            // This fits IsEnabledSendTiming, which makes SendTiming read-only
                            // while AddPosition is on, so in that state the timing stays at Data.
                            SendTiming = CommandFieldSendTimings.Data;
                        }
                    }
                    finally { CommitTransaction(tran); }
                }
            }
        }

        // 有効無効の判定、trueの時に有効
        [Browsable(false)]
        public bool IsEnabledAddPosition { get => true; }

        // 文字定義の変換に使用するエスケープ文字
        [LocalizedCategory("DisplayNameCommandCategoryCommand")]
        [LocalizedDisplayName("DisplayNameCommandEscapeString")]
        [DefaultValue("^")]
        public string EscapeString
        {
            get
            {
                var file = (LayoutFileItemCommandField)mLayoutFileItem;
                return file.EscapeString;
            }
            set
            {
                LayoutFileItemCommandField file = (LayoutFileItemCommandField)mLayoutFileItem;
                string before = file.EscapeString;
                if (before != value)
                {
                    var tran = this.StartTransaction();
                    try
                    {
                        // The new value is checked against this property's own descriptor before
                        // anything is written. If the check throws, no field has been set, and the
                        // finally still commits the transaction.
                        var proper = TypeDescriptorUtility.GetProperty(this, "EscapeString", false);
                        PropertyInputCheck.CheckInputText(value, this, false, proper);

                        SetFieldValue(tran, mLayoutFileItem, "EscapeString", value);
                    }
                    finally { CommitTransaction(tran); }
                }
            }
        }

        // 有効無効の判定、trueの時に有効
        [Browsable(false)]
        public bool IsEnabledEscapeString
        {
            get
            {
                // Only Text data uses an escape string, so for any other data type this is false
                // and the converter makes the property read-only.
                bool enabled = (this.DataType == DataTypes.Text);

                return enabled;
            }
        }

        // 発行タイミング
        [LocalizedDisplayName("DisplayNameCommandSendTiming")]
        [LocalizedCategory("DisplayNameCommandCategoryCommand")]
        [DefaultValue(CommandFieldSendTimings.Data)]
        [TypeConverter(typeof(CommandFieldSendTimingsConverter))]
        public CommandFieldSendTimings SendTiming
        {
            get
            {
                LayoutFileItemCommandField file = (LayoutFileItemCommandField)mLayoutFileItem;
                return file.SendTiming;
            }
            set
            {
                LayoutFileItemCommandField file = (LayoutFileItemCommandField)mLayoutFileItem;
                var before = file.SendTiming;
                // A plain write with no side effects, done only when the value differs.
                if (before != value)
                {
                    var tran = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(tran, this.mLayoutFileItem, "SendTiming", value);
                    }
                    finally { this.CommitTransaction(tran); }
                }
            }
        }

        // 有効無効の判定、trueの時に有効
        [Browsable(false)]
        public bool IsEnabledSendTiming
        {
            get
            {
                // Send timing is locked for the JournalVariableSize sheet type and while
                // AddPosition is on.
                if (this.LayoutFinder.Settings.SheetType == SheetTypes.JournalVariableSize) { return false; }
                if (this.AddPosition) { return false; }
                return true;
            }
        }

        #endregion

        #region シート

        /// <summary>
        /// Only an item with AddPosition set is checked against the sheet; without it, the item
        /// always counts as inside.
        /// </summary>
        public override bool IsInSheet(bool offset, LayoutItem.EditMode mode)
        {
            if (this.AddPosition)
            {
                Rectangle rectSheet;
                var finder = this.LayoutFinder;
                // With no finder the rectangle stays empty, and an empty rectangle makes the
                // method return true below.
                if (finder == null)
                {
                    rectSheet = Rectangle.Empty;
                }
                else
                {
                    rectSheet = finder.SheetAvailableRectangleDot;
                    // With variable labels, the available area is chosen from this item's head
                    // label, tail label and set print count instead of the whole sheet.
                    if (finder.Settings.IsEnabledVariableLabel) { rectSheet = finder.SelectSheetAvailableRectangleDot(this.HeadLabelItem, this.TailLabelItem, this.SetPrintCount); }

                    // In Preview with set printing, the area's top moves down by the dot height
                    // that TotalHeightDotForSelectSheet returns for this item's set print count.
                    if (mode == LayoutItem.EditMode.Preview && finder.Settings.IsSetPrint)
                    {
                        rectSheet.Y += finder.Settings.TotalHeightDotForSelectSheet(false, false, this.SetPrintCount, mode);
                    }
                }

                // When offset is requested, the area shifts back by the layout's X and Y offsets
                // converted from millimetres to dots. With no settings or printer info the shift
                // is zero. For example, offsets of 2 mm and 1 mm move the area left by MmToDot(2)
                // dots and up by MmToDot(1) dots.
                if (offset && !(rectSheet.IsEmpty))
                {
                    int offsetX;
                    int offsetY;

                    LayoutSettings settings = this.Settings;
                    PrinterInfo printerInfo = this.PrinterInfo;
                    if (settings == null || printerInfo == null)
                    {
                        offsetX = 0;
                        offsetY = 0;
                    }
                    else
                    {
                        var dotInfo = printerInfo.BasicInfo;

                        offsetX = dotInfo.MmToDot((float)settings.OffsetX);
                        offsetY = dotInfo.MmToDot((float)settings.OffsetY);
                    }

                    rectSheet.Offset(-offsetX, -offsetY);
                }

                // Only the item's top-left dot point is tested against the area, not its whole
                // rectangle.
                if (rectSheet.IsEmpty) { return true; }

                var itemPoint = new Point(this.XDot, this.YDot);
                return rectSheet.Contains(itemPoint);
            }
            else
            {
                return true;
            }
        }

        #endregion

        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            switch (mode)
            {
                // The command field is never printable in Preview or DumpPreview; other modes use
                // the base rule.
                case LayoutItem.EditMode.Preview:
                case LayoutItem.EditMode.DumpPreview:
                    return false;
                default:
                    return base.IsPrintableItem(mode);
            }

        }

        // 90度回転
        public override void Rotate90Degrees()
        {
            // なにもしない
        }

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            var result = EditCommandField.GetPreEditResult(this, mode);

            return result;
        }

        /// <summary>
        /// Without a page number, the edit result is built for page 1.
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            var result = EditCommandField.GetEditResult(this, mode, 1);

            return result;
        }

        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            var result = EditCommandField.GetEditResult(this, mode, page);

            return result;
        }

        /// <summary>
        /// The file item created here is the type that every command property casts mLayoutFileItem
        /// to.
        /// </summary>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            return new LayoutFileItemCommandField();
        }

        /// <summary>
        /// サイズを既定のサイズ（5mm四方）にします。
        /// </summary>
        /// <param name="mode">プレビューモード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="excludedItems">除外項目</param>
        /// <param name="force">強制的に設定するか</param>
        /// <param name="allItems">配置中の全アイテム</param>
        /// <param name="isRelativeSettingForce">[相対設定]を強制するか</param>
        public override IList<LayoutItem> SetSize(LayoutItem.EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            // The size does not depend on the arguments: it is a 5 mm square converted to dots by
            // the printer's basic info. With no printer info the size is empty, and Width and
            // Height are left as they were.
            IList<LayoutItem> parentItemList;

            // StartTransactionIfWorking is used here rather than StartTransaction. The finally
            // commits what it returned even if SetSizeDestinationItems throws.
            var tran = this.StartTransactionIfWorking();
            try
            {
                var size = this.PrinterInfo?.BasicInfo.MmToDot(new SizeF(5f, 5f)) ?? Size.Empty;
                if (!size.IsEmpty)
                {
                    // 幅
                    this.SetFieldValue(tran, this.mLayoutFileItem, "Width", size.Width);

                    // 高さ
                    this.SetFieldValue(tran, this.mLayoutFileItem, "Height", size.Height);
                }

                // After the size is written, the base collects the destination items for this size
                // change, and that list is the return value.
                parentItemList = base.SetSizeDestinationItems(mode, page, excludedItems, allItems);
            }
            finally { this.CommitTransaction(tran); }

            return parentItemList;
        }

        public override Color GetDrawingColor(EditMode mode, EditField.EditResultType editResult)
        {
            Color drawingColor;
            if (this.Printable)
            {
                // The search-barcode color wins only in Design mode and never over an error. A
                // non-printable item always gets NoPrintColor, whatever the edit result.
                if (editResult != EditField.EditResultType.Error && mode == EditMode.Design && this.IsSearchBarcode)
                {
                    drawingColor = this.SearchBarcodeColor;
                }
                else
                {
                    switch (editResult)
                    {
                        case EditField.EditResultType.Error:
                            drawingColor = this.ErrorColor;
                            break;
                        default:
                            drawingColor = this.BackColor;
                            break;
                    }
                }
            }
            else
            {
                drawingColor = this.NoPrintColor;
            }

            // When the chosen color equals the background color, each RGB channel moves one step
            // toward the middle so the result differs from the background. For example, white
            // (255, 255, 255) becomes (254, 254, 254) and black (0, 0, 0) becomes (1, 1, 1). The
            // new color is built without the old alpha, so it is opaque.
            if (drawingColor == this.BackColor)
            {
                var r = drawingColor.R;
                var g = drawingColor.G;
                var b = drawingColor.B;

                if (r < 127) { r++; } else { r--; }
                if (g < 127) { g++; } else { g--; }
                if (b < 127) { b++; } else { b--; }

                drawingColor = Color.FromArgb(r, g, b);
            }

            return drawingColor;
        }

        public override DrawResult DrawItem(Graphics g, LayoutItem.EditMode mode, int page)
        {
            // The item's size is kept but its origin is moved to (0, 0), because the drawing below
            // happens after the transform has been reset.
            var rect = this.Rectangle;
            rect.X = 0;
            rect.Y = 0;

            bool insheet, incalpaper;
            // Sheet-bounds checks run only for printable items, once without and once with the
            // layout offsets. Non-printable items count as inside for both.
            if (this.Printable)
            {
                insheet = IsInSheet(false, mode);
                incalpaper = IsInSheet(true, mode);
            }
            else
            {
                insheet = true;
                incalpaper = true;
            }

            // A new Bitmap is made from the resource image, so MakeTransparent, which turns
            // magenta pixels transparent, changes only this copy. The copy is disposed in the
            // finally.
            Bitmap image = new Bitmap(Images.CommandFieldImage);
            image.MakeTransparent(Color.Magenta);
            // The graphics state is saved before the transform is reset and restored in the
            // finally, so the caller's transform comes back even if drawing throws.
            var saveTransform = g.Save();
            g.ResetTransform();
            try
            {
                using (Brush bgb = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(bgb, rect);

                }

                ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Bump
                    , Border3DSide.All);

                {
                    // The icon is inset 4 pixels on each side and then widened by 2. For a 20 by
                    // 20 rectangle it is drawn at (4, 4) with a size of 14 by 14.
                    int margin = 4;
                    Rectangle imageDestination = new Rectangle(margin, margin
                        , rect.Width - margin * 2 + 2
                        , rect.Height - margin * 2 + 2);
                    g.DrawImage(image, imageDestination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
            }
            finally { g.Restore(saveTransform); image.Dispose(); }

            // The cast relies on GetEditField, through EditCommandField.GetEditResult, returning
            // an EditCommandField.
            var editField = (EditCommandField)GetEditField(mode, page);

            switch (editField.Result)
            {
                // An edit error takes priority over any sheet-bounds problem: its message is
                // stored in mLastDrawingMessage and the error color is returned.
                case EditField.EditResultType.Error:
                    this.mLastDrawingMessage = editField.ErrorMessage;
                    var drawingColor = GetDrawingColor(mode, EditField.EditResultType.Error);
                    return new DrawResult(drawingColor, this.PrintColor, string.Empty);
                default:
                    if (insheet == false || incalpaper == false)
                    {
                        // The out-of-sheet error is raised only in Design mode and only when
                        // the field has data. In other modes the item is drawn with its normal
                        // color.
                        if (mode == EditMode.Design && editField.Result != EditField.EditResultType.NoData)
                        {
                            // アイテムがシートの範囲外にあった場合は、エラー
                            // シートの範囲外か、シートの範囲内を計算する場合は
                            // 余白情報から計算するので、設定情報が必要

                            LayoutSettings settings = this.Settings;
                            // If the item is inside the sheet but falls outside once the offsets
                            // are applied, the message names the offsets. Otherwise a plain
                            // out-of-sheet message is used.
                            if (insheet && incalpaper == false && settings != null)
                            {
                                decimal offsetY;
                                decimal offsetX;

                                var dotInfo = settings.PrinterInfo?.BasicInfo;
                                // Without printer info the unit falls back to millimetres, so
                                // dotInfo, which is null in that case, is never dereferenced.
                                // Otherwise the configured unit of length is used.
                                MeasureTypes measureType = (settings.PrinterInfo == null) ? MeasureTypes.Mm : LibraryConfiguration.Default.UnitOfLength;
                                switch (measureType)
                                {
                                    case MeasureTypes.Dot:
                                        offsetY = dotInfo.MmToDot((float)settings.OffsetY);
                                        offsetX = dotInfo.MmToDot((float)settings.OffsetX);
                                        break;
                                    case MeasureTypes.Inch:
                                        offsetY = (decimal)(float)dotInfo.MmToInch((float)settings.OffsetY);
                                        offsetX = (decimal)(float)dotInfo.MmToInch((float)settings.OffsetX);
                                        break;
                                    default:
                                        offsetY = settings.OffsetY;
                                        offsetX = settings.OffsetX;
                                        break;
                                }

                                // The offsets are rounded away from zero to the sheet-size decimal
                                // places for the chosen unit, then put into the message together
                                // with the unit string.
                                var decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(measureType);
                                offsetY = Math.Round(offsetY, decimalPlaces, MidpointRounding.AwayFromZero);
                                offsetX = Math.Round(offsetX, decimalPlaces, MidpointRounding.AwayFromZero);

                                var unitString = LayoutSettings.GetUnitStringOfLength(measureType);

                                this.mLastDrawingMessage = string.Format(
                                    ErrorMessage.ItemOutOfSheetWithOffset, offsetY, offsetX, unitString);
                            }
                            else
                            {
                                this.mLastDrawingMessage = ErrorMessage.ItemOutOfSheet;
                            }

                            drawingColor = GetDrawingColor(mode, EditField.EditResultType.Error);
                            return new DrawResult(drawingColor, this.PrintColor, string.Empty);
                        }
                    }

                    // A normal draw clears the last message, so an earlier error message does not
                    // linger.
                    this.mLastDrawingMessage = null;
                    drawingColor = GetDrawingColor(mode, editField.Result);
                    return new DrawResult(drawingColor, this.PrintColor, string.Empty);
            }
        }

        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            var messageList = new OperationMessageCollection();
            // Nothing happens, and an empty collection is returned, unless the printer number or
            // the input device type changes.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo ||
                newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                // コマンドフィールドを使用できない入力機器では更新不可
                if (!newDeviceInfo.InputDeviceInfo.IsAvailableCommandField)
                {
                    // An input device without command field support stops the change with
                    // NotSupportedException before the base updates anything.
                    throw new NotSupportedException(ErrorMessage.PasteCommandFieldError);
                }

                // Messages from the base change are copied into the result; a null result from the
                // base adds nothing.
                OperationMessageCollection itemMessageList = base.ChangePrinter(newDeviceInfo);
                if (itemMessageList != null)
                {
                    messageList.AddRange(itemMessageList);
                }
            }
            return messageList;
        }
    }
}
