/*
 * Wraps the saved record of a graphic layout item (a LayoutFileItemGraphic) in editor properties
 * that keep size, zoom and source type consistent, and draws its bitmap. Every setter that changes
 * data writes through SetFieldValue inside a StartTransaction/CommitTransaction pair, and most
 * then call SetSize. The bitmap in use comes from CurrentGraphic: the preview built by
 * SetInputGraphicWithCheck once that has run, otherwise the direct bitmap or a project graphic
 * looked up by number. PrecisionPriority chooses whether the drawn size is bitmap size times zoom
 * (Zoom) or the stored Width and Height (Size), so the size and zoom setters write both sides to
 * keep them in step. LockAspectRatio makes both axes use the smaller zoom; with Size priority, the
 * alignment properties then place the image inside the box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.Edit;
using DalleTro.PrinterInfos;
using DalleTro.Undo;
using DalleTro.PropertyDisplay;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// Layout item whose content is a bitmap. The two bitmap fields are marked NonSerialized, so a
    /// serialized copy keeps only mPreview and the data held by the file item. The property getters
    /// read from mLayoutFileItem cast to LayoutFileItemGraphic. The IsEnabled* properties are
    /// hidden from the property grid and report whether a matching editable property applies in the
    /// current state.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LayoutItemGraphicConverter))]
    public class LayoutItemGraphic : LayoutItem
    {
        /// <summary>
        /// Last bitmap passed to SetInputGraphicWithCheck. It is compared by reference there, so
        /// passing the same object again does not rebuild the preview.
        /// </summary>
        [NonSerialized]
        private Bitmap mInputGraphic;
        /// <summary>
        /// Resized and binarized copy of the input bitmap, built by SetInputGraphicWithCheck. While
        /// it is non-null, HorizontalZoomReal and VerticalZoomReal return 1.0 under Zoom priority,
        /// because its pixels already have the target size.
        /// </summary>
        [NonSerialized]
        private Bitmap mPreviewGraphic;
        /// <summary>
        /// Once SetInputGraphicWithCheck sets this, CurrentGraphic returns mPreviewGraphic even
        /// when that is null, instead of the direct or project bitmap.
        /// </summary>
        private bool mPreview;

        /// <summary>
        /// Creates a new item with a starting direct bitmap, for example a placeholder image.
        /// </summary>
        public LayoutItemGraphic(LayoutItemFinder layoutItemFinder, Bitmap defaultBitmap)
            : base(layoutItemFinder)
        {
            LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

            // The bitmap goes straight onto the file item. Unlike the DirectGraphic setter, this
            // path does no monochrome conversion, opens no undo transaction and does no resizing.
            fileItem.DirectGraphic = defaultBitmap;
        }

        /// <summary>
        /// Wraps an existing file record, for example one that was loaded. No field is changed
        /// here.
        /// </summary>
        public LayoutItemGraphic(LayoutFileItemGraphic fileItemGraphic, LayoutItemFinder layoutFinder)
             : base(fileItemGraphic, layoutFinder)
        {
            // DoNothing.
        }

        /// <summary>
        /// Picks the name for a new item. When the input device reports a graphic field
        /// (IsAvailableGraphicField), the fixed-graphic name is used; when there is no input
        /// device, or it has no such field, the plain graphic name is used.
        /// </summary>
        public override string DefaultName
        {
            get
            {
                InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                bool isFixed = ((inputDeviceInfo != null) && inputDeviceInfo.IsAvailableGraphicField);

                return (isFixed ? DisplayString.DefaultFixedGraphicName : DisplayString.DefaultGraphicName);
            }
        }

        public override string Name
        {
            get
            {
                return base.Name;
            }
            // Renaming a data-set item in a template that already has presets asks for
            // confirmation first. Cancel is the default button. On Cancel, the stored name is left
            // as it was and OnRedrawItem is raised in place of the assignment.
            set
            {
                bool undo = false;

                // All four conditions must hold for the dialog to appear. Leaving the name
                // unchanged, a non-data-set item, no finder, a non-template parent, or an empty
                // Presets collection all skip it.
                if ((value != mLayoutFileItem.Name) && this.DataSet &&
                    this.LayoutFinder != null &&
                    this.LayoutFinder.Parent is ProjectTemplate &&
                    ((ProjectTemplate)this.LayoutFinder.Parent).Presets.Count > 0)
                {
                    DialogResult result =
                        MessageBox.Show(
                            MessageString.DataSetNameConfirmation,
                            LibraryConfiguration.Default.ApplicationTitle,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Cancel)
                    {
                        undo = true;
                    }
                }

                if (undo)
                {
                    OnRedrawItem();
                }
                else
                {
                    // Name Property.
                    base.Name = value;
                }
            }
        }

        /// <summary>
        /// In units of LibraryConfiguration.Default.UnitOfLength. Under Zoom priority with a bitmap
        /// present, the width comes from pixels times zoom, not from the stored Width. Example: a
        /// 200-pixel-wide bitmap at zoom 1.5 gives 300 dots, and that is converted to the unit of
        /// length.
        /// </summary>
        public override decimal Width
        {
            get
            {
                decimal width;
                Bitmap currentGraphic = this.CurrentGraphic;

                // With no bitmap there is nothing to scale, so the stored width is used whatever
                // the priority.
                if (currentGraphic == null)
                {
                    width = base.Width;
                }
                else
                {
                    switch (this.PrecisionPriority)
                    {
                        case PrecisionPriorityTypes.Zoom:
                            // Math.Round with AwayFromZero makes a half dot round up. For example
                            // 150 × 0.333 = 49.95 rounds to 50, and exactly 49.5 would become 50.
                            int widthDotValue =
                                (int)Math.Round((currentGraphic.Width * this.HorizontalZoomReal),
                                    0, MidpointRounding.AwayFromZero);
                            width = ConvertMeasureTypeFromDot(widthDotValue, LibraryConfiguration.Default.UnitOfLength);
                            break;
                        case PrecisionPriorityTypes.Size:
                        default:
                            width = base.Width;
                            break;
                    }
                }

                return width;
            }
            set
            {
                // Compared in display units. A value that converts to the same dot count but
                // differs as a decimal still opens a transaction.
                decimal undothis = this.Width;

                if (undothis != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        MeasureTypes measureType = LibraryConfiguration.Default.UnitOfLength;

                        // A positive value smaller than one dot would round to zero dots, so it is
                        // raised to 1. Zero or negative values are passed on unchanged to the
                        // input check.
                        int dotValue = ConvertMeasureTypeToDot(value, measureType);
                        if (value > 0) dotValue = Math.Max(1, dotValue);

                        PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "Width", false);

                        // Checks the dot value against the limits for this item. It is expected to
                        // reject invalid input before any field is written, so a failure leaves
                        // the transaction empty.
                        PropertyInputCheck.CheckInputWidth(dotValue, this, measureType, pd);

                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            // Keeps the zoom consistent with the new width. Example: 300 dots for
                            // a 200-pixel bitmap stores a HorizontalZoom of 1.5. Height and
                            // VerticalZoom are left unchanged, even when the aspect ratio is
                            // locked.
                            double hzoom = (double)dotValue / currentGraphic.Width;
                            this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoom);
                        }
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", dotValue);
                        // SetSize runs after both fields are written, so it sees the new width and
                        // zoom together.
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// Width can be edited only under Size priority. Under Zoom priority the width follows from
        /// the zoom.
        /// </summary>
        [Browsable(false)]
        public override bool IsEnabledWidth
        {
            get
            {
                return (this.PrecisionPriority == PrecisionPriorityTypes.Size);
            }
        }

        /// <summary>
        /// The same rule as Width, in dots, with no conversion to units.
        /// </summary>
        public override int WidthDot
        {
            get
            {
                int widthDotValue;
                Bitmap currentGraphic = this.CurrentGraphic;

                if (currentGraphic == null)
                {
                    widthDotValue = base.WidthDot;
                }
                else
                {
                    switch (this.PrecisionPriority)
                    {
                        case PrecisionPriorityTypes.Zoom:
                            widthDotValue =
                                (int)Math.Round((currentGraphic.Width * this.HorizontalZoomReal),
                                    0, MidpointRounding.AwayFromZero);
                            break;
                        case PrecisionPriorityTypes.Size:
                        default:
                            widthDotValue = base.WidthDot;
                            break;
                    }
                }

                return widthDotValue;
            }
            set
            {
                int undothis = this.WidthDot;

                // Unlike the Width setter, this path does no input check, so callers in dots must
                // keep the value within range themselves.
                if (undothis != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            // The zoom is computed from the value as given, before it is raised to
                            // at least 1. So a value of 0 stores a zoom of 0 and a width of 1.
                            double hzoom = (double)value / currentGraphic.Width;
                            this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoom);
                        }
                        int valueMin = Math.Max(1, value);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", valueMin);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// The largest graphic width the current printer accepts. HorizontalZoomMax and
        /// ResetGraphicSize use the same limit.
        /// </summary>
        public override int WidthDotMax
        {
            get
            {
                return this.PrinterInfo.GraphicInfo.WidthMax;
            }
        }

        /// <summary>
        /// Mirrors Width on the vertical axis, using the bitmap height and VerticalZoomReal.
        /// </summary>
        public override decimal Height
        {
            get
            {
                decimal height;
                Bitmap currentGraphic = this.CurrentGraphic;

                if (currentGraphic == null)
                {
                    height = base.Height;
                }
                else
                {
                    switch (this.PrecisionPriority)
                    {
                        case PrecisionPriorityTypes.Zoom:
                            int heightDotValue =
                                (int)Math.Round((currentGraphic.Height * this.VerticalZoomReal),
                                    0, MidpointRounding.AwayFromZero);
                            height = ConvertMeasureTypeFromDot(heightDotValue, LibraryConfiguration.Default.UnitOfLength);
                            break;
                        case PrecisionPriorityTypes.Size:
                        default:
                            height = base.Height;
                            break;
                    }
                }

                return height;
            }
            set
            {
                decimal undothis = this.Height;

                if (undothis != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    
                    try
                    {
                        MeasureTypes measureType = LibraryConfiguration.Default.UnitOfLength;

                        int dotValue = ConvertMeasureTypeToDot(value, measureType);
                        // A positive height below one dot becomes 1 dot, just as for width.
                        if (value > 0) dotValue = Math.Max(1, dotValue);

                        PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "Height", false);

                        PropertyInputCheck.CheckInputHeight(dotValue, this, measureType, pd);

                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            // Example: 120 dots for a 40-pixel-high bitmap stores a VerticalZoom
                            // of 3.0. The horizontal fields are not touched.
                            double vzoom = (double)dotValue / currentGraphic.Height;
                            this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoom);
                        }

                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", dotValue);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// Height can be edited only under Size priority.
        /// </summary>
        [Browsable(false)]
        public override bool IsEnabledHeight
        {
            get
            {
                return (this.PrecisionPriority == PrecisionPriorityTypes.Size);
            }
        }

        /// <summary>
        /// The vertical counterpart of WidthDot: pixels times zoom under Zoom priority, otherwise
        /// the stored height.
        /// </summary>
        public override int HeightDot
        {
            get
            {
                int heightDotValue;
                Bitmap currentGraphic = this.CurrentGraphic;

                if (currentGraphic == null)
                {
                    heightDotValue = base.HeightDot;
                }
                else
                {
                    switch (this.PrecisionPriority)
                    {
                        case PrecisionPriorityTypes.Zoom:
                            heightDotValue =
                                (int)Math.Round((currentGraphic.Height * this.VerticalZoomReal),
                                    0, MidpointRounding.AwayFromZero);
                            break;
                        case PrecisionPriorityTypes.Size:
                        default:
                            heightDotValue = base.HeightDot;
                            break;
                    }
                }

                return heightDotValue;
            }
            set
            {
                // Like WidthDot, this skips PropertyInputCheck, and it derives the zoom before
                // raising the height to at least 1.
                int undothis = this.HeightDot;

                if (undothis != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            double vzoom = (double)value / currentGraphic.Height;
                            this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoom);
                        }
                        int valueMin = Math.Max(1, value);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", valueMin);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// The largest graphic height the current printer accepts, used by VerticalZoomMax and
        /// ResetGraphicSize.
        /// </summary>
        public override int HeightDotMax
        {
            get
            {
                return this.PrinterInfo.GraphicInfo.HeightMax;
            }
        }

        /// <summary>
        /// The item box in dots. Under Zoom priority, the size comes from bitmap pixels times the
        /// real zoom, while the position still comes from XDot and YDot.
        /// </summary>
        public override Rectangle Rectangle
        {
            get
            {
                Rectangle rectangle;
                Bitmap currentGraphic = this.CurrentGraphic;

                if (currentGraphic == null)
                {
                    rectangle = base.Rectangle;
                }
                else
                {
                    switch (this.PrecisionPriority)
                    {
                        case PrecisionPriorityTypes.Zoom:
                            int width =
                                (int)Math.Round((currentGraphic.Width * this.HorizontalZoomReal),
                                    0, MidpointRounding.AwayFromZero);
                            int height =
                                (int)Math.Round((currentGraphic.Height * this.VerticalZoomReal),
                                    0, MidpointRounding.AwayFromZero);

                            // When a preview bitmap exists, the real zoom is 1.0, so this gives
                            // the preview's own pixel size.
                            rectangle = new Rectangle(this.XDot, this.YDot, width, height);

                            break;
                        case PrecisionPriorityTypes.Size:
                        default:
                            rectangle = base.Rectangle;
                            break;
                    }
                }

                return rectangle;
            }
            // Used for drag and resize. It updates position, size and, where a bitmap exists, the
            // zooms, all in one undo transaction.
            set
            {
                LayoutUndoTransaction transaction = this.StartTransaction();

                try
                {
                    // Captured before anything changes, so the SetSize test at the end can compare
                    // old and new sizes.
                    Rectangle undothis = this.Rectangle;

                    Bitmap currentGraphic = this.CurrentGraphic;
                    if (currentGraphic != null)
                    {
                        // The zooms are rewritten only when the size differs, so a pure move keeps
                        // the existing zoom exactly.
                        if ((this.WidthDot != value.Width) || (this.HeightDot != value.Height))
                        {
                            double hzoom = (double)value.Width / currentGraphic.Width;
                            double vzoom = (double)value.Height / currentGraphic.Height;

                            // With the aspect ratio locked, both axes take the smaller zoom, so
                            // the image fits inside the requested box. Example: a 200×100 bitmap
                            // dragged to 400×300 gives 2.0 and 3.0, and both become 2.0.
                            if (this.LockAspectRatio == true)
                            {
                                hzoom = Math.Min(hzoom, vzoom);
                                vzoom = Math.Min(hzoom, vzoom);
                            }

                            this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoom);
                            this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoom);
                        }
                    }

                    int width = value.Width;
                    int height = value.Height;

                    // Only under Zoom priority is the box itself snapped to the bitmap's
                    // proportions. The 200×100 example becomes 400×200. Under Size priority the
                    // box keeps the requested size, and the image is aligned inside it when drawn.
                    if ((currentGraphic != null) &&
                        (this.LockAspectRatio == true) && (this.PrecisionPriority == PrecisionPriorityTypes.Zoom))
                    {
                        double hzoom = (double)value.Width / currentGraphic.Width;
                        double vzoom = (double)value.Height / currentGraphic.Height;

                        double zoom = Math.Min(hzoom, vzoom);

                        width = (int)Math.Round((zoom * currentGraphic.Width), 0, MidpointRounding.AwayFromZero);
                        height = (int)Math.Round((zoom * currentGraphic.Height), 0, MidpointRounding.AwayFromZero);
                    }

                    // A box is never stored smaller than 1×1 dot, even when a drag collapses it.
                    width = Math.Max(1, width);
                    height = Math.Max(1, height);

                    // Position goes through the XDot and YDot properties rather than through
                    // SetFieldValue.
                    this.XDot = value.X;
                    this.YDot = value.Y;
                    this.SetFieldValue(transaction, mLayoutFileItem, "Width", width);
                    this.SetFieldValue(transaction, mLayoutFileItem, "Height", height);

                    // SetSize runs only when the resulting width or height changed, so moving the
                    // item does not trigger it.
                    if ((undothis.Width != width) || (undothis.Height != height))
                    {
                        this.SetSize();
                    }
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
        }

        /// <summary>
        /// The new value is applied first. The warning after it does not undo the change.
        /// </summary>
        public override bool Reverse
        {
            get
            {
                return base.Reverse;
            }
            set
            {
                base.Reverse = value;

                // The warning appears only when reversing is turned on while the item uses Zoom
                // priority and the input device supports graphic input.
                if (value && (PrecisionPriority == PrecisionPriorityTypes.Zoom) && IsEnabledInput)
                {
                    MessageBox.Show(
                        MessageString.InputGraphicReverseWarning,
                        LibraryConfiguration.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// An item counts as an input item exactly when Input is true, and Input already reads
        /// false when the device cannot take graphic input.
        /// </summary>
        public override bool IsInputItem
        {
            get
            {
                return this.Input;
            }
        }

        public override bool IsInputFieldItem
        {
            get
            {
                return this.Input;
            }
        }

        /// <summary>
        /// Reports a Graphic field only for input items. Other items have no field type.
        /// </summary>
        public override FieldTypes FieldType
        {
            get
            {
                return (this.IsInputFieldItem ? FieldTypes.Graphic : FieldTypes.None);
            }
        }

        /// <summary>
        /// Direct and project graphics with no bitmap to print are not printable unless they are
        /// input fields, whose image arrives later. Every other case defers to the base rule.
        /// </summary>
        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            switch (this.Type)
            {
                case GraphicTypes.Direct:
                case GraphicTypes.Project:
                    if ((this.CurrentGraphic == null) && !this.IsInputFieldItem)
                    {
                        return false;
                    }
                    else
                    {
                        return base.IsPrintableItem(mode);
                    }
                default:
                    return base.IsPrintableItem(mode);
            }
        }

        /// <summary>
        /// Where the bitmap comes from: Direct uses DirectGraphic, and Project looks up GraphicNo
        /// through ProjectFinder. Other values give no bitmap in CurrentGraphic.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [LocalizedDisplayName("DisplayNameGraphicType")]
        public GraphicTypes Type
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.Type;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                GraphicTypes bakType = fileItem.Type;

                if (bakType != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "Type", value);
                        // Switching the source can change CurrentGraphic and so the derived size,
                        // hence SetSize. The stored zooms are not recomputed here.
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledTypeDirect
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The project source is offered when there is no input device or the device supports
        /// graphics, and never in a preset layout.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledTypeProject
        {
            get
            {
                bool enabledTypeProject = ((this.InputDeviceInfo == null) || this.InputDeviceInfo.IsAvailableGraphic);
                bool isPreset = (this.LayoutFinder != null) && this.LayoutFinder.IsPresetLayout;
                bool isEnabled = enabledTypeProject && !isPreset;
                return isEnabled;
            }
        }

        [Browsable(false)]
        public bool IsEnabledType
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Combines Type and DataSet into the single choice shown in the editor. Only Project
        /// distinguishes data-set from plain; any other Type value reads as Unknown.
        /// </summary>
        [Browsable(false)]
        public GraphicGuiTypes TypeForGui
        {
            get
            {
                GraphicGuiTypes guiValue;

                switch (this.Type)
                {
                    case GraphicTypes.Direct:
                        guiValue = GraphicGuiTypes.Direct;
                        break;
                    case GraphicTypes.Project:
                        if (this.DataSet == true)
                        {
                            guiValue = GraphicGuiTypes.ProjectDataSet;
                        }
                        else
                        {
                            guiValue = GraphicGuiTypes.Project;
                        }
                        break;
                    default:
                        guiValue = GraphicGuiTypes.Unknown;
                        break;
                }

                return guiValue;
            }
            // Writes Type and DataSet together in one transaction, so one undo step reverts both.
            set
            {
                GraphicGuiTypes bak = this.TypeForGui;

                if (bak != value)
                {
                    bool undo = false;
                    // Confirmation is needed only when leaving ProjectDataSet while the parent
                    // template has presets. Cancel (the default) redraws and returns before any
                    // transaction is opened.
                    if ((value != GraphicGuiTypes.ProjectDataSet) &&
                        (bak == GraphicGuiTypes.ProjectDataSet) &&
                        (this.LayoutFinder != null) &&
                        (this.LayoutFinder.Parent is ProjectTemplate) &&
                        (((ProjectTemplate)this.LayoutFinder.Parent).Presets.Count > 0))
                    {
                        DialogResult result =
                            MessageBox.Show(MessageString.DataSetConfirmation,
                                LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Cancel)
                        {
                            undo = true;
                        }
                    }

                    if (undo == true)
                    {
                        OnRedrawItem();
                        return;
                    }

                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        GraphicTypes type;
                        bool dataSet;

                        switch (value)
                        {
                            case GraphicGuiTypes.Direct:
                                type = GraphicTypes.Direct;
                                dataSet = false;
                                break;
                            case GraphicGuiTypes.Project:
                                type = GraphicTypes.Project;
                                dataSet = false;
                                break;
                            case GraphicGuiTypes.ProjectDataSet:
                                type = GraphicTypes.Project;
                                dataSet = true;
                                break;
                            // Unknown makes no change. The return leaves the try block, so finally
                            // still commits the transaction, which is empty.
                            case GraphicGuiTypes.Unknown:
                            default:
                                return;
                        }

                        this.SetFieldValue(transaction, mLayoutFileItem, "Type", type);
                        this.SetFieldValue(transaction, mLayoutFileItem, "DataSet", dataSet);
                        // SetSize follows because a change of source can change the bitmap in use.
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledTypesForGuiDirect
        {
            get
            {
                return IsEnabledTypeDirect;
            }
        }

        [Browsable(false)]
        public bool IsEnabledTypesForGuiProject
        {
            get
            {
                return IsEnabledTypeProject;
            }
        }

        /// <summary>
        /// Data-set mode needs the project source to be allowed and the layout to be a template. A
        /// null finder disables it.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledTypesForGuiProjectDataSet
        {
            get
            {
                bool enabledTypesForGuiProjectDataSet = true;
                enabledTypesForGuiProjectDataSet = (enabledTypesForGuiProjectDataSet && IsEnabledTypeProject);
                enabledTypesForGuiProjectDataSet = enabledTypesForGuiProjectDataSet &&
                    ((this.LayoutFinder != null) && this.LayoutFinder.IsTemplate);
                return enabledTypesForGuiProjectDataSet;
            }
        }

        /// <summary>
        /// The bitmap used when Type is Direct. The getter returns the stored object itself.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [LocalizedDisplayName("DisplayNameGraphicDirectGraphic")]
        public Bitmap DirectGraphic
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.DirectGraphic;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                Bitmap bakGraphic = fileItem.DirectGraphic;

                // Reference comparison, so assigning a different bitmap object with identical
                // pixels still goes through conversion and a new undo step.
                if (bakGraphic != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // Null clears the direct bitmap without resizing. SetSize still runs
                        // below.
                        if (value == null)
                        {
                            this.SetFieldValue(transaction, mLayoutFileItem, "DirectGraphic", null);
                        }
                        else
                        {
                            // モノクロデータに変換して、データを格納する。
                            Bitmap monochromeBitmap = Bitmap2.TransformFormat(value,
                                Bitmap2.BinarizationMethodTypes.Inquire);

                            // モノクロのみを設定。
                            if (monochromeBitmap != null)
                            {
                                // The converted copy is stored, not the bitmap the caller passed.
                                // When TransformFormat returns null, the stored bitmap stays as it
                                // was.
                                this.SetFieldValue(transaction, mLayoutFileItem, "DirectGraphic", monochromeBitmap);
                                // Recomputes size or zoom for the new image inside this same outer
                                // transaction. ResetGraphicSize opens and commits its own
                                // transaction as well.
                                this.ResetGraphicSize(monochromeBitmap);
                            }
                        }

                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// DirectGraphic can be edited only when the source is Direct.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledDirectGraphic
        {
            get
            {
                return (this.Type == GraphicTypes.Direct);
            }
        }

        /// <summary>
        /// The project graphic number used when Type is Project. GraphicNoConverter handles its
        /// display.
        /// </summary>
        [LocalizedDisplayName("DisplayNameGraphicGraphicNo")]
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [TypeConverter(typeof(GraphicNoConverter))]
        public int GraphicNo
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.GraphicNo;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                int bakGraphicNo = fileItem.GraphicNo;

                if (bakGraphicNo != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "GraphicNo", false);
                        // Validates the number before it is stored. CanInputDataSetValue runs the
                        // same check for data-set input.
                        PropertyInputCheck.CheckInputItemGraphicNo(value, this, pd);

                        this.SetFieldValue(transaction, mLayoutFileItem, "GraphicNo", value);
                        // Read after the number is stored, so CurrentGraphic already resolves the
                        // new project graphic. When no graphic has that number, no resize takes
                        // place.
                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            this.ResetGraphicSize(currentGraphic);
                        }

                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledGraphicNo
        {
            get
            {
                return ((this.Type == GraphicTypes.Project) ? true : false);
            }
        }

        /// <summary>
        /// Marks the item as taking its image at print time. The getter hides the stored flag as
        /// false whenever the input device cannot accept graphic data.
        /// </summary>
        [TypeConverter(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        [LocalizedDisplayName("DisplayNameGraphicInput")]
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        public bool Input
        {
            get
            {
                // The stored value is kept even when it is masked, so it comes back if the device
                // later supports graphic input.
                if (this.IsEnabledInput)
                {
                    LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;
                    return fileItem.Input;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                bool bak = fileItem.Input;

                if (bak != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // Writes the stored flag without checking IsEnabledInput, so it can be set
                        // while the getter still reads false.
                        this.SetFieldValue(transaction, mLayoutFileItem, "Input", value);

                        // Turning input on forces Size priority through SetFieldValue directly.
                        // This skips the PrecisionPriority setter, so SetSize and that setter's
                        // reverse warning do not run. The dialogs below tell the user about the
                        // change.
                        if (value == true)
                        {
                            this.SetFieldValue(transaction, mLayoutFileItem, "PrecisionPriority", PrecisionPriorityTypes.Size);

                            if (PrecisionPriority == PrecisionPriorityTypes.Zoom && Reverse)
                            {
                                MessageBox.Show(
                                    MessageString.InputGraphicSizeAndReverseWarning,
                                    LibraryConfiguration.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                MessageBox.Show(
                                    MessageString.InputGraphicSizeConfirmation,
                                    LibraryConfiguration.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Graphic input is possible only with an input device whose extended command info allows
        /// graphic data input.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledInput
        {
            get
            {
                if (this.InputDeviceInfo == null)
                {
                    return false;
                }
                else
                {
                    return this.InputDeviceInfo.ExtendedCommandInfo.IsAvailableGraphicDataInput;
                }
            }
        }

        /// <summary>
        /// How colour input images are reduced to black and white in SetInputGraphicWithCheck. The
        /// setter does not rebuild a preview that already exists.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [DefaultValue(GraphicBinarizationMethodTypes.Threshold)]
        [LocalizedDisplayName("DisplayNameGraphicBinarizationMethod")]
        public GraphicBinarizationMethodTypes BinarizationMethod
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.BinarizationMethod;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                GraphicBinarizationMethodTypes bak = fileItem.BinarizationMethod;

                if (bak != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "BinarizationMethod", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
        /// <summary>
        /// The binarization choice matters only for input items.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledBinarizationMethod
        {
            get
            {
                return this.Input;
            }
        }
        /// <summary>
        /// Shown in percent, while the file item stores a factor: 100 here means 1.0.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [LocalizedDisplayName("DisplayNameGraphicHorizontalZoom")]
        [DefaultValue(typeof(double), "100")]
        public double HorizontalZoom
        {
            get
            {
                // Rounded to one decimal and held at or above HorizontalZoomMin. Example: a real
                // zoom of 0.12345 shows as 12.3, and 0.0004 would round to 0.0 and then show as
                // 0.1.
                double valueLimit = Math.Round(this.HorizontalZoomReal * 100, 1, MidpointRounding.AwayFromZero);

                double hzoomMin = (double)this.HorizontalZoomMin;
                valueLimit = Math.Max(valueLimit, hzoomMin);

                return valueLimit;
            }
            set
            {
                // The percent is turned back into a factor. Example: 150 becomes 1.5.
                double newValue = value / 100;

                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                double bakValue = fileItem.HorizontalZoom;

                // Compared with the stored zoom, not with the real zoom, which can differ under
                // Size priority or when the aspect ratio is locked.
                if (bakValue != newValue)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "HorizontalZoom", false);
                        PropertyInputCheck.CheckInputHorizontalZoom(newValue, this, pd);

                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            // Example: a 200×80 bitmap at 1.5 gets Width 300. With the aspect
                            // ratio locked, the block below also sets Height 120 and VerticalZoom
                            // 1.5.
                            int widthValue =
                                (int)Math.Round((currentGraphic.Width * newValue), 0, MidpointRounding.AwayFromZero);

                            widthValue = Math.Max(1, widthValue);
                            this.SetFieldValue(transaction, mLayoutFileItem, "Width", widthValue);
                        }
                        this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", newValue);

                        // With the aspect ratio locked, both axes take the same factor, so the
                        // image keeps its proportions.
                        if (this.LockAspectRatio)
                        {
                            if (currentGraphic != null)
                            {
                                int heightValue =
                                    (int)Math.Round((currentGraphic.Height * newValue), 0, MidpointRounding.AwayFromZero);

                                heightValue = Math.Max(1, heightValue);
                                this.SetFieldValue(transaction, mLayoutFileItem, "Height", heightValue);
                            }

                            this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", newValue);
                        }

                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// The zoom actually applied, as a factor. Under Size priority it is derived from the
        /// stored box and the bitmap; under Zoom priority it comes from the stored zoom, or is 1.0
        /// once a preview exists.
        /// </summary>
        [Browsable(false)]
        public double HorizontalZoomReal
        {
            get
            {
                double hzoom;

                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                switch (this.PrecisionPriority)
                {
                    case PrecisionPriorityTypes.Size:
                        // Under Size priority with no bitmap, there is nothing to divide by, so
                        // the stored zooms stand in.
                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic == null)
                        {
                            if (LockAspectRatio)
                            {
                                hzoom = Math.Min(fileItem.HorizontalZoom, fileItem.VerticalZoom);
                            }
                            else
                            {
                                hzoom = fileItem.HorizontalZoom;
                            }
                        }
                        else if (LockAspectRatio)
                        {
                            // With the aspect ratio locked, the smaller ratio wins so the whole
                            // image fits the box. Example: Width 300, Height 100 and a 100×100
                            // bitmap give 3.0 and 1.0, so 1.0.
                            double hzoom2 = (double)fileItem.Width / currentGraphic.Width;
                            double vzoom2 = (double)fileItem.Height / currentGraphic.Height;
                            hzoom = Math.Min(hzoom2, vzoom2);
                        }
                        else
                        {
                            // Without the lock, the zoom simply stretches the bitmap to the stored
                            // width.
                            hzoom = (double)fileItem.Width / currentGraphic.Width;
                        }
                        break;
                    case PrecisionPriorityTypes.Zoom:
                    default:
                        // The preview bitmap was already scaled to the target size when it was
                        // built, so it is drawn at 1:1. Otherwise the stored zoom applies, using
                        // the smaller axis when the aspect ratio is locked.
                        if (this.mPreviewGraphic == null)
                        {
                            if (LockAspectRatio)
                            {
                                hzoom = Math.Min(fileItem.HorizontalZoom, fileItem.VerticalZoom);
                            }
                            else
                            {
                                hzoom = fileItem.HorizontalZoom;
                            }
                        }
                        else
                        {
                            hzoom = 1.0;
                        }
                        break;
                }

                return hzoom;
            }
        }

        /// <summary>
        /// Upper bound in percent for the property editor. Example: a printer WidthMax of 1000 dots
        /// and a 400-pixel bitmap give 250.0.
        /// </summary>
        [Browsable(false)]
        public decimal HorizontalZoomMax
        {
            get
            {
                Bitmap currentGraphic = this.CurrentGraphic;

                PrinterInfo printerInfo = this.PrinterInfo;

                // With no bitmap or no printer there is no meaningful limit, so the largest
                // decimal is returned.
                if ((currentGraphic == null) || (printerInfo == null))
                {
                    return decimal.MaxValue;
                }

                PrinterGraphicInfo graphicInfo = printerInfo.GraphicInfo;
                // With the aspect ratio locked, a single zoom drives both axes, so it must respect
                // whichever printer limit is tighter.
                if (LockAspectRatio)
                {
                    decimal hzoomMax = (decimal)Math.Round(
                        (double)graphicInfo.WidthMax / currentGraphic.Width * 100, 1, MidpointRounding.AwayFromZero);

                    decimal vzoomMax = (decimal)Math.Round(
                        (double)graphicInfo.HeightMax / currentGraphic.Height * 100, 1, MidpointRounding.AwayFromZero);

                    return Math.Min(hzoomMax, vzoomMax);
                }
                else
                {
                    return (decimal)Math.Round((double)graphicInfo.WidthMax / currentGraphic.Width * 100, 1, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// Lower bound in percent. The zoom getters use it to keep the display from reaching 0.
        /// </summary>
        [Browsable(false)]
        public decimal HorizontalZoomMin
        {
            get
            {
                return 0.1M;
            }
        }

        /// <summary>
        /// Zoom can be edited only under Zoom priority.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledHorizontalZoom
        {
            get
            {
                return (this.PrecisionPriority == PrecisionPriorityTypes.Zoom);
            }
        }

        /// <summary>
        /// The vertical counterpart of HorizontalZoom: a percent in the editor and a factor in the
        /// file item.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [LocalizedDisplayName("DisplayNameGraphicVerticalZoom")]
        [DefaultValue(typeof(double), "100")]
        public double VerticalZoom
        {
            get
            {
                double valueLimit = Math.Round((this.VerticalZoomReal * 100), 1, MidpointRounding.AwayFromZero);

                double vzoomMin = (double)this.VerticalZoomMin;
                valueLimit = Math.Max(valueLimit, vzoomMin);

                return valueLimit;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                // Example: 50 becomes 0.5.
                double newValue = value / 100;

                double bakValue = fileItem.VerticalZoom;

                if (bakValue != newValue)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "VerticalZoom", false);
                        PropertyInputCheck.CheckInputVerticalZoom(newValue, this, pd);

                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic != null)
                        {
                            // Example: a 200×80 bitmap at 0.5 gets Height 40. With the aspect
                            // ratio locked, Width 100 and HorizontalZoom 0.5 follow below.
                            int heightValue =
                                (int)Math.Round((currentGraphic.Height * newValue), 0, MidpointRounding.AwayFromZero);

                            heightValue = Math.Max(1, heightValue);
                            this.SetFieldValue(transaction, mLayoutFileItem, "Height", heightValue);
                        }
                        this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", newValue);

                        if (this.LockAspectRatio)
                        {
                            if (currentGraphic != null)
                            {
                                int widthValue =
                                    (int)Math.Round((currentGraphic.Width * newValue), 0, MidpointRounding.AwayFromZero);

                                widthValue = Math.Max(1, widthValue);
                                this.SetFieldValue(transaction, mLayoutFileItem, "Width", widthValue);
                            }

                            this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", newValue);
                        }

                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// The vertical counterpart of HorizontalZoomReal. With the aspect ratio locked, both
        /// return the same minimum, so both axes scale alike.
        /// </summary>
        [Browsable(false)]
        public double VerticalZoomReal
        {
            get
            {
                double vzoom;

                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                switch (this.PrecisionPriority)
                {
                    case PrecisionPriorityTypes.Size:
                        Bitmap currentGraphic = this.CurrentGraphic;
                        if (currentGraphic == null)
                        {
                            if (LockAspectRatio)
                            {
                                vzoom = Math.Min(fileItem.VerticalZoom, fileItem.HorizontalZoom);
                            }
                            else
                            {
                                vzoom = fileItem.VerticalZoom;
                            }
                        }
                        else if (LockAspectRatio)
                        {
                            // Example: Height 100, Width 300 and a 100×100 bitmap give 1.0 and
                            // 3.0, so 1.0.
                            double vzoom2 = (double)fileItem.Height / currentGraphic.Height;
                            double hzoom2 = (double)fileItem.Width / currentGraphic.Width;
                            vzoom = Math.Min(vzoom2, hzoom2);
                        }
                        else
                        {
                            vzoom = (double)fileItem.Height / currentGraphic.Height;
                        }
                        break;
                    case PrecisionPriorityTypes.Zoom:
                    default:
                        // 1.0 for an existing preview, because its pixels are already at target
                        // size.
                        if (this.mPreviewGraphic == null)
                        {
                            if (LockAspectRatio)
                            {
                                vzoom = Math.Min(fileItem.VerticalZoom, fileItem.HorizontalZoom);
                            }
                            else
                            {
                                vzoom = fileItem.VerticalZoom;
                            }
                        }
                        else
                        {
                            vzoom = 1.0;
                        }
                        break;
                }

                return vzoom;
            }
        }

        /// <summary>
        /// Upper bound in percent from the printer's HeightMax. With the aspect ratio locked, the
        /// smaller of the two axis limits applies.
        /// </summary>
        [Browsable(false)]
        public decimal VerticalZoomMax
        {
            get
            {
                Bitmap currentGraphic = this.CurrentGraphic;

                PrinterInfo printerInfo = this.PrinterInfo;

                // The same fallback as HorizontalZoomMax when there is no bitmap or printer.
                if ((currentGraphic == null) || (printerInfo == null))
                {
                    return decimal.MaxValue;
                }

                PrinterGraphicInfo graphicInfo = printerInfo.GraphicInfo;
                if (LockAspectRatio)
                {
                    decimal vzoomMax = (decimal)Math.Round(
                        (double)graphicInfo.HeightMax / currentGraphic.Height * 100, 1, MidpointRounding.AwayFromZero);

                    decimal hzoomMax = (decimal)Math.Round(
                        (double)graphicInfo.WidthMax / currentGraphic.Width * 100, 1, MidpointRounding.AwayFromZero);

                    return Math.Min(vzoomMax, hzoomMax);
                }
                else
                {
                    return (decimal)Math.Round((double)graphicInfo.HeightMax / currentGraphic.Height * 100, 1, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// Lower bound in percent, matching HorizontalZoomMin.
        /// </summary>
        [Browsable(false)]
        public decimal VerticalZoomMin
        {
            get
            {
                return 0.1M;
            }
        }

        /// <summary>
        /// Vertical zoom can be edited only under Zoom priority.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledVerticalZoom
        {
            get
            {
                return (this.PrecisionPriority == PrecisionPriorityTypes.Zoom);
            }
        }

        /// <summary>
        /// Chooses whether size (Size) or zoom (Zoom) is the value that is kept. The Width, Height,
        /// Rectangle and zoom getters all branch on it.
        /// </summary>
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        [LocalizedDisplayName("DisplayNameGraphicPrecisionPriority")]
        public PrecisionPriorityTypes PrecisionPriority
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.PrecisionPriority;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                PrecisionPriorityTypes bakValue = fileItem.PrecisionPriority;

                if (bakValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // Only the priority changes. Width, Height and the zooms keep their stored
                        // values, and the getters derive the other side from the new priority.
                        this.SetFieldValue(transaction, mLayoutFileItem, "PrecisionPriority", value);

                        // The warning is informational. The change to Zoom is kept.
                        if (value == PrecisionPriorityTypes.Zoom && Reverse)
                        {
                            MessageBox.Show(
                                MessageString.InputGraphicReverseWarning,
                                LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }

                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledPrecisionPrioritySize
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Zoom priority is unavailable for input items, matching the Input setter forcing Size.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledPrecisionPriorityZoom
        {
            get
            {
                return !this.Input;
            }
        }
        /// <summary>
        /// With the aspect ratio locked, both axes use the smaller zoom. Under Size priority the
        /// image is then aligned inside the box using HorizontalAlignment and VerticalAlignment.
        /// </summary>
        [TypeConverter(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        [LocalizedDisplayName("DisplayNameGraphicLockAspectRatio")]
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        public bool LockAspectRatio
        {
            get
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                return fileItem.LockAspectRatio;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                bool bakValue = fileItem.LockAspectRatio;

                if (bakValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // No stored size or zoom is rewritten. The getters apply the lock when
                        // they are read, and SetSize picks up the result.
                        this.SetFieldValue(transaction, mLayoutFileItem, "LockAspectRatio", value);
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
        [Browsable(false)]
        public bool IsEnabledLockAspectRatio
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Where the image sits inside the box when it is narrower than the box. It is used by
        /// DrawItem, GetCommandRectangle and SetInputGraphicWithCheck.
        /// </summary>
        [LocalizedDisplayName("DisplayNameGraphicHorizontalAlignment")]
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        public HorizontalAlignmentTypes HorizontalAlignment
        {
            get
            {
                return ((LayoutFileItemGraphic)mLayoutFileItem).HorizontalAlignment;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                HorizontalAlignmentTypes bakValue = fileItem.HorizontalAlignment;

                if (bakValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // No SetSize, because alignment moves the image inside the box without
                        // changing the box.
                        this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalAlignment", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Alignment matters only under Size priority with the aspect ratio locked, the only case
        /// where the image can be smaller than the box.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledHorizontalAlignment
        {
            get
            {
                bool isEnabled = (PrecisionPriority == PrecisionPriorityTypes.Size && LockAspectRatio);
                return isEnabled;
            }
        }

        /// <summary>
        /// Vertical placement of the image inside the box, used in the same three places as
        /// HorizontalAlignment.
        /// </summary>
        [LocalizedDisplayName("DisplayNameGraphicVerticalAlignment")]
        [LocalizedCategory("DisplayNameGraphicCategoryGraphic")]
        public VerticalAlignmentTypes VerticalAlignment
        {
            get
            {
                return ((LayoutFileItemGraphic)mLayoutFileItem).VerticalAlignment;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                VerticalAlignmentTypes bakValue = fileItem.VerticalAlignment;

                if (bakValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "VerticalAlignment", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled under the same Size-and-locked condition as horizontal alignment.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledVerticalAlignment
        {
            get
            {
                bool isEnabled = (this.PrecisionPriority == PrecisionPriorityTypes.Size && this.LockAspectRatio);
                return isEnabled;
            }
        }

        /// <summary>
        /// Marks the project graphic number as coming from data-set values. The getter masks the
        /// stored flag as false unless IsEnabledDataSet holds.
        /// </summary>
        [TypeConverter(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Data")]
        [LocalizedDisplayName("DisplayNameFieldDateSet")]
        public override bool DataSet
        {
            get
            {
                if (this.IsEnabledDataSet)
                {
                    LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                    return fileItem.DataSet;
                }

                return false;
            }
            set
            {
                LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                bool bakValue = fileItem.DataSet;

                if (bakValue != value)
                {
                    bool undo = false;

                    // Confirmation is asked only when turning the flag off while it currently
                    // reads true in a template that has presets. Turning it on never asks.
                    if ((value == false) && (this.DataSet) &&
                        (this.LayoutFinder != null) &&
                        (this.LayoutFinder.Parent is ProjectTemplate) &&
                        (((ProjectTemplate)this.LayoutFinder.Parent).Presets.Count > 0))
                    {
                        DialogResult result =
                            MessageBox.Show(
                                MessageString.DataSetConfirmation,
                                LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Cancel)
                        {
                            undo = true;
                        }
                    }

                    // On Cancel, the stored flag stays as it was and the item is redrawn.
                    if (undo)
                    {
                        OnRedrawItem();
                        return;
                    }

                    LayoutUndoTransaction transaction = this.StartTransaction();

                    try
                    {
                        // No SetSize here. The flag affects the DrawItem colours and TypeForGui,
                        // not the size.
                        this.SetFieldValue(transaction, mLayoutFileItem, "DataSet", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Data-set mode applies only to the project source in a template layout. A null finder
        /// disables it.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledDataSet
        {
            get
            {
                if (this.Type != GraphicTypes.Project)
                {
                    return false;
                }

                if (this.LayoutFinder == null)
                {
                    return false;
                }
                else
                {
                    return this.LayoutFinder.IsTemplate;
                }
            }
        }

        /// <summary>
        /// The bitmap that drawing and sizing use, or null when there is none.
        /// </summary>
        [Browsable(false)]
        public Bitmap CurrentGraphic
        {
            get
            {
                // Once a preview has been requested, it takes priority over Type, even while
                // mPreviewGraphic is null.
                if(this.mPreview == true)
                {
                    return this.mPreviewGraphic;
                }

                switch (this.Type)
                {
                    case GraphicTypes.Direct:
                        return this.DirectGraphic;
                    case GraphicTypes.Project:
                        // A project graphic number that does not resolve gives null, so callers
                        // fall back to the stored size.
                        Graphic graphic = ProjectFinder.GetGraphic(this.GraphicNo);
                        if (graphic == null)
                        {
                            return null;
                        }
                        return graphic.Bitmap;
                }

                return null;
            }
        }

        /// <summary>
        /// 入力用GraphicItemに入力された画像をセットする前の入力チェックを行う。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="testPrint"></param>
        public void SetInputGraphicWithCheck(Bitmap value, bool testPrint)
        {
            // テスト印刷時
            this.mPreview = true;

            // The same bitmap object again returns early, keeping the existing preview. mPreview
            // is set before this check, so it is set either way.
            if (this.mInputGraphic == value)
            {
                return;
            }
            this.mInputGraphic = value;

            // Cleared before any size is computed. With mPreview set and no preview bitmap,
            // CurrentGraphic is null, so Rectangle below falls back to base.Rectangle and the zoom
            // getters read the stored zoom instead of 1.0.
            this.mPreviewGraphic = null;

            // A null input leaves no preview bitmap, so the item draws no image.
            if (value == null)
            {
                return;
            }
            else
            {
                Size size = new Size();
                switch (this.PrecisionPriority)
                {
                    // Zoom priority scales the input by the stored zoom. Example: a 400×200 input
                    // at 0.5 gives 200×100.
                    case PrecisionPriorityTypes.Zoom:
                        int widthDot = (int)Math.Round((value.Width * this.HorizontalZoomReal), 0, MidpointRounding.AwayFromZero);
                        int heightDot = (int)Math.Round((value.Height * this.VerticalZoomReal), 0, MidpointRounding.AwayFromZero);
                        size = new Size(widthDot, heightDot);
                        break;

                    case PrecisionPriorityTypes.Size:
                    default:
                        Rectangle current = this.Rectangle;
                        // With the aspect ratio locked, the input is fitted inside the box at the
                        // smaller ratio. Example: a 300×100 box and a 200×200 input give min(1.5,
                        // 0.5) = 0.5, so 100×100.
                        if (LockAspectRatio == true)
                        {
                            double zoom = Math.Min((double)current.Width / (double)value.Width, (double)current.Height / (double)value.Height);
                            int width = (int)Math.Round((double)value.Width * zoom, 0, MidpointRounding.AwayFromZero);
                            int height = (int)Math.Round((double)value.Height * zoom, 0, MidpointRounding.AwayFromZero);
                            size = new Size(width, height);
                        }
                        else
                        {
                            // Without the lock, the input is stretched to exactly the box size.
                            size = current.Size;
                        }
                        break;
                }

                // Resampling happens before binarization, so dithering or thresholding works on
                // the final pixels.
                Bitmap bitmap = new Bitmap(value, size);

                Bitmap2.BinarizationMethodTypes method;
                // Maps the item's setting onto Bitmap2's method. Any other value uses Inquire, the
                // method the DirectGraphic setter uses.
                switch (this.BinarizationMethod)
                {
                    case GraphicBinarizationMethodTypes.Threshold:
                        method = Bitmap2.BinarizationMethodTypes.Threshold;
                        break;
                    case GraphicBinarizationMethodTypes.ErrorDiffusion:
                        method = Bitmap2.BinarizationMethodTypes.ErrorDiffusion;
                        break;
                    default:
                        method = Bitmap2.BinarizationMethodTypes.Inquire;
                        break;
                }

                Bitmap monochromeBitmap = Bitmap2.TransformFormat(bitmap, method);

                // Under Size priority with the aspect ratio locked, the fitted image is placed on
                // a white canvas the full size of the box. The preview then matches the box, and
                // its real zoom reads 1.0.
                if (this.PrecisionPriority == PrecisionPriorityTypes.Size && LockAspectRatio == true)
                {
                    // mPreviewGraphic is still null here, so this is base.Rectangle, the stored
                    // box.
                    Rectangle size1 = new Rectangle(Point.Empty, this.Rectangle.Size);

                    // A 1-bit canvas, filled white first so the area around the image stays blank.
                    Bitmap bitmap2 = new Bitmap(size1.Width, size1.Height, PixelFormat.Format1bppIndexed);
                    using (Bitmap2 bitmap2_2 = new Bitmap2(bitmap2)) {
                        bitmap2_2.Fill(Color.White);
                        Rectangle rectangle = new Rectangle(Point.Empty, monochromeBitmap.Size);
                        // The copy area is clipped to the canvas, so rounding up in the fit cannot
                        // write outside it.
                        rectangle.Width = Math.Min(rectangle.Width, size1.Width);
                        rectangle.Height = Math.Min(rectangle.Height, size1.Height);
                        // Example: 100×100 content on a 300×100 canvas with Center starts at X =
                        // (300 − 100) / 2 = 100. Right would start at 200.
                        switch (this.HorizontalAlignment)
                        {
                            case HorizontalAlignmentTypes.Center:
                                rectangle.X += (size1.Width - rectangle.Width) / 2;
                                break;
                            case HorizontalAlignmentTypes.Right:
                                rectangle.X += size1.Width - rectangle.Width;
                                break;
                            case HorizontalAlignmentTypes.Left:
                            default:
                                break;
                        }
                        switch (this.VerticalAlignment)
                        {
                            case VerticalAlignmentTypes.Middle:
                                rectangle.Y += (size1.Height - rectangle.Height) / 2;
                                break;
                            case VerticalAlignmentTypes.Bottom:
                                rectangle.Y += size1.Height - rectangle.Height;
                                break;
                            case VerticalAlignmentTypes.Top:
                            default:
                                break;
                        }

                        // A pixel-by-pixel copy from the top-left of the binarized image to the
                        // aligned offset on the canvas.
                        using (Bitmap2 bitmap2_3 = new Bitmap2(monochromeBitmap)) {
                            for (int i = 0; i < rectangle.Width; i++) {
                                for (int j = 0; j < rectangle.Height; j++) {
                                    Color pixel = bitmap2_3.GetPixel(i, j);
                                    bitmap2_2.SetPixel(i + rectangle.X, j + rectangle.Y, pixel);
                                }
                            }
                        }
                    }

                    this.mPreviewGraphic = bitmap2;
                    return;
                }

                this.mPreviewGraphic = monochromeBitmap;
            }
        }

        /// <summary>
        /// Draws the item at the origin with its transform reset, colouring the bitmap's black and
        /// white through a remap. It records the editor message in mLastDrawingMessage and returns
        /// the colours chosen for the item.
        /// </summary>
        public override DrawResult DrawItem(Graphics g, LayoutItem.EditMode mode, int page)
        {
            // The list starts with this item, so the relative-position check can detect a chain of
            // underlying objects that leads back to it.
            List<LayoutItem> items = new List<LayoutItem>();
            items.Add(this);
            LayoutItem underlyingObject = LayoutFinder.GetLayoutItem(UnderlyingObject);

            bool useRelativePosition =
                LayoutItem.IsUseRelativePositionNotReferenceCircular(underlyingObject, items);

            bool inSheetBody;
            bool inSheetMessage;
            // Items that do not print skip the sheet checks and count as inside. The section
            // checks are likewise skipped for a negative section or a non-printable item.
            if (this.Printable)
            {
                inSheetBody = IsInSheet(false, mode);
                inSheetMessage = IsInSheet(true, mode);
            }
            else
            {
                inSheetBody = true;
                inSheetMessage = true;
            }

            // Only the size of the box is used. Drawing happens at 0,0 after the transform is
            // reset below.
            Rectangle area = this.Rectangle;
            area.X = 0;
            area.Y = 0;

            bool inSectionBody;
            bool inSectionMessage;
            int section = this.Section;
            if (section >= 0 && this.Printable != false)
            {
                inSectionBody = IsInSection(section, false);
                inSectionMessage = IsInSection(section, true);
            }
            else
            {
                inSectionBody = true;
                inSectionMessage = true;
            }

            // A non-empty message means the item name has a problem. It both colours the image and
            // becomes the design-mode message.
            string message = EditField.CheckItemName(this);

            Bitmap graphic = this.CurrentGraphic;

            Color foreColor;
            // In Design mode an input item shows NoDataColor, because its real image comes only at
            // print time.
            if (Printable)
            {
                if (mode == EditMode.Design && Input)
                {
                    foreColor = NoDataColor;
                }
                else
                {
                    foreColor = PrintColor;
                }
            }
            else
            {
                foreColor = NoPrintColor;
            }

            // The graphics state is saved and reset so the caller's transform is restored in
            // finally, even when drawing throws.
            var state = g.Save();
            g.ResetTransform();
            try
            {
                using (Brush brush = new SolidBrush(BackColor))
                {
                    g.FillRectangle(brush, area);
                }

                if (graphic != null)
                {
                    ImageAttributes attrs = new ImageAttributes();

                    // The two remap entries turn pure white into the background colour and pure
                    // black into the foreground colour. Pixels of any other colour are drawn
                    // unchanged.
                    ColorMap colorMap1 = new ColorMap();
                    colorMap1.OldColor = Color.White;
                    colorMap1.NewColor = BackColor;

                    // Any name, sheet, section or circular-reference problem turns the image to
                    // ErrorColor in Design and Preview modes only. When there is no bitmap,
                    // foreColor is left as it is.
                    if ((string.IsNullOrEmpty(message) == false) ||
                        (inSheetBody == false) || (inSheetMessage == false) ||
                        (inSectionBody == false) || (inSectionMessage == false) ||
                        (useRelativePosition == false))
                    {
                        switch (mode)
                        {
                            case LayoutItem.EditMode.Design:
                            case LayoutItem.EditMode.Preview:
                                foreColor = ErrorColor;
                                break;
                            default:
                                break;
                        }
                    }

                    ColorMap colorMap2 = new ColorMap();
                    colorMap2.OldColor = Color.Black;
                    colorMap2.NewColor = foreColor;

                    ColorMap[] colorMaps = { colorMap1, colorMap2 };

                    attrs.SetRemapTable(colorMaps, ColorAdjustType.Bitmap);

                    Rectangle rectangle = area;

                    // Under Size priority with the aspect ratio locked, the image is drawn at its
                    // fitted size and aligned in the box. Example: Width 300, Height 100 and a
                    // 200×200 bitmap give zoom 0.5, so 100×100, and Center puts it at X = 100.
                    if (this.LockAspectRatio == true && this.PrecisionPriority == PrecisionPriorityTypes.Size)
                    {
                        rectangle.Width = (int)Math.Round(
                            (graphic.Width * this.HorizontalZoomReal), 0, MidpointRounding.AwayFromZero);

                        rectangle.Height = (int)Math.Round(
                            (graphic.Height * this.VerticalZoomReal), 0, MidpointRounding.AwayFromZero);

                        switch (this.HorizontalAlignment)
                        {
                            case HorizontalAlignmentTypes.Center:
                                rectangle.X += (area.Width - rectangle.Width) / 2;
                                break;
                            case HorizontalAlignmentTypes.Right:
                                rectangle.X += (area.Width - rectangle.Width);
                                break;
                            case HorizontalAlignmentTypes.Left:
                            default:
                                break;
                        }

                        switch (this.VerticalAlignment)
                        {
                            case VerticalAlignmentTypes.Middle:
                                rectangle.Y += (area.Height - rectangle.Height) / 2;
                                break;
                            case VerticalAlignmentTypes.Bottom:
                                rectangle.Y += (area.Height - rectangle.Height);
                                break;
                            case VerticalAlignmentTypes.Top:
                            default:
                                break;
                        }
                    }

                    // The whole bitmap is scaled into the target rectangle. A preview that already
                    // has the box size maps 1:1.
                    g.DrawImage(graphic, rectangle, 0, 0, graphic.Width, graphic.Height, GraphicsUnit.Pixel, attrs);
                }
            }
            finally
            {
                g.Restore(state);
            }

            // Only Design mode keeps a message. Problems are reported in priority order: name,
            // then sheet or section bounds, then a circular underlying-object reference.
            if (mode == LayoutItem.EditMode.Design)
            {
                if (string.IsNullOrEmpty(message) == false)
                {
                    mLastDrawingMessage = message;
                }
                else if (inSheetBody == false || inSheetMessage == false || inSectionBody == false || inSectionMessage == false)
                {
                    mLastDrawingMessage = GetOutOfSheetMessage(inSheetBody, inSheetMessage, inSectionBody, inSectionMessage);
                }
                else if (useRelativePosition == false && mode == EditMode.Design) {
                    mLastDrawingMessage = String.Format(ErrorMessage.UnderlyingObjectReferenceCircular, this.UnderlyingObject);
                }
                else
                {
                    mLastDrawingMessage = null;
                }
            }
            else
            {
                mLastDrawingMessage = null;
            }

            // A data-set item in Design shows DataSetColor. Otherwise a missing bitmap shows
            // NoPrintColor outside Preview mode.
            Color backColor;
            if (this.DataSet && mode == EditMode.Design)
            {
                backColor = this.DataSetColor;
            }
            else
            {
                backColor = ((graphic == null) && (mode != EditMode.Preview)) ? this.NoPrintColor : this.BackColor;
            }
            DrawResult result = new DrawResult(backColor, foreColor, string.Empty);
            return result;
        }

        /// <summary>
        /// Supplies the file record type that every cast in this class expects.
        /// </summary>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            return new LayoutFileItemGraphic();
        }

        /// <summary>
        /// Checks one data-set value for use as a project graphic number, throwing on bad input.
        /// </summary>
        public override void CanInputDataSetValue(string checkValue)
        {
            int intValue;
            try
            {
                // An empty or null value counts as graphic number 0, which then goes through the
                // same range check.
                if (string.IsNullOrEmpty(checkValue))
                {
                    intValue = 0;
                }
                else
                {
                    intValue = int.Parse(checkValue, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                // Any parse failure, including overflow, is rethrown as a FormatException naming
                // this item, with the original exception kept as the inner exception.
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, this.Name);
                throw new FormatException(errorMessage, e);
            }
            // The parsed number goes through the same check as the GraphicNo setter, passing the
            // item name in place of a property descriptor.
            PropertyInputCheck.CheckInputItemGraphicNo(intValue, this, this.Name);
        }

        /// <summary>
        /// Returns a new EditGraphic for this item on each call.
        /// </summary>
        public EditGraphic GetEditGraphic()
        {
            return new EditGraphic(this);
        }

        /// <summary>
        /// The area actually covered by the image, for building printer commands. It matches the
        /// aligned rectangle used by DrawItem, but in item coordinates.
        /// </summary>
        public Rectangle GetCommandRectangle()
        {
            Rectangle area = this.Rectangle;
            Rectangle rectangle = area;

            Bitmap graphic = this.CurrentGraphic;

            // The image is narrowed and aligned only when it can be smaller than the box: a bitmap
            // exists, the item is not an input, and Size priority is used with the aspect ratio
            // locked. Otherwise the full box is returned.
            if ((graphic != null) && (this.Input == false) && this.LockAspectRatio == true && this.PrecisionPriority == PrecisionPriorityTypes.Size)
            {
                rectangle.Width = (int)Math.Round(
                    (graphic.Width * this.HorizontalZoomReal), 0, MidpointRounding.AwayFromZero);

                rectangle.Height = (int)Math.Round(
                    (graphic.Height * this.VerticalZoomReal), 0, MidpointRounding.AwayFromZero);

                switch (this.HorizontalAlignment)
                {
                    case HorizontalAlignmentTypes.Center:
                        rectangle.X += (area.Width - rectangle.Width) / 2;
                        break;
                    case HorizontalAlignmentTypes.Right:
                        rectangle.X += (area.Width - rectangle.Width);
                        break;
                    case HorizontalAlignmentTypes.Left:
                    default:
                        break;
                }

                switch (this.VerticalAlignment)
                {
                    case VerticalAlignmentTypes.Middle:
                        rectangle.Y += (area.Height - rectangle.Height) / 2;
                        break;
                    case VerticalAlignmentTypes.Bottom:
                        rectangle.Y += (area.Height - rectangle.Height);
                        break;
                    case VerticalAlignmentTypes.Top:
                    default:
                        break;
                }

                // Only the aligned location goes through TransformPoint. Width and height stay as
                // computed.
                Point point = TransformPoint(rectangle.Location);
                rectangle.X = point.X;
                rectangle.Y = point.Y;
            }

            return rectangle;
        }

        /// <summary>
        /// Moves the item to another printer or input device, clamping zooms and adjusting the
        /// priority in one transaction with the base update.
        /// </summary>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection customMessageInfos = new OperationMessageCollection();

            PrinterInfo printerInfo = newDeviceInfo.PrinterInfo;

            // Nothing happens when both the printer number and the input device type are
            // unchanged, and an empty collection is returned.
            if ((printerInfo.No != this.PrinterNo) ||
                (newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType))
            {
                LayoutUndoTransaction transaction = this.StartTransaction();

                try
                {
                    // Looks up the current device from this item's own settings, so the head
                    // densities of the old and new printers can be compared.
                    DeviceInfo bakDeviceInfo =
                        DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType);

                    float bakPrinterDotResolution = bakDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;
                    float newPrinterDotResolution = newDeviceInfo.PrinterInfo.BasicInfo.HeadDensity;

                    LayoutFileItemGraphic fileItem = (LayoutFileItemGraphic)mLayoutFileItem;

                    double hzoomValue = fileItem.HorizontalZoom;
                    // The zoom is clamped to the limits while the old PrinterInfo is still
                    // current. The limits are percentages, so they are converted to factors
                    // here.
                    hzoomValue = Math.Max(hzoomValue, (double)this.HorizontalZoomMin / 100);
                    hzoomValue = Math.Min(hzoomValue, (double)this.HorizontalZoomMax / 100);

                    double vzoomValue = fileItem.VerticalZoom;
                    vzoomValue = Math.Max(vzoomValue, (double)this.VerticalZoomMin / 100);
                    vzoomValue = Math.Min(vzoomValue, (double)this.VerticalZoomMax / 100);

                    // Written even when no clamping took place, so both zooms become part of this
                    // undo step.
                    this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoomValue);
                    this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoomValue);

                    // When the head density differs, Zoom priority is switched to Size. The size
                    // is then taken from the stored Width and Height rather than from bitmap
                    // pixels times zoom.
                    if (bakPrinterDotResolution != newPrinterDotResolution && this.PrecisionPriority != PrecisionPriorityTypes.Size)
                    {
                        this.SetFieldValue(transaction, mLayoutFileItem, "PrecisionPriority", PrecisionPriorityTypes.Size);
                    }

                    // The base update runs last, inside the same transaction, and its messages are
                    // added to the returned collection.
                    OperationMessageCollection messages = base.ChangePrinter(newDeviceInfo);
                    if (messages != null)
                    {
                        customMessageInfos.AddRange(messages);
                    }
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }

            return customMessageInfos;
        }

        /// <summary>
        /// Fits size and zoom to a newly chosen bitmap. A null bitmap changes nothing and opens no
        /// transaction.
        /// </summary>
        private void ResetGraphicSize(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return;
            }

            LayoutUndoTransaction transaction = this.StartTransaction();

            try
            {
                // A missing printer skips the printer-limit step, and a missing layout settings
                // object skips the sheet step.
                PrinterGraphicInfo graphicInfo =
                    this.PrinterInfo != null ? this.PrinterInfo.GraphicInfo : null;

                LayoutSettings graphSettings = this.Settings;

                switch (this.PrecisionPriority)
                {
                    case PrecisionPriorityTypes.Zoom:
                        // Zoom priority keeps the zoom and derives the size, shrinking uniformly
                        // where limits require it.
                        SizeF baseSize = new SizeF();
                        baseSize.Width = (float)(bitmap.Width * this.HorizontalZoomReal);
                        baseSize.Height = (float)(bitmap.Height * this.VerticalZoomReal);
                        SizeF sizeF = baseSize;

                        // Oversized images shrink by the tighter of the two ratios. Example:
                        // 800×400 at zoom 1.0 against a 600×600 printer limit gives min(0.75, 1.5)
                        // = 0.75, so 600×300.
                        if (graphicInfo != null && 
                            ((graphicInfo.WidthMax < sizeF.Width) || (graphicInfo.HeightMax < sizeF.Height)))
                        {
                            float widthRate = graphicInfo.WidthMax / sizeF.Width;
                            float heightRate = graphicInfo.HeightMax / sizeF.Height;
                            float rate = Math.Min(widthRate, heightRate);
                            sizeF.Width *= rate;
                            sizeF.Height *= rate;
                        }

                        if (graphSettings != null)
                        {
                            SizeF sizeF2;
                            // At 90 or 270 degrees the image lies across the sheet, so width and
                            // height are swapped before the sheet-size comparison. The scale is
                            // still applied to the unrotated size.
                            switch (Rotation)
                            {
                                case RotationTypes.Rotation90:
                                case RotationTypes.Rotation270:
                                    sizeF2 = new SizeF();
                                    sizeF2.Width = sizeF.Height;
                                    sizeF2.Height = sizeF.Width;
                                    break;
                                case RotationTypes.Rotation0:
                                case RotationTypes.Rotation180:
                                default:
                                    sizeF2 = sizeF;
                                    break;
                            }
                            // Example: rotated 300×600 against a 500×400 sheet gives min(1.667,
                            // 0.667) = 0.667, so 600×300 becomes 400×200.
                            if (graphSettings.SheetWidthDot < sizeF2.Width || graphSettings.SheetHeightDot < sizeF2.Height)
                            {
                                float widthRate2 = graphSettings.SheetWidthDot / sizeF2.Width;
                                float heightRate2 = graphSettings.SheetHeightDot / sizeF2.Height;
                                float rate2 = Math.Min(widthRate2, heightRate2);
                                sizeF.Width *= rate2;
                                sizeF.Height *= rate2;
                            }
                        }

                        // New zooms are stored only when shrinking happened, derived from the
                        // shrunken size. Example: 400 / 800 = 0.5 for both axes.
                        if (sizeF != baseSize)
                        {
                            double hzoom2 = (double)sizeF.Width / bitmap.Width;
                            double vzoom2 = (double)sizeF.Height / bitmap.Height;
                            this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoom2);
                            this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoom2);
                        }

                        // The dot size is rounded half away from zero and stored even when
                        // unchanged.
                        int widthValue = (int)Math.Round(sizeF.Width, 0, MidpointRounding.AwayFromZero);
                        int heightValue = (int)Math.Round(sizeF.Height, 0, MidpointRounding.AwayFromZero);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Width", widthValue);
                        this.SetFieldValue(transaction, mLayoutFileItem, "Height", heightValue);
                        break;
                    case PrecisionPriorityTypes.Size:
                    default:
                        // Size priority keeps the stored box and derives the zooms from it.
                        // Example: Width 300 and a 200-pixel bitmap store HorizontalZoom 1.5.
                        double hzoom = (double)this.mLayoutFileItem.Width / bitmap.Width;
                        double vzoom = (double)this.mLayoutFileItem.Height / bitmap.Height;

                        this.SetFieldValue(transaction, mLayoutFileItem, "HorizontalZoom", hzoom);
                        this.SetFieldValue(transaction, mLayoutFileItem, "VerticalZoom", vzoom);
                        break;
                }
            }
            finally
            {
                this.CommitTransaction(transaction);
            }
        }
    }
}
