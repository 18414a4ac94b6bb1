/*
 * Recomputes the enabled, checked and visible state of the main form's toolbar buttons and menu
 * items from the active layout design window, the open project, its device information and
 * application settings. Each update method reads its inputs fresh, folds them into local boolean
 * flags and only then writes those flags to the controls. The alignment buttons' Tag values
 * persist between calls and record which icon set, vertical or horizontal, is currently shown.
 * When the active MDI child is not a LayoutDesignWindow, the methods fall back to disabled states
 * or to static device-wide defaults rather than failing. No method here needs another to be called
 * before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;

using Microsoft.Win32;

using WeifenLuo.WinFormsUI.Docking;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace SylaRio
{
	/// <summary>
	/// アプリケーションのメインフレーム。
	/// </summary>
	public partial class MdiMainFrame
		: Form, IProgress
	{
		#region other

		/// <summary>
		/// 面、位置調整ツールバーの表示内容を更新します。
		/// </summary>
		public void UpdateFaceAndAlignmentTool()
		{
			// A null or non-layout active child yields empty lists, so both loops below run zero
			// times and every flag stays false, leaving all face and alignment buttons disabled,
			// unchecked and using horizontal icons.
			IList<LayoutItem> layoutItems;
			IList<LayoutItemField> fields;
			var window = ActiveMdiChild as LayoutDesignWindow;
			if (window == null)
			{
				layoutItems = new List<LayoutItem>();
				fields = new List<LayoutItemField>();
			}
			else
			{
				layoutItems = window.GetSelectedLayoutItems();
				fields = window.GetSelectedFieldsHavingFont();
			}

			// Graphics are gathered only when they support at least one alignment direction;
			// graphics without alignment do not affect the alignment buttons at all.
			var graphics = new List<LayoutItemGraphic>();
			foreach (var layoutItem in layoutItems)
			{
				var graphic = layoutItem as LayoutItemGraphic;
				if (graphic != null)
				{
					if (graphic.IsEnabledHorizontalAlignment || graphic.IsEnabledVerticalAlignment)
					{
						graphics.Add(graphic);
					}
				}
			}

			// Font-style flags depend on fields only, while alignment flags also count graphics.
			// Each flag starts true only if there is something to act on and is then ANDed per
			// item, so it ends true only when every item agrees. Example: with two fields, one
			// bold and one not, bold stays true after the first field and becomes false after the
			// second, leaving Bold unchecked.
			var available = (fields.Count > 0);
			var availableAlignment = (fields.Count + graphics.Count > 0);
			var availableBold = available;
			var availableItalic = available;
			var availableUnderline = available;
			var availableJustifyLeft = availableAlignment;
			var availableJustifyHorizontalCenter = availableAlignment;
			var availableJustifyRight = availableAlignment;
			var availableJustifyEven = availableAlignment;
			var availableJustifyTop = availableAlignment;
			var availableJustifyVerticalCenter = availableAlignment;
			var availableJustifyBottom = availableAlignment;
			var bold = available;
			var italic = available;
			var underline = available;
			// Stays true only when there is at least one field and every field is vertical;
			// graphics never clear it. It chooses the icon set, not availability.
			var vertical = available;
			// These start false and are only ever set to true, recording whether any vertical or
			// any horizontal item was seen, so the mixed-direction check below can fire.
			var fontHorizontal = false;
			var fontVertical = false;
			var justifyLeft = availableAlignment;
			var justifyHorizontalCenter = availableAlignment;
			var justifyRight = availableAlignment;
			var justifyEven = availableAlignment;
			var justifyTop = availableAlignment;
			var justifyVerticalCenter = availableAlignment;
			var justifyBottom = availableAlignment;
			foreach (var field in fields)
			{
				if (field.FontVertical)
				{
					fontVertical = true;
				}
				else
				{
					fontHorizontal = true;
				}

				availableBold = (availableBold && field.IsEnabledBold);
				bold = (bold && field.Bold);
				availableItalic = (availableItalic && field.IsEnabledItalic);
				italic = (italic && field.Italic);
				availableUnderline = (availableUnderline && field.IsEnabledUnderline);
				underline = (underline && field.Underline);
				vertical = (vertical && field.FontVertical);

				// A horizontal button needs both the field's general horizontal-alignment
				// capability and that button's own GUI capability. Its checked flag also needs the
				// field's current alignment to equal that button's value.
				var availableFieldHorizontalAlignment = field.IsEnabledHorizontalAlignment;
				availableJustifyLeft = (availableJustifyLeft && availableFieldHorizontalAlignment && field.IsEnabledHorizontalAlignmentForGuiLeft);
				availableJustifyHorizontalCenter = (availableJustifyHorizontalCenter && availableFieldHorizontalAlignment && field.IsEnabledHorizontalAlignmentForGuiCenter);
				availableJustifyRight = (availableJustifyRight && availableFieldHorizontalAlignment && field.IsEnabledHorizontalAlignmentForGuiRight);
				availableJustifyEven = (availableJustifyEven && availableFieldHorizontalAlignment && field.IsEnabledHorizontalAlignmentForGuiEven);
				var fieldHorizontalAlignment = field.HorizontalAlignment;
				justifyLeft = (justifyLeft && availableFieldHorizontalAlignment && fieldHorizontalAlignment == HorizontalAlignmentTypes.Left);
				justifyHorizontalCenter = (justifyHorizontalCenter && availableFieldHorizontalAlignment && fieldHorizontalAlignment == HorizontalAlignmentTypes.Center);
				justifyRight = (justifyRight && availableFieldHorizontalAlignment && fieldHorizontalAlignment == HorizontalAlignmentTypes.Right);
				justifyEven = (justifyEven && availableFieldHorizontalAlignment && fieldHorizontalAlignment == HorizontalAlignmentTypes.Even);

				// Vertical buttons, unlike horizontal ones, have no per-button capability; the
				// field's general vertical-alignment capability gates all three together.
				var availableFieldVerticalAlignment = field.IsEnabledVerticalAlignment;
				availableJustifyTop = (availableJustifyTop && availableFieldVerticalAlignment);
				availableJustifyVerticalCenter = (availableJustifyVerticalCenter && availableFieldVerticalAlignment);
				availableJustifyBottom = (availableJustifyBottom && availableFieldVerticalAlignment);
				var fieldVerticalAlignment = field.VerticalAlignment;
				justifyTop = (justifyTop && availableFieldVerticalAlignment && fieldVerticalAlignment == VerticalAlignmentTypes.Top);
				justifyVerticalCenter = (justifyVerticalCenter && availableFieldVerticalAlignment && fieldVerticalAlignment == VerticalAlignmentTypes.Middle);
				justifyBottom = (justifyBottom && availableFieldVerticalAlignment && fieldVerticalAlignment == VerticalAlignmentTypes.Bottom);
			}

			// Every graphic counts as horizontal writing for the mix check, and any selected
			// graphic disables Even. Even can therefore never show as checked while a graphic is
			// selected, because Checked below also requires availability.
			foreach (var graphic in graphics)
			{
				fontHorizontal = true;

				var availableGraphicHorizontalAlignment = graphic.IsEnabledHorizontalAlignment;
				availableJustifyLeft = (availableJustifyLeft && availableGraphicHorizontalAlignment);
				availableJustifyHorizontalCenter = (availableJustifyHorizontalCenter && availableGraphicHorizontalAlignment);
				availableJustifyRight = (availableJustifyRight && availableGraphicHorizontalAlignment);
				availableJustifyEven = false;
				var graphicHorizontalAlignment = graphic.HorizontalAlignment;
				justifyLeft = (justifyLeft && availableGraphicHorizontalAlignment && graphicHorizontalAlignment == HorizontalAlignmentTypes.Left);
				justifyHorizontalCenter = (justifyHorizontalCenter && availableGraphicHorizontalAlignment && graphicHorizontalAlignment == HorizontalAlignmentTypes.Center);
				justifyRight = (justifyRight && availableGraphicHorizontalAlignment && graphicHorizontalAlignment == HorizontalAlignmentTypes.Right);
				justifyEven = (justifyEven && availableGraphicHorizontalAlignment && graphicHorizontalAlignment == HorizontalAlignmentTypes.Even);

				var availableGraphicVerticalAlignment = graphic.IsEnabledVerticalAlignment;
				availableJustifyTop = (availableJustifyTop && availableGraphicVerticalAlignment);
				availableJustifyVerticalCenter = (availableJustifyVerticalCenter && availableGraphicVerticalAlignment);
				availableJustifyBottom = (availableJustifyBottom && availableGraphicVerticalAlignment);
				var graphicVerticalAlignment = graphic.VerticalAlignment;
				justifyTop = (justifyTop && availableGraphicVerticalAlignment && graphicVerticalAlignment == VerticalAlignmentTypes.Top);
				justifyVerticalCenter = (justifyVerticalCenter && availableGraphicVerticalAlignment && graphicVerticalAlignment == VerticalAlignmentTypes.Middle);
				justifyBottom = (justifyBottom && availableGraphicVerticalAlignment && graphicVerticalAlignment == VerticalAlignmentTypes.Bottom);
			}

			// 縦書きと横書きが混在する場合は位置合わせを使用しない
			if (fontHorizontal)
			{
				// Only availability flags are cleared here, but Checked is computed later as
				// availability AND state, so every alignment button also ends unchecked. Example:
				// one vertical field plus one graphic gives fontVertical and fontHorizontal both
				// true, which disables all seven buttons while vertical is still true.
				if (fontVertical)
				{
					availableJustifyLeft = false;
					availableJustifyHorizontalCenter = false;
					availableJustifyRight = false;
					availableJustifyEven = false;
					availableJustifyTop = false;
					availableJustifyVerticalCenter = false;
					availableJustifyBottom = false;
				}
			}

			// The try/finally makes ResumeLayout run even if a resource load or assignment throws,
			// so the tool strip is never left with layout suspended.
			toolStripFaceAndJustification.SuspendLayout();
			try
			{
				// アイコンステータス変化監視タグがなければ作成し、方向は横書き状態に設定する。
				if (!(toolStripButtonJustifyLeft.Tag is bool))
				{
					// A Tag of true means the vertical icons are showing. Normalizing a missing or
					// non-bool Tag lets the unboxing casts below work, since unboxing null or
					// another type to bool would throw.
					toolStripButtonJustifyLeft.Tag = false;
				}
				if (!(toolStripButtonJustifyHorizontalCenter.Tag is bool))
				{
					toolStripButtonJustifyHorizontalCenter.Tag = false;
				}
				if (!(toolStripButtonJustifyRight.Tag is bool))
				{
					toolStripButtonJustifyRight.Tag = false;
				}
				if (!(toolStripButtonJustifyEven.Tag is bool))
				{
					toolStripButtonJustifyEven.Tag = false;
				}
				if (!(toolStripButtonJustifyTop.Tag is bool))
				{
					toolStripButtonJustifyTop.Tag = false;
				}
				if (!(toolStripButtonJustifyVerticalCenter.Tag is bool))
				{
					toolStripButtonJustifyVerticalCenter.Tag = false;
				}
				if (!(toolStripButtonJustifyBottom.Tag is bool))
				{
					toolStripButtonJustifyBottom.Tag = false;
				}

				// 縦書きフィールド選択時は縦書き位置合わせアイコンを使用する
				if (vertical)
				{
					// 方向が横書きなら縦書きに切り替える
					if (!(bool)toolStripButtonJustifyLeft.Tag)
					{
						// Image and tooltip are reassigned only when the Tag says the other set is
						// shown, so repeated calls with an unchanged selection do not touch the
						// controls. The Tag is updated in the same block to stay in step with the
						// image.
						toolStripButtonJustifyLeft.Image = Properties.Resources.ToolAlignmentLeftV;
						toolStripButtonJustifyLeft.ToolTipText = mToolTipJustifyLeftV;
						toolStripButtonJustifyLeft.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyHorizontalCenter.Tag)
					{
						toolStripButtonJustifyHorizontalCenter.Image = Properties.Resources.ToolAlignmentCenterV;
						toolStripButtonJustifyHorizontalCenter.ToolTipText = mToolTipJustifyHorizontalCenterV;
						toolStripButtonJustifyHorizontalCenter.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyRight.Tag)
					{
						toolStripButtonJustifyRight.Image = Properties.Resources.ToolAlignmentRightV;
						toolStripButtonJustifyRight.ToolTipText = mToolTipJustifyRightV;
						toolStripButtonJustifyRight.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyEven.Tag)
					{
						toolStripButtonJustifyEven.Image = Properties.Resources.ToolAlignmentEvenV;
						toolStripButtonJustifyEven.ToolTipText = mToolTipJustifyEvenV;
						toolStripButtonJustifyEven.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyTop.Tag)
					{
						toolStripButtonJustifyTop.Image = Properties.Resources.ToolAlignmentTopV;
						toolStripButtonJustifyTop.ToolTipText = mToolTipJustifyTopV;
						toolStripButtonJustifyTop.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyVerticalCenter.Tag)
					{
						toolStripButtonJustifyVerticalCenter.Image = Properties.Resources.ToolAlignmentMiddleV;
						toolStripButtonJustifyVerticalCenter.ToolTipText = mToolTipJustifyMiddleV;
						toolStripButtonJustifyVerticalCenter.Tag = true;
					}
					if (!(bool)toolStripButtonJustifyBottom.Tag)
					{
						toolStripButtonJustifyBottom.Image = Properties.Resources.ToolAlignmentBottomV;
						toolStripButtonJustifyBottom.ToolTipText = mToolTipJustifyBottomV;
						toolStripButtonJustifyBottom.Tag = true;
					}
				}
				// 縦書きフィールド選択時以外
				else
				{
					// 方向が縦書きなら横書きに切り替える
					if ((bool)toolStripButtonJustifyLeft.Tag)
					{
						// This branch is reached when there are no fields or when at least one
						// field is horizontal, so those selections restore the horizontal icons
						// and tooltips.
						toolStripButtonJustifyLeft.Image = Properties.Resources.ToolAlignmentLeft;
						toolStripButtonJustifyLeft.ToolTipText = mToolTipJustifyLeft;
						toolStripButtonJustifyLeft.Tag = false;
					}
					if ((bool)toolStripButtonJustifyHorizontalCenter.Tag)
					{
						toolStripButtonJustifyHorizontalCenter.Image = Properties.Resources.ToolAlignmentCenter;
						toolStripButtonJustifyHorizontalCenter.ToolTipText = mToolTipJustifyHorizontalCenter;
						toolStripButtonJustifyHorizontalCenter.Tag = false;
					}
					if ((bool)toolStripButtonJustifyRight.Tag)
					{
						toolStripButtonJustifyRight.Image = Properties.Resources.ToolAlignmentRight;
						toolStripButtonJustifyRight.ToolTipText = mToolTipJustifyRight;
						toolStripButtonJustifyRight.Tag = false;
					}
					if ((bool)toolStripButtonJustifyEven.Tag)
					{
						toolStripButtonJustifyEven.Image = Properties.Resources.ToolAlignmentEven;
						toolStripButtonJustifyEven.ToolTipText = mToolTipJustifyEven;
						toolStripButtonJustifyEven.Tag = false;
					}
					if ((bool)toolStripButtonJustifyTop.Tag)
					{
						toolStripButtonJustifyTop.Image = Properties.Resources.ToolAlignmentTop;
						toolStripButtonJustifyTop.ToolTipText = mToolTipJustifyTop;
						toolStripButtonJustifyTop.Tag = false;
					}
					if ((bool)toolStripButtonJustifyVerticalCenter.Tag)
					{
						toolStripButtonJustifyVerticalCenter.Image = Properties.Resources.ToolAlignmentMiddle;
						toolStripButtonJustifyVerticalCenter.ToolTipText = mToolTipJustifyMiddle;
						toolStripButtonJustifyVerticalCenter.Tag = false;
					}
					if ((bool)toolStripButtonJustifyBottom.Tag)
					{
						toolStripButtonJustifyBottom.Image = Properties.Resources.ToolAlignmentBottom;
						toolStripButtonJustifyBottom.ToolTipText = mToolTipJustifyBottom;
						toolStripButtonJustifyBottom.Tag = false;
					}
				}
			}
			finally
			{
				toolStripFaceAndJustification.ResumeLayout();
			}

			// Enabled and Checked are set after layout resumes because they do not change the icon
			// set. They are applied on every call, unlike the Tag-guarded icon swaps.
			toolStripButtonBold.Enabled = availableBold;
			toolStripButtonItalic.Enabled = availableItalic;
			toolStripButtonUnderline.Enabled = availableUnderline;

			toolStripButtonJustifyLeft.Enabled = availableJustifyLeft;
			toolStripButtonJustifyHorizontalCenter.Enabled = availableJustifyHorizontalCenter;
			toolStripButtonJustifyRight.Enabled = availableJustifyRight;
			toolStripButtonJustifyEven.Enabled = availableJustifyEven;
			toolStripButtonJustifyTop.Enabled = availableJustifyTop;
			toolStripButtonJustifyVerticalCenter.Enabled = availableJustifyVerticalCenter;
			toolStripButtonJustifyBottom.Enabled = availableJustifyBottom;

			// The style buttons' checked state is not ANDed with availability the way alignment
			// is, so Bold can show as checked while disabled if every field is bold but one does
			// not allow bold.
			toolStripButtonBold.Checked = bold;
			toolStripButtonItalic.Checked = italic;
			toolStripButtonUnderline.Checked = underline;

			// ANDing with availability means a disabled alignment button is never shown as
			// checked, including after the mixed-direction clearing above.
			toolStripButtonJustifyLeft.Checked = (availableJustifyLeft && justifyLeft);
			toolStripButtonJustifyHorizontalCenter.Checked = (availableJustifyHorizontalCenter && justifyHorizontalCenter);
			toolStripButtonJustifyRight.Checked = (availableJustifyRight && justifyRight);
			toolStripButtonJustifyEven.Checked = (availableJustifyEven && justifyEven);
			toolStripButtonJustifyTop.Checked = (availableJustifyTop && justifyTop);
			toolStripButtonJustifyVerticalCenter.Checked = (availableJustifyVerticalCenter && justifyVerticalCenter);
			toolStripButtonJustifyBottom.Checked = (availableJustifyBottom && justifyBottom);
		}

		/// <summary>
		/// 表示メニューの表示内容を更新します。
		/// </summary>
		public void UpdateViewMenu()
		{
			// ツールバー、ウィンドウ、ステータスバー
			toolStripMenuItemToolbarStandard.Checked = toolStripStandard.Visible;
			toolStripMenuItemToolbarFaceAndAlignment.Checked = toolStripFaceAndJustification.Visible;
			toolStripMenuItemToolbarAdjustment.Checked = toolStripPosition.Visible;
			toolStripMenuItemToolbarLayoutView.Checked = toolStripLayoutView.Visible;
			toolStripMenuItemToolbarFont.Checked = toolStripFont.Visible;
			toolStripMenuItemToolbarLayoutObject.Checked = toolStripLayoutObject.Visible;
			// A docking window counts as shown in every dock state except Unknown and Hidden, so
			// floating and auto-hide states leave the menu item checked.
			toolStripMenuItemProjectWindow.Checked = (mProjectWindow.DockState != DockState.Unknown && mProjectWindow.DockState != DockState.Hidden);
			toolStripMenuItemDataWindow.Checked = (mPropertyDataWindow.DockState != DockState.Unknown && mPropertyDataWindow.DockState != DockState.Hidden);
			toolStripMenuItemStatusBar.Checked = statusStrip.Visible;

			// 用紙回転、ズーム
			var available = false;
			// Rotation, grid and zoom controls are enabled only for windows whose FormTheme is
			// Layout, HeadLabel or TailLabel. No window or any other theme leaves all of these
			// flags false, and the empty branch below keeps those defaults.
			var checkSheetRotation0 = false;
			var checkSheetRotation90 = false;
			var checkSheetRotation180 = false;
			var checkSheetRotation270 = false;
			var checkGrid = false;
			var checkZoomNormal = false;
			var checkZoomAdjust = false;
			var window = ActiveMdiChild as LayoutDesignWindow;
			if (window == null)
			{
			}
			else if (window.FormTheme == LayoutDesignWindow.FormThemeTypes.Layout
				|| window.FormTheme == LayoutDesignWindow.FormThemeTypes.HeadLabel
				|| window.FormTheme == LayoutDesignWindow.FormThemeTypes.TailLabel)
			{
				available = true;
				var sheetRotation = window.SheetRotation;
				checkSheetRotation0 = (sheetRotation == SheetRotationTypes.Rotation0);
				checkSheetRotation90 = (sheetRotation == SheetRotationTypes.Rotation90);
				checkSheetRotation180 = (sheetRotation == SheetRotationTypes.Rotation180);
				checkSheetRotation270 = (sheetRotation == SheetRotationTypes.Rotation270);
				// The grid check comes from an application-wide setting rather than from the
				// window, so every layout window shares one grid state.
				checkGrid = SylaRio.Properties.Settings.Default.DisplayGrid;
				// Normal zoom is an exact equality test against 100.0 and is excluded in
				// Adjustment mode. A fitted view that happens to be at 100 shows only Adjust as
				// checked, and a rate of 99.99 checks neither.
				checkZoomNormal = ((window.ZoomRate == 100.0) && (window.ZoomType != LayoutDesignWindow.ZoomTypes.Adjustment));
				checkZoomAdjust = (window.ZoomType == LayoutDesignWindow.ZoomTypes.Adjustment);
			}

			// 寸法単位
			var unitOfLength = LibraryConfiguration.Default.UnitOfLength;
			// Units are read from library configuration regardless of the window. Exactly one unit
			// item is checked when the value is Mm, Dot or Inch, and none for any other value.
			var checkUnitMillimeter = (unitOfLength == MeasureTypes.Mm);
			var checkUnitDot = (unitOfLength == MeasureTypes.Dot);
			var checkUnitInch = (unitOfLength == MeasureTypes.Inch);

			// プリンタフォント単位
			var printerFontUnit = LibraryConfiguration.Default.PrinterFontUnit;
			// NotSet is resolved through UsePt for display only; the local variable changes, but
			// the configuration is not written back.
			if (printerFontUnit == PrinterFontUnit.NotSet)
			{
				if (UsePt)
				{
					printerFontUnit = PrinterFontUnit.Point;
				}
				else
				{
					printerFontUnit = PrinterFontUnit.Magnification;
				}
			}
			var checkPrinterFontUnitMultiplication = (printerFontUnit == PrinterFontUnit.Magnification);
			var checkPrinterFontUnitPoint = (printerFontUnit == PrinterFontUnit.Point);

			toolStripMenuItemSheetRotation0.Enabled = available;
			toolStripMenuItemSheetRotation90.Enabled = available;
			toolStripMenuItemSheetRotation180.Enabled = available;
			toolStripMenuItemSheetRotation270.Enabled = available;

			toolStripMenuItemGrid.Enabled = available;
			toolStripButtonGrid.Enabled = available;

			toolStripMenuItemZoomIn.Enabled = available;
			toolStripButtonZoomIn.Enabled = available;
			toolStripMenuItemZoomOut.Enabled = available;
			toolStripButtonZoomOut.Enabled = available;
			toolStripMenuItemZoomNormal.Enabled = available;
			toolStripButtonZoomNormal.Enabled = available;
			toolStripMenuItemZoomAdjust.Enabled = available;
			toolStripButtonZoomAdjust.Enabled = available;

			toolStripMenuItemSheetRotation0.Checked = checkSheetRotation0;
			toolStripMenuItemSheetRotation90.Checked = checkSheetRotation90;
			toolStripMenuItemSheetRotation180.Checked = checkSheetRotation180;
			toolStripMenuItemSheetRotation270.Checked = checkSheetRotation270;

			toolStripMenuItemCoordinateUnitMm.Checked = checkUnitMillimeter;
			toolStripMenuItemCoordinateUnitDot.Checked = checkUnitDot;
			toolStripMenuItemCoordinateUnitInch.Checked = checkUnitInch;
			toolStripMenuItemPrinterFontUnitMagnification.Checked = checkPrinterFontUnitMultiplication;
			toolStripMenuItemPrinterFontUnitPoint.Checked = checkPrinterFontUnitPoint;

			toolStripMenuItemGrid.Checked = checkGrid;
			toolStripButtonGrid.Checked = checkGrid;

			toolStripMenuItemZoomNormal.Checked = checkZoomNormal;
			toolStripButtonZoomNormal.Checked = checkZoomNormal;
			toolStripMenuItemZoomAdjust.Checked = checkZoomAdjust;
			toolStripButtonZoomAdjust.Checked = checkZoomAdjust;
		}

		/// <summary>
		/// ラベルオブジェクトメニューの表示内容を更新します。
		/// </summary>
		private void UpdateLayoutObjectMenu()
		{
			bool available;
			var window = ActiveMdiChild as LayoutDesignWindow;
			if (window == null)
			{
				available = false;
			}
			else
			{
				// These are the same three themes that enable the view controls in UpdateViewMenu.
				available = (
					(window.FormTheme == LayoutDesignWindow.FormThemeTypes.Layout)
					|| (window.FormTheme == LayoutDesignWindow.FormThemeTypes.HeadLabel)
					|| (window.FormTheme == LayoutDesignWindow.FormThemeTypes.TailLabel)
					);
			}

			// 挿入メニュー
			toolStripMenuItemInsert.Enabled = available;
			// The Insert menu is hidden as well as disabled when no layout-type window is active.
			toolStripMenuItemInsert.Visible = available;

			// ツールボタンバー
			foreach (ToolStripItem item in toolStripLayoutObject.Items)
			{
				// Every toolbar item is first set to the overall flag. The lines further down then
				// override Enabled for specific buttons with capability AND available, so none of
				// them can be enabled while available is false.
				item.Enabled = available;
			}

			var deviceInfo = (mProject == null) ? null : mProject.DeviceInfo;
			// Any missing link in the project, device info or input device info chain switches
			// every capability to the static DeviceInfo properties computed over enabled devices.
			var inputDeviceInfo = (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo;
			bool availableDateTime;
			bool availableSequence;
			bool availableGraphic;
			bool availableCommand;
			bool availableBarcodeWizard;
			if (mProject == null || deviceInfo == null || inputDeviceInfo == null)
			{
				availableDateTime = DeviceInfo.IsAvailableDateTimeOfEnabledDevices;
				availableSequence = DeviceInfo.IsAvailableSequenceOfEnabledDevices;
				availableGraphic = DeviceInfo.IsAvailableGraphicFieldOfEnabledDevices;
				availableCommand = DeviceInfo.IsAvailableCommandFieldOfEnabledDevices;
				availableBarcodeWizard = DeviceInfo.IsAvailableBarcodeWizardOfEnabledDevices;
			}
			else
			{
				availableDateTime = mProject.IsDateTimeEnabled;
				availableSequence = inputDeviceInfo.IsAvailableSequence;
				availableGraphic = mProject.IsGraphicTableEnabled;
				availableCommand = inputDeviceInfo.IsAvailableCommandField;
				availableBarcodeWizard = deviceInfo.IsAvailableBarcodeWizard;
			}

			// When the graphic table is enabled, the fixed and switching graphic items are shown;
			// otherwise only the plain graphic item is. The two groups are never visible together.
			var availableFieldGraphic = !availableGraphic;
			var availableSwitchingGraphic = availableGraphic;
			// Outside the ELabeDesigner tool type, Command is offered when the device supports it
			// or when the property window is in any dock state other than Unknown or Hidden. For
			// ELabeDesigner the second block withdraws it whenever that window is hidden, so
			// Command then ends up matching the property window's visibility alone.
			if (!availableCommand)
			{
				switch (mPropertyWindow.DockState)
				{
					case DockState.Unknown:
					case DockState.Hidden:
						break;
					default:
						availableCommand = true;
						break;
				}
			}
			if (availableCommand)
			{
				if (SylaRio.Properties.Settings.Default.ToolType == SylaRio.Properties.ToolTypes.ELabeDesigner)
				{
					switch (mPropertyWindow.DockState)
					{
						case DockState.Unknown:
						case DockState.Hidden:
							availableCommand = false;
							break;
					}
				}
			}

			// Visible follows device or project capability alone, while Enabled also needs a
			// layout-type window. A supported item therefore stays visible but greyed out when no
			// such window is active.
			toolStripMenuItemDateTime.Enabled = (availableDateTime && available);
			toolStripMenuItemDateTime.Visible = availableDateTime;
			toolStripButtonDateTime.Enabled = (availableDateTime && available);
			toolStripButtonDateTime.Visible = availableDateTime;
			toolStripMenuItemSequence.Enabled = (availableSequence && available);
			toolStripMenuItemSequence.Visible = availableSequence;
			toolStripButtonSequence.Enabled = (availableSequence && available);
			toolStripButtonSequence.Visible = availableSequence;
			toolStripMenuItemGraphic.Enabled = (availableFieldGraphic && available);
			toolStripMenuItemGraphic.Visible = availableFieldGraphic;
			toolStripButtonGraphic.Enabled = (availableFieldGraphic && available);
			toolStripButtonGraphic.Visible = availableFieldGraphic;
			toolStripMenuItemFixedGraphic.Enabled = (availableSwitchingGraphic && available);
			toolStripMenuItemFixedGraphic.Visible = availableSwitchingGraphic;
			toolStripButtonFixedGraphic.Enabled = (availableSwitchingGraphic && available);
			toolStripButtonFixedGraphic.Visible = availableSwitchingGraphic;
			toolStripMenuItemSwitchingGraphic.Enabled = (availableGraphic && available);
			toolStripMenuItemSwitchingGraphic.Visible = availableGraphic;
			toolStripButtonSwitchingGraphic.Enabled = (availableGraphic && available);
			toolStripButtonSwitchingGraphic.Visible = availableGraphic;
			toolStripMenuItemCommand.Enabled = (availableCommand && available);
			toolStripMenuItemCommand.Visible = availableCommand;
			toolStripButtonCommand.Enabled = (availableCommand && available);
			toolStripButtonCommand.Visible = availableCommand;

			toolStripMenuItemBarcodeWizard.Enabled = (availableBarcodeWizard && available);
			toolStripMenuItemBarcodeWizard.Visible = availableBarcodeWizard;
			// Each separator is hidden together with the barcode wizard item placed next to it.
			toolStripSeparatorInsert2.Visible = availableBarcodeWizard;

			toolStripButtonBarcodeWizard.Enabled = (availableBarcodeWizard && available);
			toolStripButtonBarcodeWizard.Visible = availableBarcodeWizard;
			toolStripSeparatorLayoutObject2.Visible = availableBarcodeWizard;
		}

		/// <summary>
		/// データメニューの表示内容を更新します。
		/// </summary>
		private void UpdateDataMenu()
		{
			// With no active project, the menu treats data as read-only, not owned by another
			// application, and not a preset-table project. Template support then falls back to the
			// device-wide default.
			var project = ActiveProject;
			bool readOnly;
			bool isBelongingToOtherApp;
			if (project == null)
			{
				readOnly = true;
				isBelongingToOtherApp = false;
			}
			else
			{
				readOnly = project.ReadOnly;
				isBelongingToOtherApp = project.IsBelongingToOtherApp;
			}

			var inputDeviceInfo = (project == null) ? null : project.InputDeviceInfo;
			bool isPresetTableProject;
			if (project == null)
			{
				isPresetTableProject = false;
			}
			else
			{
				isPresetTableProject = project.IsPresetTableProject;
			}

			bool isAvailableTemplate;
			if (inputDeviceInfo == null)
			{
				isAvailableTemplate = DeviceInfo.IsAvailableTemplateOfEnabledDevices;
			}
			else
			{
				isAvailableTemplate = inputDeviceInfo.IsAvailableTemplate;
			}

			// Preset data counts as available only when the finder reports a standard project that
			// has at least one template. Every other case leaves it false and greys out the
			// dependent items.
			var itemFinder = new ProjectItemFinder(project);
			bool availablePresetData;
			if (itemFinder.IsStandardProject)
			{
				availablePresetData = (project.Templates.Count > 0);
			}
			else
			{
				availablePresetData = false;
			}

			var availableExternalDataImport = SylaRio.Properties.Settings.Default.AvailableExternalDataImport;
			bool availableDefineExternalData, availableImportExternalData, availableAddNewPresetData, availableDefineDatasetOrder, availableDefinePresetTable, availableRegisterPresetTable;
			// A preset-table project shows only the two preset-table items. Any other project
			// shows the external-data items, gated by the application setting, and the preset-data
			// items, gated by template support.
			if (isPresetTableProject)
			{
				availableDefineExternalData = false;
				availableImportExternalData = false;
				availableAddNewPresetData = false;
				availableDefineDatasetOrder = false;
				availableDefinePresetTable = true;
				availableRegisterPresetTable = true;
			}
			else
			{
				availableDefineExternalData = availableExternalDataImport;
				availableImportExternalData = availableExternalDataImport;
				availableAddNewPresetData = isAvailableTemplate;
				availableDefineDatasetOrder = isAvailableTemplate;
				availableDefinePresetTable = false;
				availableRegisterPresetTable = false;
			}
			// The define items need only preset data to be enabled, while import and add-new also
			// require a writable project that does not belong to another application. Example: for
			// a read-only standard project with templates, Define External Data is enabled but
			// Import External Data is greyed out.
			toolStripMenuItemDefineExternalData.Enabled = (availableDefineExternalData && availablePresetData);
			toolStripMenuItemDefineExternalData.Visible = availableDefineExternalData;
			toolStripMenuItemImportExternalData.Enabled = (availableImportExternalData && !readOnly && !isBelongingToOtherApp && availablePresetData);
			toolStripMenuItemImportExternalData.Visible = availableImportExternalData;
			// The first separator is shown when either external-data item is visible.
			toolStripSeparatorData1.Visible = (availableDefineExternalData || availableImportExternalData);
			toolStripMenuItemAddNewPresetData.Enabled = (availableAddNewPresetData && !readOnly && !isBelongingToOtherApp && availablePresetData);
			toolStripMenuItemAddNewPresetData.Visible = availableAddNewPresetData;
			toolStripMenuItemDefineDatasetOrder.Enabled = (availableDefineDatasetOrder && availablePresetData);
			toolStripMenuItemDefineDatasetOrder.Visible = availableDefineDatasetOrder;
			toolStripSeparatorData2.Visible = ((availableAddNewPresetData || availableDefineDatasetOrder) && (availableDefinePresetTable || availableRegisterPresetTable));
			toolStripMenuItemDefinePresetTable.Enabled = availableDefinePresetTable;
			toolStripMenuItemDefinePresetTable.Visible = availableDefinePresetTable;
			toolStripMenuItemRegisterPresetTable.Enabled = availableRegisterPresetTable;
			toolStripMenuItemRegisterPresetTable.Visible = availableRegisterPresetTable;

			// The whole Data menu is hidden when every item's visibility flag is false; Enabled
			// states play no part. Example: a non-preset project with external import turned off
			// and no template support hides the menu.
			bool availableDataMenu = false;
			availableDataMenu = availableDataMenu || availableDefineExternalData;
			availableDataMenu = availableDataMenu || availableImportExternalData;
			availableDataMenu = availableDataMenu || availableAddNewPresetData;
			availableDataMenu = availableDataMenu || availableDefineDatasetOrder;
			availableDataMenu = availableDataMenu || availableDefinePresetTable;
			availableDataMenu = availableDataMenu || availableRegisterPresetTable;
			toolStripMenuItemData.Visible = availableDataMenu;
		}

		#endregion
	}
}
