/*
 * Layout item for a field whose value selects a picture from a graphic table instead of being
 * printed as text. Most text and font settings are hidden, their setters discard input, and their
 * IsEnabled flags are false. Table number, length and allowed data types come from the input
 * device's graphic table info, or from a reference field when one is set. SetSize and DrawItem
 * both take the bitmap from the edit result, falling back to a table's bitmaps or a default
 * bitmap. Changes to the underlying file item go through SetFieldValue inside undo transactions,
 * which are always committed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    [Serializable]
    [TypeConverter(typeof(LayoutItemGraphicFieldConverter))]
    public class LayoutItemGraphicField : LayoutItemField
    {
        /// <summary>
        /// A new field takes its font settings from the current printer. If the input device has
        /// exactly one graphic table, that table is selected up front.
        /// </summary>
        public LayoutItemGraphicField(LayoutItemFinder layoutFinder) : base(layoutFinder)
        {
            PrinterInfo printerInfo = PrinterInfo;
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            InitPrinterFont(printerInfo.DefaultFontInfo, printerInfo.InitialSelectFontInfo, printerInfo.BasicInfo);
            InitGraphicTableConversion(inputDeviceInfo.TableInfo);
        }

        /// <summary>
        /// Restores a field from a stored file item; the stored table number and length are kept as
        /// loaded, with no device defaults applied.
        /// </summary>
        public LayoutItemGraphicField(LayoutFileItemGraphicField fileItemGraphicField, LayoutItemFinder layoutFinder) : base(fileItemGraphicField, layoutFinder)
        {
        }

        public override string DefaultName
        {
            get { return DisplayString.DefaultSwitchingGraphicName; }
        }

        public override FieldTypes FieldType
        {
            get
            {
                FieldTypes result;
                if (IsInputFieldItem)
                {
                    DataTypes c = DataType;
                    if (c == DataTypes.Joined)
                    {
                        result = FieldTypes.Standard;
                    }
                    else if (TableConversion)
                    {
                        result = FieldTypes.Table;
                    }
                    else
                    {
                        result = FieldTypes.Standard;
                    }
                }
                else
                {
                    LayoutItemField referenceField = ReferenceField;
                    if (referenceField == null)
                    {
                        result = FieldTypes.None;
                    }
                    else if (referenceField.IsInputFieldItem)
                    {
                        result = FieldTypes.Reference;
                    }
                    else
                    {
                        result = FieldTypes.None;
                    }
                }
                return result;
            }
        }

        [Browsable(false)]
        public override bool VariableLength
        {
            get { return base.VariableLength; }
            set { base.VariableLength = value; }
        }

        public override int Length
        {
            get
            {
                // A referenced field's length takes precedence over this field's stored length.
                LayoutItemField referenceField = ReferenceField;
                if (referenceField == null)
                {
                    return base.Length;
                }
                return referenceField.Length;
            }
            set { base.Length = value; }
        }

        public override int LengthMin
        {
            get
            {
                // The lower bound is the longest graphic name in the selected table, but never
                // below 1. For example, a table reporting 0 gives 1, and a table reporting 8 gives
                // 8.
                InputDeviceGraphicTableInfo graphicTable;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    graphicTable = null;
                }
                else
                {
                    graphicTable = inputDeviceInfo.TableInfo.GetGraphicTable(TableNo);
                }
                if (graphicTable == null)
                {
                    return 1;
                }
                return Math.Max(1, graphicTable.GraphicNameLengthMax);
            }
        }

        public override int LengthMax
        {
            get
            {
                // The upper bound is the smaller of the device's field length limit and the
                // table's longest graphic name. For example, a limit of 40 and a name maximum of 8
                // give 8. With no device info the bound is 1, and with no matching table it is the
                // device limit alone.
                InputDeviceGraphicTableInfo graphicTable;
                int fieldLengthMax;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    graphicTable = null;
                    fieldLengthMax = 1;
                }
                else
                {
                    graphicTable = inputDeviceInfo.TableInfo.GetGraphicTable(TableNo);
                    fieldLengthMax = inputDeviceInfo.FormatInfo.FieldLengthMax;
                }
                if (graphicTable == null)
                {
                    return fieldLengthMax;
                }
                return Math.Min(fieldLengthMax, graphicTable.GraphicNameLengthMax);
            }
        }

        /// <summary>
        /// The user cannot edit the length directly; the TableNo setter and the table
        /// initialisation derive it from the graphic table.
        /// </summary>
        public override bool IsEnabledLength
        {
            get { return false; }
        }

        /// <summary>
        /// This setter and the other empty setters below discard assignments, so these values stay
        /// as the base class holds them. The matching IsEnabled flags return false.
        /// </summary>
        [Browsable(false)]
        public override FontTypes FontType
        {
            get { return base.FontType; }
            set { }
        }

        [Browsable(false)]
        public override PrinterFont PrinterFont
        {
            get { return base.PrinterFont; }
            set { }
        }

        public override bool IsEnabledPrinterFont
        {
            get { return false; }
        }

        [Browsable(false)]
        public override Font WindowsFont
        {
            get { return base.WindowsFont; }
            set { }
        }

        public override bool IsEnabledWindowsFont
        {
            get { return false; }
        }

        [Browsable(false)]
        public override float FontWidth
        {
            get { return base.FontWidth; }
            set { }
        }

        public override bool IsEnabledPrinterFontBold
        {
            get { return false; }
        }

        public override bool IsEnabledPrinterFontSmoothing
        {
            get { return false; }
        }

        public override bool IsEnabledPrinterFontProportional
        {
            get { return false; }
        }

        [Browsable(false)]
        public override FontCharSetTypes FontCharset
        {
            get { return base.FontCharset; }
            set { }
        }

        [Browsable(false)]
        public override bool FontVertical
        {
            get { return base.FontVertical; }
            set { }
        }

        public override bool IsEnabledFontVertical
        {
            get { return false; }
        }

        [Browsable(false)]
        public override decimal CharPitch
        {
            get { return base.CharPitch; }
            set { }
        }

        public override bool IsEnabledCharPitch
        {
            get { return false; }
        }

        [Browsable(false)]
        public override HorizontalAlignmentTypes HorizontalAlignment
        {
            get { return base.HorizontalAlignment; }
            set { }
        }

        public override bool IsEnabledHorizontalAlignment
        {
            get { return false; }
        }

        [Browsable(false)]
        public override VerticalAlignmentTypes VerticalAlignment
        {
            get { return base.VerticalAlignment; }
            set { }
        }

        public override bool IsEnabledVerticalAlignment
        {
            get { return false; }
        }

        [Browsable(false)]
        public override FillingTypes Filling
        {
            get { return base.Filling; }
            set { }
        }

        public override bool IsEnabledFilling
        {
            get { return false; }
        }

        public override bool IsEnabledFillingAlignLeftWithSpace
        {
            get { return false; }
        }

        public override bool IsEnabledFillingAlignRightWithSpace
        {
            get { return false; }
        }

        public override bool IsEnabledFillingAlignRightWithZero
        {
            get { return false; }
        }

        /// <summary>
        /// Binary data and extended character data types are rejected unconditionally for graphic
        /// fields.
        /// </summary>
        public override void CheckEnabledDataTypeBinaryData()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeExChar()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        /// <summary>
        /// This check and the two that follow first consult the device's graphic field rules, then
        /// the base class rules. When no device info is present, only the base check runs.
        /// </summary>
        public override void CheckEnabledDataTypeInput()
        {
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            if (inputDeviceInfo != null && !inputDeviceInfo.GraphicFieldItemInfo.IsAvailableDataTypeInput)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
            base.CheckEnabledDataTypeInput();
        }

        public override void CheckEnabledDataTypeJoined()
        {
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            if (inputDeviceInfo != null && !inputDeviceInfo.GraphicFieldItemInfo.IsAvailableDataTypeJoined)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
            base.CheckEnabledDataTypeJoined();
        }

        public override void CheckEnabledDataTypeReference()
        {
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            if (inputDeviceInfo != null && !inputDeviceInfo.GraphicFieldItemInfo.IsAvailableDataTypeReference)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
            base.CheckEnabledDataTypeReference();
        }

        [TypeConverter(typeof(TextConverter))]
        [DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public override bool IsValidDumpInputDefaultValue
        {
            // Only an Input field needs default text to be valid. Every other data type passes.
            get
            {
                if (DataType != DataTypes.Input)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(Text);
            }
        }

        [Browsable(false)]
        public override TextUseageTypes TextUseage
        {
            get { return base.TextUseage; }
            set { }
        }

        public override bool IsEnabledTextUseage
        {
            get { return false; }
        }

        [Browsable(false)]
        public override string BinaryDataString
        {
            get { return base.BinaryDataString; }
            set { base.BinaryDataString = value; }
        }

        public override bool TableConversion
        {
            // A Reference field reports the flag stored in its file item. Every other data type
            // always counts as table-converted, which makes FieldType choose Table for input
            // fields that are not joined.
            get
            {
                if (DataType == DataTypes.Reference)
                {
                    return ((LayoutFileItemField)(object)mLayoutFileItem).TableConversion;
                }
                return true;
            }
            set { }
        }

        public override bool IsEnabledTableConversion
        {
            get { return false; }
        }

        [TypeConverter(typeof(GraphicTableNoConverter))]
        public override int TableNo
        {
            // A referenced field's table number takes precedence over the stored one, in line with
            // Length.
            get
            {
                LayoutItemField referenceField = ReferenceField;
                if (referenceField == null)
                {
                    return base.TableNo;
                }
                return referenceField.TableNo;
            }
            set
            {
                // Assigning the current value does nothing, so no empty undo step is recorded.
                LayoutFileItemGraphicField fileItemGraphicField = (LayoutFileItemGraphicField)(object)mLayoutFileItem;
                int originvalue = fileItemGraphicField.TableNo;
                if (originvalue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Length and size are updated in the same transaction as the table number,
                        // so one undo restores all three together.
                        SetFieldValue(transaction, mLayoutFileItem, "TableNo", value);
                        InputDeviceGraphicTableInfo graphicTable;
                        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                        if (inputDeviceInfo == null)
                        {
                            graphicTable = null;
                        }
                        else
                        {
                            graphicTable = inputDeviceInfo.TableInfo.GetGraphicTable(value);
                        }
                        // If the device does not know the new table, the old length is kept.
                        if (graphicTable != null)
                        {
                            int length = graphicTable.GraphicNameLengthMax;
                            SetFieldValue(transaction, mLayoutFileItem, "Length", length);
                        }
                        // Size is recomputed after the table change, because the candidate bitmaps
                        // come from the newly selected table.
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        public override bool IsEnabledTableNo
        {
            // Returns false only when the device has exactly one graphic table and that table is
            // already selected. For example, with a single table numbered 3, TableNo 3 gives false
            // and TableNo 5 gives true. With zero or several tables, or no device info, the result
            // is true.
            get
            {
                InputDeviceGraphicTableInfo graphicTable;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    graphicTable = null;
                }
                else
                {
                    IList<InputDeviceGraphicTableInfo> graphicTables = inputDeviceInfo.TableInfo.GraphicTables;
                    if (graphicTables.Count == 1)
                    {
                        graphicTable = graphicTables[0];
                    }
                    else
                    {
                        graphicTable = null;
                    }
                }
                if (graphicTable == null)
                {
                    return true;
                }
                return graphicTable.No != TableNo;
            }
        }

        [Browsable(false)]
        public override int ExCharNo
        {
            get { return base.ExCharNo; }
            set { }
        }

        public override bool IsEnabledExCharNo
        {
            get { return false; }
        }

        public override bool IsEnabledSearchBarcode
        {
            get { return false; }
        }

        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            LayoutItemField referenceField = ReferenceField;
            if (referenceField == null)
            {
                return base.IsPrintableItem(mode);
            }
            // A field that references an input field with empty text and no data set has nothing
            // to print, so the base check is skipped.
            if (referenceField.DataType == DataTypes.Input && string.IsNullOrEmpty(referenceField.Text) && !referenceField.DataSet)
            {
                return false;
            }
            return base.IsPrintableItem(mode);
        }

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            return EditGraphicField.GetPreEditResult(this, mode);
        }

        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            // Without an explicit page, the edit result for page 1 is used.
            return EditGraphicField.GetEditResult(this, mode, 1);
        }

        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            return EditGraphicField.GetEditResult(this, mode, page);
        }

        protected override LayoutFileItem CreateLayoutFileItem()
        {
            return new LayoutFileItemGraphicField();
        }

        /// <summary>
        /// The size is the bounding size of every candidate bitmap. If the edit result already
        /// gives a concrete graphic, only that one counts. Otherwise every graphic in the selected
        /// table counts, so the field can fit whichever picture is chosen later.
        /// </summary>
        public override IList<LayoutItem> SetSize(LayoutItem.EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            IList<LayoutItem> result;
            LayoutUndoTransaction transaction = StartTransactionIfWorking();
            try
            {
                EditGraphicField editField = (EditGraphicField)GetEditField(mode, page);
                LayoutItemField referenceField = ReferenceField;
                // Whether data is set is taken from the referenced field when there is one,
                // matching how Length and TableNo delegate.
                bool dataSet;
                if (referenceField == null)
                {
                    dataSet = DataSet;
                }
                else
                {
                    dataSet = referenceField.DataSet;
                }

                List<Bitmap> graphics = new List<Bitmap>();
                if (editField.Result != EditField.EditResultType.Input && !dataSet)
                {
                    Bitmap graphic = editField.Graphic;
                    if (graphic != null)
                    {
                        graphics.Add(graphic);
                    }
                }

                // Fallback: scan records 1 through MaxRecordNo of the project table with this
                // field's TableNo and skip records that have no bitmap.
                if (graphics.Count <= 0)
                {
                    GraphicTable graphicTable;
                    ProjectItemFinder projectFinder = ProjectFinder;
                    if (projectFinder == null)
                    {
                        graphicTable = null;
                    }
                    else
                    {
                        graphicTable = projectFinder.GetTable(TableNo) as GraphicTable;
                    }
                    if (graphicTable != null)
                    {
                        int maxRecordNo = graphicTable.MaxRecordNo;
                        for (int recordNo = 1; recordNo <= maxRecordNo; recordNo++)
                        {
                            GraphicTableRecord record = graphicTable.GetRecord(recordNo);
                            Bitmap graphic = record.Graphic;
                            if (graphic != null)
                            {
                                graphics.Add(graphic);
                            }
                        }
                    }
                }

                // Width and height are maximised independently. For example, bitmaps of 40×10 and
                // 20×30 give 40×30, which may match no single bitmap.
                Size size = new Size();
                foreach (Bitmap graphic in graphics)
                {
                    Size graphicSize = graphic.Size;
                    size.Width = Math.Max(graphicSize.Width, size.Width);
                    size.Height = Math.Max(graphicSize.Height, size.Height);
                }

                // The default bitmap's size is used only when there are no bitmaps and the item is
                // still at its minimum width and height. A size the user has already enlarged is
                // left alone.
                if (size.IsEmpty && WidthDot <= WidthDotMin && HeightDot <= HeightDotMin)
                {
                    Bitmap defaultBitmap = EditGraphicField.GetDefaultBitmap(this);
                    size = defaultBitmap.Size;
                }
                if (!size.IsEmpty)
                {
                    SetFieldValue(transaction, mLayoutFileItem, "Width", size.Width);
                    SetFieldValue(transaction, mLayoutFileItem, "Height", size.Height);
                }
                // For variable labels, items positioned relative to this one are repositioned
                // after its size changes.
                if (IsVariableLabel)
                {
                    ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
                }
                result = SetSizeDestinationItems(mode, page, excludedItems, allItems);
            }
            finally
            {
                CommitTransaction(transaction);
            }
            return result;
        }

        public override DrawResult DrawItem(Graphics g, LayoutItem.EditMode mode, int page)
        {
            // Draws in local coordinates. Out-of-sheet, out-of-section and circular
            // relative-position problems turn the drawing colour into the error colour in Design
            // and Preview. The last-drawing message records the highest-priority problem. The
            // returned result carries the background colour and drawing colour used.
            bool inSheet;
            bool inSheetAll;
            bool inSection;
            bool inSectionAll;
            List<LayoutItem> checkedItems = new List<LayoutItem>();
            checkedItems.Add(this);
            LayoutItem underlyingItem = LayoutFinder.GetLayoutItem(UnderlyingObject);
            // Detects a circular chain of underlying-object references, starting from this item as
            // already visited.
            bool relativeValid = LayoutItem.IsUseRelativePositionNotReferenceCircular(underlyingItem, checkedItems);
            // Rectangle is moved to the origin because the transform is reset below and drawing
            // happens relative to the item.
            Rectangle rectangle = Rectangle;
            rectangle.X = 0;
            rectangle.Y = 0;

            bool printable = Printable;
            // Items that are not printable, and items with a negative section, are treated as
            // inside the sheet and section, so they are never flagged as out of bounds.
            if (printable)
            {
                inSheet = IsInSheet(false, mode);
                inSheetAll = IsInSheet(true, mode);
            }
            else
            {
                inSheet = true;
                inSheetAll = true;
            }

            int section = Section;
            if (section >= 0 && printable)
            {
                inSection = IsInSection(section, false);
                inSectionAll = IsInSection(section, true);
            }
            else
            {
                inSection = true;
                inSectionAll = true;
            }

            EditGraphicField editField = (EditGraphicField)GetEditField(mode, page);
            Bitmap graphic = editField.Graphic;
            if (graphic != null)
            {
                // A bitmap that EditGraphicField.IsEmptyBitmap flags is treated as having no
                // graphic.
                if (EditGraphicField.IsEmptyBitmap(graphic))
                {
                    graphic = null;
                }
            }
            Bitmap defaultBitmap = EditGraphicField.GetDefaultBitmap(this);
            EditField.EditResultType resultType = editField.Result;
            // A Normal result with no usable bitmap is drawn as NoData, so the colour shows that
            // the data is missing and the out-of-bounds colouring below is suppressed.
            if (resultType == EditField.EditResultType.Normal && graphic == null)
            {
                resultType = EditField.EditResultType.NoData;
            }
            Color drawingColor = GetDrawingColor(mode, resultType);

            // The caller's transform and state are saved and restored in finally, so the reset
            // here does not leak out of this method.
            GraphicsState state = g.Save();
            g.ResetTransform();
            try
            {
                using (Brush brush = new SolidBrush(BackColor))
                {
                    g.FillRectangle(brush, rectangle);
                }

                // The remap table draws a two-tone bitmap in the item's colours: white pixels
                // become the background colour and black pixels become the drawing colour.
                ImageAttributes attributes = new ImageAttributes();
                ColorMap backColorMap = new ColorMap();
                backColorMap.OldColor = Color.White;
                backColorMap.NewColor = BackColor;

                // By operator precedence this reads as (any bounds or circular problem AND not
                // NoData) OR circular. A circular reference therefore always gives the error
                // colour in Design and Preview, even when there is no data.
                if ((!inSheet || !inSheetAll || !inSection || !inSectionAll || !relativeValid) && resultType != EditField.EditResultType.NoData || !relativeValid)
                {
                    if (mode == LayoutItem.EditMode.Design || mode == LayoutItem.EditMode.Preview)
                    {
                        drawingColor = ErrorColor;
                    }
                }

                ColorMap foreColorMap = new ColorMap();
                foreColorMap.OldColor = Color.Black;
                foreColorMap.NewColor = drawingColor;
                ColorMap[] colorMaps = new ColorMap[] { backColorMap, foreColorMap };
                attributes.SetRemapTable(colorMaps, ColorAdjustType.Bitmap);

                // With no graphic, the default bitmap is stretched to the item rectangle, in
                // Design mode only. A real graphic is drawn at its natural pixel size from the
                // origin.
                if (graphic == null)
                {
                    if (mode == LayoutItem.EditMode.Design)
                    {
                        g.DrawImage(defaultBitmap, rectangle, 0, 0, defaultBitmap.Width, defaultBitmap.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
                else
                {
                    Rectangle graphicRectangle = new Rectangle(0, 0, graphic.Width, graphic.Height);
                    g.DrawImage(graphic, graphicRectangle, 0, 0, graphic.Width, graphic.Height, GraphicsUnit.Pixel, attributes);
                }
                if (mode == LayoutItem.EditMode.Design)
                {
                    DrawDesignFrame(g, rectangle, editField, this);
                }
            }
            finally
            {
                g.Restore(state);
            }

            // Message priority: edit error, then out of sheet or section (Design only, using the
            // unadjusted edit result), then circular reference (Design only), otherwise no
            // message.
            if (editField.Result == EditField.EditResultType.Error)
            {
                mLastDrawingMessage = editField.ErrorMessage;
            }
            else if ((!inSheet || !inSheetAll || !inSection || !inSectionAll) && mode == LayoutItem.EditMode.Design && editField.Result != EditField.EditResultType.NoData)
            {
                mLastDrawingMessage = GetOutOfSheetMessage(inSheet, inSheetAll, inSection, inSectionAll);
            }
            else if (!relativeValid && mode == LayoutItem.EditMode.Design)
            {
                mLastDrawingMessage = string.Format(ErrorMessage.UnderlyingObjectReferenceCircular, UnderlyingObject);
            }
            else
            {
                mLastDrawingMessage = null;
            }

            Color backColor;
            // In Design mode, a field with a data set reports DataSetColor as its background,
            // although the rectangle above was filled with BackColor.
            if (mode == LayoutItem.EditMode.Design && DataSet)
            {
                backColor = DataSetColor;
            }
            else
            {
                backColor = BackColor;
            }
            return new DrawResult(backColor, drawingColor, string.Empty);
        }

        public override LayoutItemField.ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, LayoutItemField.FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields)
        {
            // The base rules run first. This method can only narrow an Allowed result, never grant
            // one the base refused.
            LayoutItemField.ReferenceFieldAllowedTypes result = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);
            if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
            {
                switch (fieldReferenceType)
                {
                    // A join may use any field except a split result.
                    case LayoutItemField.FieldReferenceTypes.Join:
                        if (referenceField is LayoutItemSplitResult)
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        else
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        break;
                    // A reference may point only at another graphic field or a join field.
                    case LayoutItemField.FieldReferenceTypes.Reference:
                        if (referenceField is LayoutItemGraphicField || referenceField is LayoutItemJoinField)
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        break;
                    default:
                        result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        break;
                }
            }
            // Binary data fields are refused for every reference type.
            if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed && referenceField is LayoutItemBinaryData)
            {
                result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
            }
            return result;
        }

        private void InitGraphicTableConversion(InputDeviceTableInfo tableInfo)
        {
            // When the device offers exactly one graphic table, the field selects it and sets its
            // length to that table's longest graphic name. With zero or several tables, the
            // current values stay as they are.
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                IList<InputDeviceGraphicTableInfo> graphicTables = tableInfo.GraphicTables;
                if (graphicTables.Count == 1)
                {
                    InputDeviceGraphicTableInfo graphicTable = graphicTables[0];
                    SetFieldValue(transaction, mLayoutFileItem, "TableNo", graphicTable.No);
                    SetFieldValue(transaction, mLayoutFileItem, "Length", graphicTable.GraphicNameLengthMax);
                }
            }
            finally
            {
                CommitTransaction(transaction);
            }
        }

        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();
            // Nothing happens when both the printer number and the input device type are
            // unchanged, and an empty collection is returned.
            if (newDeviceInfo.PrinterInfo.No != PrinterNo || newDeviceInfo.InputDeviceInfo.DeviceTypeString != InputDeviceType)
            {
                // A device without graphic field support cannot hold this item, so the change is
                // refused with an exception.
                if (!newDeviceInfo.InputDeviceInfo.IsAvailableGraphicField)
                {
                    throw new NotSupportedException(ErrorMessage.PasteGraphicFieldError);
                }
                // The table choice is initialised from the new device's table info passed in,
                // before the base class applies the rest of the change.
                InitGraphicTableConversion(newDeviceInfo.InputDeviceInfo.TableInfo);
                OperationMessageCollection baseMessages = base.ChangePrinter(newDeviceInfo);
                if (baseMessages != null)
                {
                    messages.AddRange(baseMessages);
                }
            }
            return messages;
        }
    }
}
