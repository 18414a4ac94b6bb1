/*
 * Refreshes the main frame's edit menu, position toolbar and font toolbar from the MDI child that
 * is currently active. Each method first works out its values from the active LayoutDesignWindow
 * (or, for clipboard commands, a ProjectWindow) and then writes them to the controls, so calling
 * any of them again simply re-syncs the UI. Focus in the position text boxes or an editable font
 * combo box blocks the undo and clipboard commands in UpdateEditMenu. UpdateFontTool detaches the
 * font combo boxes' SelectedIndexChanged handlers while it rebuilds their contents and reattaches
 * them when it finishes.
 */
namespace SylaRio
{
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

using SylaRio.Properties;
using ToolTypes = SylaRio.Properties.ToolTypes;

#endregion

public partial class MdiMainFrame : Form, IProgress
{
	/// <summary>
	/// Computes every flag before touching any control; each flag then drives both a menu item and,
	/// where one exists, the matching toolbar button.
	/// </summary>
	public void UpdateEditMenu()
	{
		bool enableUndo, enableRedo, enableCut, enableCopy, enablePaste, enableDelete;
		bool enableRotate, enableAlignLeft, enableAlignRight, enableAlignCenter;
		bool enableAlignHorizontalEven, enableAlignTop, enableAlignBottom;
		bool enableAlignMiddle, enableAlignVerticalEven;
		bool enableGroup, enableUngroup, enableRegroup;
		bool enableBringMostForward, enableBringMostBack, enableBringForward, enableBringBack;
		bool enableChangeObject;
		// Only Undo, Redo, Cut, Copy, Paste and Delete are gated by this flag; rotation,
		// alignment, grouping and ordering below ignore it.
		bool blockOnOperation = false;
		{
			blockOnOperation = blockOnOperation || toolStripTextBoxPositionX.Focused;
			blockOnOperation = blockOnOperation || toolStripTextBoxPositionY.Focused;

			// A DropDownList combo cannot take typed text, so its focus does not block; only
			// editable combo styles count here.
			if(toolStripComboBoxFont.DropDownStyle != ComboBoxStyle.DropDownList) {
				blockOnOperation = blockOnOperation || toolStripComboBoxFont.Focused;
			}
			if(toolStripComboBoxFontHeight.DropDownStyle != ComboBoxStyle.DropDownList) {
				blockOnOperation = blockOnOperation || toolStripComboBoxFontHeight.Focused;
			}
			if(toolStripComboBoxFontWidth.DropDownStyle != ComboBoxStyle.DropDownList) {
				blockOnOperation = blockOnOperation || toolStripComboBoxFontWidth.Focused;
			}

			// Edit commands follow mActiveForm, which may be a design or a project window; the
			// layout commands in the next block follow ActiveMdiChild instead.
			var activeAsDesignWindow = mActiveForm as LayoutDesignWindow;
			var activeAsProjectWindow = mActiveForm as ProjectWindow;

			if(activeAsDesignWindow != null) {
				enableUndo = activeAsDesignWindow.IsEnabledMenuUndo && !blockOnOperation;
				enableRedo = activeAsDesignWindow.IsEnabledMenuRedo && !blockOnOperation;
				enableCut = activeAsDesignWindow.IsEnabledMenuCut && !blockOnOperation;
				enableCopy = activeAsDesignWindow.IsEnabledMenuCopy && !blockOnOperation;
				enablePaste = activeAsDesignWindow.IsEnabledMenuPaste && !blockOnOperation;
				enableDelete = activeAsDesignWindow.IsEnabledMenuDelete && !blockOnOperation;
			}
			else if(activeAsProjectWindow != null) {
				enableUndo = false;
				enableRedo = false;
				enableCut = activeAsProjectWindow.IsEnabledMenuCut && !blockOnOperation;
				enableCopy = activeAsProjectWindow.IsEnabledMenuCopy && !blockOnOperation;
				enablePaste = activeAsProjectWindow.IsEnabledMenuPaste && !blockOnOperation;
				enableDelete = activeAsProjectWindow.IsEnabledMenuDelete && !blockOnOperation;
			}
			else {
				enableUndo = false;
				enableRedo = false;
				enableCut = false;
				enableCopy = false;
				enablePaste = false;
				enableDelete = false;
			}
		}
		{
			// Rotation, alignment, grouping, stacking order and object type change exist only for
			// a LayoutDesignWindow; any other child or none disables them all.
			var activeAsDesignWindow = this.ActiveMdiChild as LayoutDesignWindow;
			if(activeAsDesignWindow == null) {
				enableRotate = false;
				enableAlignLeft = false;
				enableAlignRight = false;
				enableAlignCenter = false;
				enableAlignHorizontalEven = false;
				enableAlignTop = false;
				enableAlignBottom = false;
				enableAlignMiddle = false;
				enableAlignVerticalEven = false;

				enableGroup = false;
				enableUngroup = false;
				enableRegroup = false;

				enableBringMostForward = false;
				enableBringMostBack = false;
				enableBringForward = false;
				enableBringBack = false;
				enableChangeObject = false;
			}
			else {
				enableRotate = activeAsDesignWindow.IsEnabledMenuRotate;
				enableAlignLeft = activeAsDesignWindow.IsEnabledMenuLocateLeft;
				enableAlignRight = activeAsDesignWindow.IsEnabledMenuLocateRight;
				enableAlignCenter = activeAsDesignWindow.IsEnabledMenuLocateCenter;
				enableAlignHorizontalEven = activeAsDesignWindow.IsEnabledMenuLocateHEven;
				enableAlignTop = activeAsDesignWindow.IsEnabledMenuLocateTop;
				enableAlignBottom = activeAsDesignWindow.IsEnabledMenuLocateBottom;
				enableAlignMiddle = activeAsDesignWindow.IsEnabledMenuLocateMiddle;
				enableAlignVerticalEven = activeAsDesignWindow.IsEnabledMenuLocateVEven;

				enableGroup = activeAsDesignWindow.IsEnabledMenuGroup;
				enableUngroup = activeAsDesignWindow.IsEnabledMenuUngroup;
				enableRegroup = activeAsDesignWindow.IsEnabledMenuRegroup;

				enableBringMostForward = activeAsDesignWindow.IsEnabledMenuBringToMostForward;
				enableBringMostBack = activeAsDesignWindow.IsEnabledMenuBringToMostBack;
				enableBringForward = activeAsDesignWindow.IsEnabledMenuBringToForward;
				enableBringBack = activeAsDesignWindow.IsEnabledMenuBringToBack;
				enableChangeObject = activeAsDesignWindow.IsEnabledMenuChangeObjectType;
			}
		}
		toolStripMenuItemUndo.Enabled = enableUndo;
		toolStripButtonUndo.Enabled = enableUndo;
		toolStripMenuItemRedo.Enabled = enableRedo;
		toolStripButtonRedo.Enabled = enableRedo;
		toolStripMenuItemCut.Enabled = enableCut;
		toolStripButtonCut.Enabled = enableCut;
		toolStripMenuItemCopy.Enabled = enableCopy;
		toolStripButtonCopy.Enabled = enableCopy;
		toolStripMenuItemPaste.Enabled = enablePaste;
		toolStripButtonPaste.Enabled = enablePaste;
		// Delete has only a menu item here, with no toolbar button to update.
		toolStripMenuItemDelete.Enabled = enableDelete;

		toolStripMenuItemRotate.Enabled = enableRotate;
		toolStripButtonRotate.Enabled = enableRotate;
		toolStripMenuItemAlignLeft.Enabled = enableAlignLeft;
		toolStripButtonAlignLeft.Enabled = enableAlignLeft;
		toolStripMenuItemAlignRight.Enabled = enableAlignRight;
		toolStripButtonAlignRight.Enabled = enableAlignRight;
		toolStripMenuItemAlignCenter.Enabled = enableAlignCenter;
		toolStripButtonAlignCenter.Enabled = enableAlignCenter;
		toolStripMenuItemAlignEvenHorizontal.Enabled = enableAlignHorizontalEven;
		toolStripButtonAlignHorizontalEven.Enabled = enableAlignHorizontalEven;
		toolStripMenuItemAlignTop.Enabled = enableAlignTop;
		toolStripButtonAlignTop.Enabled = enableAlignTop;
		toolStripMenuItemAlignBottom.Enabled = enableAlignBottom;
		toolStripButtonAlignBottom.Enabled = enableAlignBottom;
		toolStripMenuItemAlignMiddle.Enabled = enableAlignMiddle;
		toolStripButtonAlignMiddle.Enabled = enableAlignMiddle;
		toolStripMenuItemAlignEvenVertical.Enabled = enableAlignVerticalEven;
		toolStripButtonAlignVerticalEven.Enabled = enableAlignVerticalEven;


		// Grouping and stacking order are menu-only commands.
		toolStripMenuItemGroup.Enabled = enableGroup;
		toolStripMenuItemUngroup.Enabled = enableUngroup;
		toolStripMenuItemRegroup.Enabled = enableRegroup;

		toolStripMenuItemBringToMostForward.Enabled = enableBringMostForward;
		toolStripMenuItemBringToMostBack.Enabled = enableBringMostBack;
		toolStripMenuItemBringToForward.Enabled = enableBringForward;
		toolStripMenuItemBringToBack.Enabled = enableBringBack;
		toolStripMenuItemChangeObjectType.Enabled = enableChangeObject;
	}

	/// <summary>
	/// Shows the base point of the selected items in the configured unit of length and updates the
	/// unit labels. It needs the layout's printer info for the conversion from dots.
	/// </summary>
	public void UpdatePositionTool()
	{
		bool enable;
		DalleTro.Elements.Layout layout;
		DalleTro.Elements.LayoutSettings settings;
		PrinterInfo info;
		Point position;
		{
			var active = this.ActiveMdiChild as LayoutDesignWindow;
			if(active == null) {
				enable = false;
				// The pair of Int32.MinValue is the "no position" marker that the check below
				// turns into empty text boxes.
				position = new Point(Int32.MinValue, Int32.MinValue);
				layout = null;
			}
			else {
				enable = active.IsEnabledToolPosition;
				position = active.GetSelectedItemsBasePointDot(true);
				layout = active.LayoutObject;
			}
		}
		// A null anywhere in the window, layout, settings, printer info chain leaves info null,
		// which also clears the text boxes.
		settings = (layout == null ? null : layout.Settings);
		info = (settings == null ? null : settings.PrinterInfo);

		toolStripTextBoxPositionX.Enabled = enable;
		toolStripTextBoxPositionY.Enabled = enable;

		var measureType = LibraryConfiguration.Default.UnitOfLength;

		// Both coordinates must equal Int32.MinValue to count as no position; a point with only
		// one coordinate at that value is still converted and shown.
		if(((position.X == Int32.MinValue) && (position.Y == Int32.MinValue)) ||
				(info == null))
		{
			toolStripTextBoxPositionX.Text = String.Empty;
			toolStripTextBoxPositionY.Text = String.Empty;
		}
		else {
			var basicInfo = info.BasicInfo;
			// The number of decimal places depends on the unit, so each unit rounds to its own
			// precision.
			var decimalDigits = DalleTro.Elements.LayoutSettings.GetDecimalPlacesOfCoordinate(measureType);
			PointF posValue;
			switch(measureType)
			{
			// Dot shows the raw dot values. Any unknown unit falls back to millimetres.
			case MeasureTypes.Dot:
				// Dot needs no conversion because position is already in dots; Point converts
				// implicitly to PointF.
				posValue = position;
				break;
			case MeasureTypes.Mm:
				posValue = basicInfo.DotToMm(position);
				break;
			case MeasureTypes.Inch:
				posValue = basicInfo.DotToInch(position);
				break;
			default:
				posValue = basicInfo.DotToMm(position);
				break;
			}

			// AwayFromZero rounds midpoints up in magnitude: with 2 digits, 12.345 becomes 12.35
			// (banker's rounding would give 12.34) and -12.345 becomes -12.35.
			var valueNumX = Math.Round((decimal)posValue.X, decimalDigits, MidpointRounding.AwayFromZero);
			var valueNumY = Math.Round((decimal)posValue.Y, decimalDigits, MidpointRounding.AwayFromZero);
			// Invariant culture keeps the decimal separator a period whatever the user's locale.
			toolStripTextBoxPositionX.Text = valueNumX.ToString(System.Globalization.CultureInfo.InvariantCulture);
			toolStripTextBoxPositionY.Text = valueNumY.ToString(System.Globalization.CultureInfo.InvariantCulture);

			// Re-selects the text of a focused box so the refreshed value stays fully selected.
			if(toolStripTextBoxPositionX.Focused) {
				toolStripTextBoxPositionX.SelectAll();
			}
			if(toolStripTextBoxPositionY.Focused) {
				toolStripTextBoxPositionY.SelectAll();
			}
		}

		// Unit labels are set even when the coordinates are blank, so they always match the
		// current unit setting.
		var unit = DalleTro.Elements.LayoutSettings.GetUnitStringOfLength(measureType);
		toolStripLabelPositionXUnit.Text = unit;
		toolStripLabelPositionYUnit.Text = unit;
	}

	/// <summary>
	/// Fills the font name, height and width combo boxes from the fonts of the selected fields.
	/// Mixed values leave a combo box without a single current value, and mixed printer fonts
	/// disable height and width editing.
	/// </summary>
	public void UpdateFontTool()
	{
		// Rebuilding the items and text would otherwise raise SelectedIndexChanged and run the
		// handlers against the selection; the finally block reattaches them even if an exception
		// is thrown.
		toolStripComboBoxFont.SelectedIndexChanged -= this.toolStripComboBoxFont_SelectedIndexChanged;
		toolStripComboBoxFontHeight.SelectedIndexChanged -= this.toolStripComboBoxFontHeight_SelectedIndexChanged;
		toolStripComboBoxFontWidth.SelectedIndexChanged -= this.toolStripComboBoxFontWidth_SelectedIndexChanged;

		try {
			// Without a design window the list is empty, which disables and clears all three combo
			// boxes below.
			IList<LayoutItemField> fields; {
				var software = (this.ActiveMdiChild as LayoutDesignWindow);
				if(software == null) {
					fields = new List<LayoutItemField>();
				}
				else {
					fields = software.GetSelectedFieldsHavingFont();
				}
			}
			bool enableFontName, enableHeight, enableWidth; {
				// Font name starts enabled whenever at least one field is selected; height and
				// width can still be narrowed by the loop.
				var enable = (fields.Count > 0);
				enableFontName = enable;
				enableHeight = enable;
				enableWidth = enable;
			}
			var printerFonts = new List<int>();
			var windowsFontNames = new List<string>();
			var fontNames = new List<string>();
			var heights = new List<decimal>();
			var widths = new List<decimal>();
			foreach(var field in fields) {
				// A barcode whose OCR printer font number is enabled contributes only that font
				// number; its font type and sizes are not collected.
				var barcode = (field as LayoutItemBarcode);
				if((barcode != null) && !barcode.IsEnabledOCRPrinterFontNo) {
					barcode = null;
				}
				if(barcode == null) {
					switch(field.FontType) {
					case FontTypes.PrinterFont:
						var fontNo = field.PrinterFontNo;
						if(!printerFonts.Contains(fontNo)) {
							printerFonts.Add(fontNo);
						}
						break;
					case FontTypes.WindowsFont:
						var fontName = field.FontName;
						if(!String.IsNullOrEmpty(fontName) &&
							!windowsFontNames.Contains(fontName))
						{
							windowsFontNames.Add(fontName);
						}
						break;
					}
					decimal height, width;
					// Sizes are read in the unit the toolbar shows: PtTimes for FITool and
					// BarlabeTempoTool, Pt or PtTimes for ELabeDesigner depending on UsePt, and Pt
					// for everything else.
					switch(SylaRio.Properties.Settings.Default.ToolType)
					{
					case ToolTypes.FITool:
					case ToolTypes.BarlabeTempoTool:
						height = field.FontHeightPtTimes;
						width = field.FontWidthPtTimes;
						break;
					case ToolTypes.ELabeDesigner:
						if(this.UsePt) {
							height = field.FontHeightPt;
							width = field.FontWidthPt;
						}
						else {
							height = field.FontHeightPtTimes;
							width = field.FontWidthPtTimes;
						}
						break;
					case ToolTypes.SylaRio:
					default:
						height = field.FontHeightPt;
						width = field.FontWidthPt;
						break;
					}
					// Only distinct values are kept, so a count of exactly one later means every
					// field shares that size.
					if(!heights.Contains(height)) {
						heights.Add(height);
					}
					if(!widths.Contains(width)) {
						widths.Add(width);
					}
				}
				else {
					printerFonts.Add(barcode.OCRPrinterFontNo);
				}
				{
					// The display font name is collected for every field, OCR barcodes included.
					var fontName = field.FontNameForGui;
					if(!String.IsNullOrEmpty(fontName) &&
						!fontNames.Contains(fontName))
					{
						fontNames.Add(fontName);
					}
				}
				// Height and width stay enabled only if every selected field allows them.
				enableHeight = enableHeight && field.IsEnabledFontHeightPt;
				enableWidth = enableWidth && field.IsEnabledFontWidthPt;
			}
			bool enableFontNameSub; {
				if(printerFonts.Count > 0) {
					// Height and width are editable with printer fonts only when exactly one
					// printer font and no Windows font is present. Fields using printer fonts 3
					// and 3 give [3] and true; printer font 3 plus a Windows font gives false;
					// only Windows fonts give true.
					enableFontNameSub = ((windowsFontNames.Count <= 0) && (printerFonts.Count == 1));
				}
				else {
					enableFontNameSub = (fields.Count > 0);
				}
			}
			// Both conditions must hold: every field allows the size, and the font mix permits
			// editing.
			enableHeight = (!enableHeight ? false : enableFontNameSub);
			enableWidth = (!enableWidth ? false : enableFontNameSub);

			toolStripComboBoxFont.Enabled = enableFontName;
			toolStripComboBoxFontHeight.Enabled = enableHeight;
			toolStripComboBoxFontWidth.Enabled = enableWidth;
			{
				// The helper receives the selected fields as plain objects.
				var selected = new List<object>();
				foreach(var field in fields) {
					selected.Add(field);
				}

				if(enableFontName) {
					object value;
					// A single shared name becomes the current value; mixed names pass null so no
					// one name is shown as current.
					if(fontNames.Count == 1) {
						value = fontNames[0];
					}
					else {
						value = null;
					}
					// The property name passed here and in the size calls below matches the unit
					// chosen in the loop, so the list and the current value use the same unit.
					ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFont, selected,
						"FontNameForGui", this.Site, value);
				}
				else {
					// A disabled combo is emptied so no stale name or size remains from an earlier
					// selection.
					this.toolStripComboBoxFont.Items.Clear();
					this.toolStripComboBoxFont.SelectedItem = null;
					this.toolStripComboBoxFont.Text = String.Empty;
				}

				if(enableHeight) {
					object value;
					if(heights.Count == 1) {
						value = heights[0];
					}
					else {
						value = null;
					}
					// Same unit choice as in the collecting loop; changing one switch without the
					// other would mix Pt and PtTimes values.
					switch(SylaRio.Properties.Settings.Default.ToolType)
					{
					case ToolTypes.FITool:
					case ToolTypes.BarlabeTempoTool:
						ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontHeight, selected,
							"FontHeightPtTimes", this.Site, value, true);
						break;
					case ToolTypes.ELabeDesigner:
						if(this.UsePt) {
							ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontHeight, selected,
								"FontHeightPt", this.Site, value, true);
						}
						else {
							ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontHeight, selected,
								"FontHeightPtTimes", this.Site, value, true);
						}
						break;
					case ToolTypes.SylaRio:
					default:
						ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontHeight, selected,
							"FontHeightPt", this.Site, value, true);
						break;
					}
				}
				else {
					this.toolStripComboBoxFontHeight.Items.Clear();
					this.toolStripComboBoxFontHeight.SelectedItem = null;
					this.toolStripComboBoxFontHeight.Text = String.Empty;
				}

				if(enableWidth) {
					object value;
					if(widths.Count == 1) {
						value = widths[0];
					}
					else {
						value = null;
					}
					switch(SylaRio.Properties.Settings.Default.ToolType)
					{
					case ToolTypes.FITool:
					case ToolTypes.BarlabeTempoTool:
						ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontWidth, selected,
							"FontWidthPtTimes", this.Site, value, true);
						break;
					case ToolTypes.ELabeDesigner:
						if(this.UsePt) {
							ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontWidth, selected,
								"FontWidthPt", this.Site, value, true);
						}
						else {
							ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontWidth, selected,
								"FontWidthPtTimes", this.Site, value, true);
						}
						break;
					case ToolTypes.SylaRio:
					default:
						ComboBoxListHelper.CreateItemComboBoxProperty(this.toolStripComboBoxFontWidth, selected,
							"FontWidthPt", this.Site, value, true);
						break;
					}
				}
				else {
					this.toolStripComboBoxFontWidth.Items.Clear();
					this.toolStripComboBoxFontWidth.SelectedItem = null;
					this.toolStripComboBoxFontWidth.Text = String.Empty;
				}
				
				// Unit labels come from the first field only; the other fields are assumed to use
				// the same unit texts.
				if(fields.Count > 0) {
					switch(SylaRio.Properties.Settings.Default.ToolType)
					{
					case ToolTypes.FITool:
					case ToolTypes.BarlabeTempoTool:
						this.toolStripLabelFontHeightUnit.Text = fields[0].FontSizeUnitPtTimes;
						this.toolStripLabelFontWidthUnit.Text = fields[0].FontSizeUnitPtTimes;
						break;
					case ToolTypes.ELabeDesigner:
						if(this.UsePt) {
							this.toolStripLabelFontHeightUnit.Text = fields[0].FontSizeUnitPt;
							this.toolStripLabelFontWidthUnit.Text = fields[0].FontSizeUnitPt;
						}
						else {
							this.toolStripLabelFontHeightUnit.Text = fields[0].FontSizeUnitPtTimes;
							this.toolStripLabelFontWidthUnit.Text = fields[0].FontSizeUnitPtTimes;
						}
						break;
					case ToolTypes.SylaRio:
					default:
						this.toolStripLabelFontHeightUnit.Text = fields[0].FontSizeUnitPt;
						this.toolStripLabelFontWidthUnit.Text = fields[0].FontSizeUnitPt;
						break;
					}
				}
				else {
					// With nothing selected only ELabeDesigner updates the labels, from the
					// printer font unit menu items; other tool types keep the previous label text.
					if(SylaRio.Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner) {
						if(this.UsePt) {
							this.toolStripLabelFontHeightUnit.Text
								= this.toolStripMenuItemPrinterFontUnitPoint.Text;
							this.toolStripLabelFontWidthUnit.Text
								= this.toolStripMenuItemPrinterFontUnitPoint.Text;
						}
						else {
							this.toolStripLabelFontHeightUnit.Text
								= this.toolStripMenuItemPrinterFontUnitMagnification.Text;
							this.toolStripLabelFontWidthUnit.Text
								= this.toolStripMenuItemPrinterFontUnitMagnification.Text;
						}
					}
				}
			}
		}
		finally {
			// Reattached in the same order they were removed, leaving exactly one subscription per
			// combo box.
			toolStripComboBoxFont.SelectedIndexChanged += this.toolStripComboBoxFont_SelectedIndexChanged;
			toolStripComboBoxFontHeight.SelectedIndexChanged += this.toolStripComboBoxFontHeight_SelectedIndexChanged;
			toolStripComboBoxFontWidth.SelectedIndexChanged += this.toolStripComboBoxFontWidth_SelectedIndexChanged;
		}
	}
}
}
