/*
 * Runs a modal dialog where the user picks a printer font family, its height and width, an outline
 * shape, and the bold, bold-mode, smoothing and proportional options for the printer named by the
 * PrinterFont passed in. On Load, InitializeForm resolves the printer from mPrinterFont.PrinterNo
 * and fills the family combo through the constructor's filters. SetDefaultValue then copies the
 * stored font into the controls. Choosing a family rebuilds the size combos in one of two modes:
 * raster families get fixed lists of PrinterFontSize zoom entries, and other families get editable
 * point-size text lists from a type converter. Option choices live in m-fields, and the Enabled*
 * methods enable or clear the matching controls from printer and font capabilities. OK runs
 * CheckPrinterFont and, only if it passes, writes back into the same PrinterFont object through
 * SavePrinterFont.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Language;

namespace DalleTro.Elements
{
	public class PrinterFontDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelFontName;
		private System.Windows.Forms.ComboBox comboBoxFontName;
		private System.Windows.Forms.GroupBox groupBoxFontSize;
		private System.Windows.Forms.Label labelFontHeight;
		private System.Windows.Forms.Label labelFontHeightUnit;
		private System.Windows.Forms.Label labelFontWidth;
		private System.Windows.Forms.Label labelFontWidthUnit;
		private System.Windows.Forms.Label labelFontStyle;
		private System.Windows.Forms.ComboBox comboBoxFontOutlineShape;
		private System.Windows.Forms.GroupBox groupBoxOption;
		private System.Windows.Forms.CheckBox checkBoxProportional;
		private System.Windows.Forms.CheckBox checkBoxSmoothing;
		private System.Windows.Forms.CheckBox checkBoxBold;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ComboBox comboBoxFontWidth;
		private System.Windows.Forms.ComboBox comboBoxFontHeight;
		private System.Windows.Forms.ComboBox comboBoxBoldMode;
		private System.Windows.Forms.Label labelBoldMode;

		/// <summary>
		/// The font being edited. Load reads its PrinterNo and No, and SavePrinterFont overwrites
		/// its fields in place, so the caller must assign it before showing the dialog.
		/// </summary>
		private PrinterFont mPrinterFont = new PrinterFont();
		/// <summary>
		/// Family types the caller allows. An empty list, which a null argument also gives, means
		/// no type filter unless mBarcodeOcrFont is set.
		/// </summary>
		private List<DalleTro.PrinterInfos.PrinterFontType> mFontTypes;
		/// <summary>
		/// When true, InitializeForm drops any family that has no member font number in the
		/// printer's ExCharInfo.FontNos.
		/// </summary>
		private bool mExCharFont;
		/// <summary>
		/// When true, a family whose found member fonts are all IsBarcodeOCR is offered even if its
		/// type is not in mFontTypes.
		/// </summary>
		private bool mBarcodeOcrFont;
		/// <summary>
		/// Resolved in InitializeForm. UsePt copes with it being null, but every other method
		/// assumes it is set.
		/// </summary>
		private DalleTro.PrinterInfos.PrinterInfo mPrinterInfo;
		/// <summary>
		/// Set only by the font-name handler and null until a family is selected. Several handlers
		/// dereference it directly.
		/// </summary>
		private DalleTro.PrinterInfos.PrinterFontFamilyInfo mCurrentFontFamily;
		/// <summary>
		/// Last raster height entry taken from the height combo. Its FontNo tells the height
		/// handler when the width list must be rebuilt, and it is nulled whenever an outline family
		/// is active.
		/// </summary>
		private PrinterFontSize mPrinterFontCurrent;
		/// <summary>
		/// Raster candidates for every member font of the current family. Heights go straight into
		/// the height combo, while widths are later filtered by font number into the width combo.
		/// </summary>
		private List<PrinterFontSize> mFontHeightSizes;
		private List<PrinterFontSize> mFontWidthSizes;
		private DalleTro.Files.FontOutlineShapeTypes mFontOutlineShape;
		/// <summary>
		/// User's option choices, kept apart from the controls. Disabling a control clears its
		/// Checked or SelectedItem, but these fields keep the choice so it returns when the control
		/// is enabled again.
		/// </summary>
		private bool mBold;
		private DalleTro.Files.FontBoldModes mBoldMode;
		private bool mSmoothing;
		private bool mProportional;
		
		/// <summary>
		/// A null fontTypes becomes an empty list, which means "no type restriction". The outline
		/// shape defaults to Standard and the bold mode to Right until SetDefaultValue loads the
		/// stored font.
		/// </summary>
		public PrinterFontDialog(IList<DalleTro.PrinterInfos.PrinterFontType> fontTypes, bool exCharFont, bool barcodeOcrFont)
		{
			this.InitializeComponent();
			if(fontTypes == null) mFontTypes = new List<DalleTro.PrinterInfos.PrinterFontType>();
			else mFontTypes = new List<DalleTro.PrinterInfos.PrinterFontType>(fontTypes);
			mExCharFont = exCharFont;
			mBarcodeOcrFont = barcodeOcrFont;
			mFontHeightSizes = new List<PrinterFontSize>();
			mFontWidthSizes = new List<PrinterFontSize>();
			mFontOutlineShape = DalleTro.Files.FontOutlineShapeTypes.Standard;
			mBoldMode = DalleTro.Files.FontBoldModes.Right;
		}

		/// <summary>
		/// Read on Load and written only when OK is accepted. Replacing the object after Load does
		/// not refresh the controls.
		/// </summary>
		public PrinterFont PrinterFont
		{
			get {return mPrinterFont;}
			set {mPrinterFont = value;}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. The checkboxes use Click, and the shape and bold-mode combos use
		/// SelectionChangeCommitted. WinForms raises these only for user actions, so when the
		/// Enabled* methods set Checked or SelectedItem in code, the m-fields are not overwritten.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterFontDialog));
			this.labelFontName = new System.Windows.Forms.Label();
			this.comboBoxFontName = new System.Windows.Forms.ComboBox();
			this.groupBoxFontSize = new System.Windows.Forms.GroupBox();
			this.comboBoxFontWidth = new System.Windows.Forms.ComboBox();
			this.comboBoxFontHeight = new System.Windows.Forms.ComboBox();
			this.labelFontWidthUnit = new System.Windows.Forms.Label();
			this.labelFontHeightUnit = new System.Windows.Forms.Label();
			this.labelFontWidth = new System.Windows.Forms.Label();
			this.labelFontHeight = new System.Windows.Forms.Label();
			this.labelFontStyle = new System.Windows.Forms.Label();
			this.comboBoxFontOutlineShape = new System.Windows.Forms.ComboBox();
			this.groupBoxOption = new System.Windows.Forms.GroupBox();
			this.comboBoxBoldMode = new System.Windows.Forms.ComboBox();
			this.labelBoldMode = new System.Windows.Forms.Label();
			this.checkBoxProportional = new System.Windows.Forms.CheckBox();
			this.checkBoxSmoothing = new System.Windows.Forms.CheckBox();
			this.checkBoxBold = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxFontSize.SuspendLayout();
			this.groupBoxOption.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFontName
			// 
			resources.ApplyResources(this.labelFontName, "labelFontName");
			this.labelFontName.Name = "labelFontName";
			// 
			// comboBoxFontName
			// 
			this.comboBoxFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFontName.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFontName, "comboBoxFontName");
			this.comboBoxFontName.Name = "comboBoxFontName";
			this.comboBoxFontName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontName_SelectedIndexChanged);
			// 
			// groupBoxFontSize
			// 
			this.groupBoxFontSize.Controls.Add(this.comboBoxFontWidth);
			this.groupBoxFontSize.Controls.Add(this.comboBoxFontHeight);
			this.groupBoxFontSize.Controls.Add(this.labelFontWidthUnit);
			this.groupBoxFontSize.Controls.Add(this.labelFontHeightUnit);
			this.groupBoxFontSize.Controls.Add(this.labelFontWidth);
			this.groupBoxFontSize.Controls.Add(this.labelFontHeight);
			resources.ApplyResources(this.groupBoxFontSize, "groupBoxFontSize");
			this.groupBoxFontSize.Name = "groupBoxFontSize";
			this.groupBoxFontSize.TabStop = false;
			// 
			// comboBoxFontWidth
			// 
			this.comboBoxFontWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFontWidth.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFontWidth, "comboBoxFontWidth");
			this.comboBoxFontWidth.Name = "comboBoxFontWidth";
			this.comboBoxFontWidth.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontWidth_SelectedIndexChanged);
			// 
			// comboBoxFontHeight
			// 
			this.comboBoxFontHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFontHeight.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFontHeight, "comboBoxFontHeight");
			this.comboBoxFontHeight.Name = "comboBoxFontHeight";
			this.comboBoxFontHeight.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontHeight_SelectedIndexChanged);
			// 
			// labelFontWidthUnit
			// 
			resources.ApplyResources(this.labelFontWidthUnit, "labelFontWidthUnit");
			this.labelFontWidthUnit.Name = "labelFontWidthUnit";
			// 
			// labelFontHeightUnit
			// 
			resources.ApplyResources(this.labelFontHeightUnit, "labelFontHeightUnit");
			this.labelFontHeightUnit.Name = "labelFontHeightUnit";
			// 
			// labelFontWidth
			// 
			resources.ApplyResources(this.labelFontWidth, "labelFontWidth");
			this.labelFontWidth.Name = "labelFontWidth";
			// 
			// labelFontHeight
			// 
			resources.ApplyResources(this.labelFontHeight, "labelFontHeight");
			this.labelFontHeight.Name = "labelFontHeight";
			// 
			// labelFontStyle
			// 
			resources.ApplyResources(this.labelFontStyle, "labelFontStyle");
			this.labelFontStyle.Name = "labelFontStyle";
			// 
			// comboBoxFontOutlineShape
			// 
			this.comboBoxFontOutlineShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFontOutlineShape.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFontOutlineShape, "comboBoxFontOutlineShape");
			this.comboBoxFontOutlineShape.Name = "comboBoxFontOutlineShape";
			this.comboBoxFontOutlineShape.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFontOutlineShape_SelectionChangeCommitted);
			// 
			// groupBoxOption
			// 
			this.groupBoxOption.Controls.Add(this.comboBoxBoldMode);
			this.groupBoxOption.Controls.Add(this.labelBoldMode);
			this.groupBoxOption.Controls.Add(this.checkBoxProportional);
			this.groupBoxOption.Controls.Add(this.checkBoxSmoothing);
			this.groupBoxOption.Controls.Add(this.checkBoxBold);
			resources.ApplyResources(this.groupBoxOption, "groupBoxOption");
			this.groupBoxOption.Name = "groupBoxOption";
			this.groupBoxOption.TabStop = false;
			// 
			// comboBoxBoldMode
			// 
			this.comboBoxBoldMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBoldMode.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxBoldMode, "comboBoxBoldMode");
			this.comboBoxBoldMode.Name = "comboBoxBoldMode";
			this.comboBoxBoldMode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBoldMode_SelectionChangeCommitted);
			// 
			// labelBoldMode
			// 
			resources.ApplyResources(this.labelBoldMode, "labelBoldMode");
			this.labelBoldMode.Name = "labelBoldMode";
			// 
			// checkBoxProportional
			// 
			resources.ApplyResources(this.checkBoxProportional, "checkBoxProportional");
			this.checkBoxProportional.Name = "checkBoxProportional";
			this.checkBoxProportional.UseVisualStyleBackColor = true;
			this.checkBoxProportional.Click += new System.EventHandler(this.checkBoxProportional_Click);
			// 
			// checkBoxSmoothing
			// 
			resources.ApplyResources(this.checkBoxSmoothing, "checkBoxSmoothing");
			this.checkBoxSmoothing.Name = "checkBoxSmoothing";
			this.checkBoxSmoothing.UseVisualStyleBackColor = true;
			this.checkBoxSmoothing.Click += new System.EventHandler(this.checkBoxSmoothing_Click);
			// 
			// checkBoxBold
			// 
			resources.ApplyResources(this.checkBoxBold, "checkBoxBold");
			this.checkBoxBold.Name = "checkBoxBold";
			this.checkBoxBold.UseVisualStyleBackColor = true;
			this.checkBoxBold.Click += new System.EventHandler(this.checkBoxBold_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// PrinterFontDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxOption);
			this.Controls.Add(this.comboBoxFontOutlineShape);
			this.Controls.Add(this.labelFontStyle);
			this.Controls.Add(this.groupBoxFontSize);
			this.Controls.Add(this.comboBoxFontName);
			this.Controls.Add(this.labelFontName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterFontDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PrinterFontDialog_HelpButtonClicked);
			this.Load += new System.EventHandler(this.PrinterFontDialog_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PrinterFontDialog_HelpRequested);
			this.groupBoxFontSize.ResumeLayout(false);
			this.groupBoxFontSize.PerformLayout();
			this.groupBoxOption.ResumeLayout(false);
			this.groupBoxOption.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Any failure while building the form, such as an unknown printer, is reported in a
		/// message box, and the dialog stays open.
		/// </summary>
		private void PrinterFontDialog_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
                this.InitializeForm();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void PrinterFontDialog_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			try
			{
				// Cancelling suppresses the standard help-button behaviour, so only the
				// application's own help opens.
				e.Cancel = true;
				this.ShowHelp();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void PrinterFontDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			try
			{
				// Marking the event handled stops F1 help from bubbling up to parent controls.
				hlpevent.Handled = true;
				this.ShowHelp();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void comboBoxFontName_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Clearing the items gives an index of -1, and nothing is recomputed until a real
				// family is chosen.
				if(this.comboBoxFontName.SelectedIndex < 0) return;
				mCurrentFontFamily = (DalleTro.PrinterInfos.PrinterFontFamilyInfo)this.comboBoxFontName.SelectedItem;
				// Only Outline, Outline_Kanji and Scalable families accept an outline shape. For
				// the others the combo is disabled and emptied, while mFontOutlineShape keeps the
				// last choice.
				switch(mCurrentFontFamily.Type)
				{
					case DalleTro.PrinterInfos.PrinterFontType.Outline:
					case DalleTro.PrinterInfos.PrinterFontType.Outline_Kanji:
					case DalleTro.PrinterInfos.PrinterFontType.Scalable:
						this.comboBoxFontOutlineShape.Enabled = true;
						this.comboBoxFontOutlineShape.SelectedItem = mFontOutlineShape;
						break;
					default:
						this.comboBoxFontOutlineShape.Enabled = false;
						this.comboBoxFontOutlineShape.SelectedItem = null;
						break;
				}
				if(mCurrentFontFamily.IsRasterFont)
				{
					// Setting the height combo's SelectedIndex inside CreateFontSizeComboFix
					// raises the height handler, which builds the width list when the font number
					// changes. The option controls are then re-evaluated for the chosen sizes.
					this.CreateFontSizeComboFix();
					this.EnabledSmoothingAndBold();
				}
				else
				{
					// Nulling the raster entry makes the next raster family count as a font-number
					// change, which forces a rebuild of its width list.
					mPrinterFontCurrent = null;
					this.CreateFontSizeComboOutline();
					DalleTro.PrinterInfos.PrinterModificationInfo modificationInfo = mPrinterInfo.ModificationInfo;
					// An outline family is judged by its first member font only.
					DalleTro.PrinterInfos.PrinterFontInfo fontInfo = mPrinterInfo.GetFont(mCurrentFontFamily.FontMembers[0].No);
					// && binds tighter than ||, so bold is offered when the font supports bold
					// outright, or when both the printer and the font support a bold mode.
					if(fontInfo.IsAvailableBold || modificationInfo.IsAvailableBoldMode && fontInfo.IsAvailableBoldMode)
					{
						this.checkBoxBold.Enabled = true;
						this.checkBoxBold.Checked = mBold;
					}
					else
					{
						this.checkBoxBold.Enabled = false;
						this.checkBoxBold.Checked = false;
					}
					// The bold-mode combo appears only when bold is already chosen and both the
					// printer and the font support bold modes.
					if(mBold && modificationInfo.IsAvailableBoldMode && fontInfo.IsAvailableBoldMode)
					{
						this.comboBoxBoldMode.Enabled = true;
						this.comboBoxBoldMode.SelectedItem = mBoldMode;
					}
					else
					{
						this.comboBoxBoldMode.Enabled = false;
						this.comboBoxBoldMode.SelectedItem = null;
					}
					if(fontInfo.IsAvailableSmoothing)
					{
						this.checkBoxSmoothing.Enabled = true;
						this.checkBoxSmoothing.Checked = mSmoothing;
					}
					else
					{
						this.checkBoxSmoothing.Enabled = false;
						this.checkBoxSmoothing.Checked = false;
					}
				}
				if(mCurrentFontFamily.IsAvailableProportional)
				{
					this.checkBoxProportional.Enabled = true;
					this.checkBoxProportional.Checked = mProportional;
				}
				else
				{
					this.checkBoxProportional.Enabled = false;
					this.checkBoxProportional.Checked = false;
				}
				//単位設定
				switch(LibraryConfiguration.Default.ToolType)
				{
					case ToolTypes.FITool:
					case ToolTypes.BarlabeTempoTool:
						this.labelFontHeightUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(mCurrentFontFamily);
						this.labelFontWidthUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(mCurrentFontFamily);
						break;
					case ToolTypes.ELabeDesigner:
						if(!this.UsePt)
						{
							this.labelFontHeightUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(mCurrentFontFamily);
							this.labelFontWidthUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(mCurrentFontFamily);
						}
						break;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private bool UsePt
		{
			get
			{
				// Reports false while no printer has been resolved yet.
				bool usePt = false;
				if(mPrinterInfo != null) usePt = mPrinterInfo.UsePt;
				return usePt;
			}
		}

		private void comboBoxFontOutlineShape_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
		{
			try
			{
				// This runs only on a user commit, so the choice survives when the combo is later
				// disabled and emptied.
				mFontOutlineShape = (DalleTro.Files.FontOutlineShapeTypes)this.comboBoxFontOutlineShape.SelectedItem;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void comboBoxFontHeight_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// For outline families the combo holds plain text, so no raster entry is tracked.
				if(!mCurrentFontFamily.IsRasterFont)
				{
					mPrinterFontCurrent = null;
					return;
				}
				PrinterFontSize fontSize = this.comboBoxFontHeight.SelectedItem as PrinterFontSize;
				if(fontSize != null)
				{
					// With no previous entry the font number counts as 0. A selected entry from
					// another member font rebuilds the width list, because widths are offered per
					// font number.
					int fontNo = mPrinterFontCurrent == null ? 0 : mPrinterFontCurrent.FontNo;
					if(fontSize.FontNo != fontNo) this.CreateFontWidthComboFix();
					mPrinterFontCurrent = fontSize;
				}
				this.EnabledSmoothingAndBold();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void comboBoxFontWidth_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Width changes only affect the raster options, since outline families have
				// nothing that depends on the width choice.
				if(!mCurrentFontFamily.IsRasterFont) return;
				this.EnabledSmoothingAndBold();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void checkBoxBold_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				mBold = this.checkBoxBold.Checked;
				// Raster families, or no family yet, re-evaluate bold, bold mode and smoothing
				// from the selected sizes. Outline families only toggle the bold-mode combo.
				if(mCurrentFontFamily == null || mCurrentFontFamily.IsRasterFont) this.EnabledSmoothingAndBold();
				else this.EnabledBoldModeOutline();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void comboBoxBoldMode_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
		{
			try
			{
				mBoldMode = (DalleTro.Files.FontBoldModes)this.comboBoxBoldMode.SelectedItem;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void checkBoxSmoothing_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				mSmoothing = this.checkBoxSmoothing.Checked;
				// Outline families have no control that depends on smoothing, so only raster
				// families are re-evaluated.
				if(mCurrentFontFamily == null || mCurrentFontFamily.IsRasterFont) this.EnabledSmoothingAndBold();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void checkBoxProportional_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				mProportional = this.checkBoxProportional.Checked;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The OK button has no designer DialogResult, so a failed check keeps the dialog open.
		/// Setting DialogResult after the save is what closes the modal form.
		/// </summary>
		private void buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				//---入力チェック---
				string errMessage = "";
				if(!this.CheckPrinterFont(ref errMessage))
				{
					MessageBox.Show(errMessage, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				//---保存---
				this.SavePrinterFont();

				//---閉じる---
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonCancel_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The designer already gives this button DialogResult.Cancel. Setting it here
				// closes the form the same way, and mPrinterFont stays untouched.
				this.DialogResult = DialogResult.Cancel;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Methods

		private void InitializeForm()
		{
			// The device is resolved from the edited font's printer number. Its PrinterInfo
			// supplies the families, fonts and capability flags used everywhere below.
			DalleTro.PrinterInfos.DeviceInfo device = DalleTro.PrinterInfos.DeviceInfo.GetDeviceInfo(mPrinterFont.PrinterNo, null);
			mPrinterInfo = device.PrinterInfo;
			DalleTro.PrinterInfos.PrinterFontInfo currentFontInfo = mPrinterInfo.GetFont(mPrinterFont.No);
			DalleTro.PrinterInfos.PrinterFontFamilyInfo currentFontFamily;
			// The stored font's own family is listed later even when the filters would exclude it,
			// so an existing selection can always be shown.
			if(currentFontInfo == null) currentFontFamily = null;
			else currentFontFamily = currentFontInfo.FontFamily;
			//---FontNameComboBox---
			this.comboBoxFontName.Items.Clear();
			foreach(DalleTro.PrinterInfos.PrinterFontFamilyInfo fontFamily in mPrinterInfo.FontFamilies)
			{
				bool addItem;
				// With no barcode flag and no type list every family is listed. The
				// external-character check sits only in the other branch, so it does not apply in
				// this case.
				if((!mBarcodeOcrFont) && (mFontTypes.Count <= 0)) addItem = true;
				else
				{
					if(mBarcodeOcrFont)
					{
						addItem = false;
						// A family counts as barcode/OCR only if at least one member has font info
						// and all of those are IsBarcodeOCR. Members without info are skipped, and
						// the first non-OCR member rejects the family.
						foreach(DalleTro.PrinterInfos.PrinterFontMemberInfo member in fontFamily.FontMembers)
						{
							DalleTro.PrinterInfos.PrinterFontInfo fontInfo = mPrinterInfo.GetFont(member.No);
							if(fontInfo != null)
							{
								if(fontInfo.IsBarcodeOCR) addItem = true;
								else
								{
									addItem = false;
									break;
								}
							}
						}
					}
					else addItem = false;
					// A family not accepted as barcode/OCR can still qualify when its type equals
					// any entry in mFontTypes.
					if(!addItem)
					{
						foreach(DalleTro.PrinterInfos.PrinterFontType fontType in mFontTypes)
						{
							if(fontType == fontFamily.Type)
							{
								addItem = true;
								break;
							}
						}
					}
					// This check runs after both tests above and can remove a family they
					// accepted.
					if(mExCharFont)
					{
						//外字に対応するフォントが含まれるかチェック。
						//含まれないフォントは指定しない。
						IList<int> exCharFontNos = mPrinterInfo.ExCharInfo.FontNos;
						bool exists = false;
						foreach(DalleTro.PrinterInfos.PrinterFontMemberInfo member in fontFamily.FontMembers)
						{
							if(exCharFontNos.Contains(member.No))
							{
								exists = true;
								break;
							}
						}
						if(!exists) addItem = false;
					}
				}
				if(addItem || (currentFontFamily == fontFamily)) this.comboBoxFontName.Items.Add(fontFamily);
			}
			//---FontOutlineShape---
			ComboBox.ObjectCollection items = this.comboBoxFontOutlineShape.Items;
			// Fixed list of ten shapes. Its selection is set later, by the font-name handler and
			// SetDefaultValue.
			items.Clear();
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Standard);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Reverse);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Gray1);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Gray2);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Gray3);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Shade);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Reverse_Shade);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Mirror);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Italic);
			items.Add(DalleTro.Files.FontOutlineShapeTypes.Reverse_Shade_Italic);
			//---BoldMode---
			items = this.comboBoxBoldMode.Items;
			items.Clear();
			items.Add(DalleTro.Files.FontBoldModes.Right);
			items.Add(DalleTro.Files.FontBoldModes.Lower);
			items.Add(DalleTro.Files.FontBoldModes.LowerRight);
			//---DefaultValue---
			this.SetDefaultValue();
		}

		private void CreateFontSizeComboFix()
		{
			//---入力値を得る---
			decimal size;
			PrinterFontSize printerFontSize = this.comboBoxFontHeight.SelectedItem as PrinterFontSize;
			// The target size comes from the previous height selection in points, or from the
			// outline text when switching from an outline family. Unparsable text gives 0. This
			// keeps the nearest size across a family change.
			if(printerFontSize == null) {if(!decimal.TryParse(this.comboBoxFontHeight.Text, out size)) size = 0;}
			else size = printerFontSize.SizePt;
			//---選択されているフォントファミリーの縦横サイズのコンボ作成---
			mFontHeightSizes.Clear();
			mFontWidthSizes.Clear();
			for(int i = 0; i < mCurrentFontFamily.FontMembers.Count; i++)
			{
				//---FontHeight---
				int fontNo = mCurrentFontFamily.FontMembers[i].No;
                int zoomMax = mPrinterInfo.ModificationInfo.VerticalZoomMax;
				// Each member font gets zoom entries 1 through VerticalZoomMax.
				for(int j = 1; j <= zoomMax; j++)
				{
					mFontHeightSizes.Add(new PrinterFontSize(PrinterFontSize.FontSizeTypes.Height, mPrinterInfo, fontNo, j, 0));
				}
				// A stored zoom above the printer maximum is added too, so an existing value can
				// still be shown and selected.
				if(zoomMax < mPrinterFont.Height) mFontHeightSizes.Add(new PrinterFontSize(PrinterFontSize.FontSizeTypes.Height, mPrinterInfo, fontNo, mPrinterFont.Height, 0));
				//---FontWidth---
                int widthMax = mPrinterInfo.ModificationInfo.HorizontalZoomMax;
				for(int j = 1; j <= widthMax; j++)
				{
					mFontWidthSizes.Add(new PrinterFontSize(PrinterFontSize.FontSizeTypes.Width, mPrinterInfo, fontNo, j, 0));
				}
				if(widthMax < mPrinterFont.Width) mFontWidthSizes.Add(new PrinterFontSize(PrinterFontSize.FontSizeTypes.Width, mPrinterInfo, fontNo, mPrinterFont.Width, 0));
			}
			//---整列する---
			IComparer<PrinterFontSize> comparer = new PrinterFontSize(PrinterFontSize.FontSizeTypes.Width, null, 0, 0, 0);
			mFontHeightSizes.Sort(comparer);
			mFontWidthSizes.Sort(comparer);
			this.comboBoxFontHeight.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBox.ObjectCollection items = this.comboBoxFontHeight.Items;
			items.Clear();
			decimal fontSize = 0;
			foreach(PrinterFontSize value in mFontHeightSizes)
			{
				// An entry whose SizePt equals the previously added one is skipped, so different
				// member fonts yielding the same point size show once. The starting value 0 would
				// also drop an entry of size 0.
				if(value.SizePt != fontSize)
				{
					items.Add(value);
					fontSize = value.SizePt;
				}
			}
			//---選択されているフォントファミリーの縦サイズに最も近いサイズを選択する---
			int selectedIndex = 0;
			items = this.comboBoxFontHeight.Items;
			decimal fontHeightSizemin = decimal.MaxValue;
			for(int i = 0; i < items.Count; i++)
			{
				PrinterFontSize printerFontSize2 = items[i] as PrinterFontSize;
				if(printerFontSize2 != null)
				{
					decimal fontHeightSize = System.Math.Abs(printerFontSize2.SizePt - size);
					// The strict comparison keeps the earlier item on ties. For example, a target
					// of 10 with items 9 then 11 selects 9.
					if(fontHeightSize < fontHeightSizemin)
					{
						selectedIndex = i;
						fontHeightSizemin = fontHeightSize;
					}
				}
			}
			this.comboBoxFontHeight.SelectedIndex = selectedIndex;
		}

		private void CreateFontWidthComboFix()
		{
			//---入力値を得る---
			decimal size;
			PrinterFontSize printerFontSize = this.comboBoxFontWidth.SelectedItem as PrinterFontSize;
			if(printerFontSize == null) {if(!decimal.TryParse(this.comboBoxFontWidth.Text, out size)) size = 0;}
			else size = printerFontSize.SizePt;
			//---選択されているフォントNoの横サイズを追加する---
			this.comboBoxFontWidth.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBox.ObjectCollection items = this.comboBoxFontWidth.Items;
			// items refers to this same collection, so the nearest-size loop below sees the
			// refilled entries.
			this.comboBoxFontWidth.Items.Clear();
			PrinterFontSize selectedFontHeightSize = this.comboBoxFontHeight.SelectedItem as PrinterFontSize;
			// Only widths of the height entry's font number are offered, since a raster font
			// number fixes both dimensions. With no height selected, the list stays empty.
			if(selectedFontHeightSize != null)
			{
				foreach(PrinterFontSize value in mFontWidthSizes)
				{
					if(value.FontNo == selectedFontHeightSize.FontNo) this.comboBoxFontWidth.Items.Add(value);
				}
			}
			//---選択されているフォントの横サイズに最も近いサイズを選択する---
			int selectedIndex = 0;
			decimal fontWidthSizemin = decimal.MaxValue;
			for(int i = 0; i < items.Count; i++)
			{
				PrinterFontSize printerFontSize2 = items[i] as PrinterFontSize;
				if(printerFontSize2 != null)
				{
					decimal fontWidthSize = System.Math.Abs(printerFontSize2.SizePt - size);
					if(fontWidthSize < fontWidthSizemin)
					{
						selectedIndex = i;
						fontWidthSizemin = fontWidthSize;
					}
				}
			}
			this.comboBoxFontWidth.SelectedIndex = selectedIndex;
		}

		private void CreateFontSizeComboOutline()
		{
			//---設定可能な値を得る---
			PrinterFontSize printerFontSize;
			decimal fontHeight;
			decimal fontWidth;
			// The current values are read from whichever mode was active before: PrinterFontSize
			// entries from a raster family, or typed text from an outline family.
			printerFontSize = this.comboBoxFontHeight.SelectedItem as PrinterFontSize;
			if(printerFontSize == null) {if(!decimal.TryParse(this.comboBoxFontHeight.Text, out fontHeight)) fontHeight = 0;}
			else fontHeight = printerFontSize.SizePt;
			printerFontSize = this.comboBoxFontWidth.SelectedItem as PrinterFontSize;
			if(printerFontSize == null) {if(!decimal.TryParse(this.comboBoxFontWidth.Text, out fontWidth)) fontWidth = 0;}
			else fontWidth = printerFontSize.SizePt;
			DalleTro.PrinterInfos.PrinterBasicInfo basicInfo = mPrinterInfo.BasicInfo;
			// The standard point sizes come from the type converter of
			// LayoutItemField.FontHeightPt. It is queried with a context whose instance carries
			// this printer and family.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(LayoutItemField));
			PropertyDescriptor property = properties.Find("FontHeightPt", false);
			TypeConverter typeConverter;
			if(property == null) typeConverter = null;
			else typeConverter = property.Converter;
			DalleTro.PrinterInfos.PrinterFontFamilyInfo fontFamily;
			if(this.comboBoxFontName.SelectedItem is DalleTro.PrinterInfos.PrinterFontFamilyInfo) fontFamily = (DalleTro.PrinterInfos.PrinterFontFamilyInfo)this.comboBoxFontName.SelectedItem;
			else fontFamily = null;
			TypeConverter.StandardValuesCollection values;
			if(typeConverter == null) values = null;
			else
			{
				PrinterFontContextInstance instance = new PrinterFontContextInstance(mPrinterInfo, fontFamily);
				TypeDescriptorContext context = new TypeDescriptorContext(this.Site, instance, property);
				if(typeConverter.GetStandardValuesSupported(context)) values = typeConverter.GetStandardValues(context);
				else values = null;
			}
			//---文字の大きさコンボ作成---
			this.comboBoxFontHeight.DropDownStyle = ComboBoxStyle.DropDown;
			// The items are replaced only when the converter's values differ from the strings
			// already listed, so an unchanged list is not cleared.
			if(values == null) this.comboBoxFontHeight.Items.Clear();
			else
			{
				bool equals;
				if(values.Count == this.comboBoxFontHeight.Items.Count)
				{
					equals = true;
					for(int i = 0; i < values.Count && equals != false; i++)
					{
						if(this.comboBoxFontHeight.Items[i] is string)
						{
							if(Convert.ToString(values[i], System.Globalization.CultureInfo.InvariantCulture) != (string)this.comboBoxFontHeight.Items[i]) equals = false;
						}
						else equals = false;
					}
				}
				else equals = false;
				if(!equals)
				{
					this.comboBoxFontHeight.Items.Clear();
					// Each standard value is cast to decimal here, so the converter must return
					// decimals.
					foreach(decimal value in values)
					{
						string text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
						this.comboBoxFontHeight.Items.Add(text);
					}
				}
			}
			//---文字の幅コンボ作成---
			{
				PrinterFont printerFont;
				TypeDescriptorContext context;
				if(typeConverter == null) values = null;
				else
				{
					// The width list uses the same converter, but its context instance is a
					// PrinterFont for the family's first member font.
					if(fontFamily == null) printerFont = null;
					else
					{
						printerFont = new PrinterFont();
						printerFont.PrinterNo = mPrinterInfo.No;
						printerFont.No = mCurrentFontFamily.FontMembers[0].No;
					}
					context = new TypeDescriptorContext(this.Site, printerFont, property);
					if(typeConverter.GetStandardValuesSupported(context)) values = typeConverter.GetStandardValues(context);
					else values = null;
				}
				this.comboBoxFontWidth.DropDownStyle = ComboBoxStyle.DropDown;
				if(values == null) this.comboBoxFontWidth.Items.Clear();
				else
				{
					bool equals;
					List<string> values2 = new List<string>();
					foreach(object value in values)
					{
						// Width values are compared and listed as the converter's own string form,
						// not as invariant-culture numbers as the heights are.
						string text = (string)typeConverter.ConvertTo(value, typeof(string));
						values2.Add(text);
					}
					if(values2.Count == this.comboBoxFontWidth.Items.Count)
					{
						equals = true;
						for(int i = 0; i < values2.Count && equals != false; i++)
						{
							if(this.comboBoxFontWidth.Items[i] is string)
							{
								if(values2[i] != (string)this.comboBoxFontWidth.Items[i]) equals = false;
							}
							else equals = false;
						}
					}
					else equals = false;
					if(!equals)
					{
						this.comboBoxFontWidth.Items.Clear();
						foreach(string value in values2)
						{
							this.comboBoxFontWidth.Items.Add(value);
						}
					}
				}
				//---Set value---
				if(fontFamily != null)
				{
					int outlineSizeMin = fontFamily.OutlineSizeMin;
					int outlineSizeMax = fontFamily.OutlineSizeMax;
					int outlineHeightDot;
					int outlineWidthDot;
					// Scalable families snap the size to an even dot count between OutlineSizeMin
					// and OutlineSizeMax-1. Other families convert it directly to dots. Either way
					// the result is at least 1 dot.
					if(fontFamily.IsScalable)
					{
						outlineHeightDot = System.Math.Max(basicInfo.PtToEvenDot((float)fontHeight, outlineSizeMin, outlineSizeMax - 1), 1);
						outlineWidthDot = System.Math.Max(basicInfo.PtToEvenDot((float)fontWidth, outlineSizeMin, outlineSizeMax - 1), 1);
					}
					else
					{
						outlineHeightDot = System.Math.Max(basicInfo.PtToDot((float)fontHeight), 1);
						outlineWidthDot = System.Math.Max(basicInfo.PtToDot((float)fontWidth), 1);
					}
					// The dot size is clamped to the family range and converted back to points,
					// rounded to one decimal away from zero. For example, 12.25 pt is shown as
					// 12.3.
					outlineHeightDot = System.Math.Max(outlineHeightDot, outlineSizeMin);
					outlineHeightDot = System.Math.Min(outlineHeightDot, outlineSizeMax);
					decimal size = (decimal)basicInfo.DotToPt(outlineHeightDot);
					size = System.Math.Round(size, 1, MidpointRounding.AwayFromZero);
					this.comboBoxFontHeight.Text = size.ToString(System.Globalization.CultureInfo.InvariantCulture);
					outlineWidthDot = System.Math.Max(outlineWidthDot, outlineSizeMin);
					outlineWidthDot = System.Math.Min(outlineWidthDot, outlineSizeMax);
					size = (decimal)basicInfo.DotToPt(outlineWidthDot);
					size = System.Math.Round(size, 1, MidpointRounding.AwayFromZero);
					this.comboBoxFontWidth.Text = size.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		private void SetDefaultValue()
		{
			// Setting the Text of the drop-down-list family combo selects a matching item, if
			// there is one. That raises the font-name handler, which rebuilds the size combos
			// before the values below are applied.
			DalleTro.PrinterInfos.PrinterFontInfo currentFont = mPrinterInfo.GetFont(mPrinterFont.No);
			//---Set FontName---
			if(currentFont == null) this.comboBoxFontName.Text = string.Empty;
			else this.comboBoxFontName.Text = currentFont.FontFamily.Name;
			//---Set FontOutlineShape---
			mFontOutlineShape = mPrinterFont.OutlineShape;
			// Enabled here reflects the family type, as set by the font-name handler.
			if(this.comboBoxFontOutlineShape.Enabled) this.comboBoxFontOutlineShape.SelectedItem = mFontOutlineShape;
			else this.comboBoxFontOutlineShape.SelectedItem = null;
			//---FontHeight/FontWidth(OutlineFont)---
			decimal outlineHeight = System.Math.Round((decimal)mPrinterFont.OutlineHeight, 1, MidpointRounding.AwayFromZero);
			this.comboBoxFontHeight.Text = outlineHeight.ToString(System.Globalization.CultureInfo.InvariantCulture);
			decimal outlineWidth = System.Math.Round((decimal)mPrinterFont.OutlineWidth, 1, MidpointRounding.AwayFromZero);
			this.comboBoxFontWidth.Text = outlineWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
			//---FontHeight/FontWidth(RasterFont)---
			DalleTro.PrinterInfos.PrinterFontFamilyInfo fontFamily = currentFont == null ? null : currentFont.FontFamily;
			if(fontFamily != null && fontFamily.IsRasterFont)
			{
				//---選択しているフォントファミリーの縦サイズを選択する---
				ComboBox.ObjectCollection items = this.comboBoxFontHeight.Items;
				for(int i = 0; i < items.Count; i++)
				{
					PrinterFontSize printerFontSize = items[i] as PrinterFontSize;
					// A raster entry is picked only when both the font number and the zoom match
					// the stored font. Otherwise the nearest-size choice from the rebuild remains.
					if(printerFontSize != null && printerFontSize.FontNo == mPrinterFont.No && printerFontSize.Zoom == mPrinterFont.Height)
					{
						this.comboBoxFontHeight.SelectedIndex = i;
						break;
					}
				}
				//---選択しているフォントファミリーの横サイズを選択する---
				items = this.comboBoxFontWidth.Items;
				for(int i = 0; i < items.Count; i++)
				{
					PrinterFontSize printerFontSize = items[i] as PrinterFontSize;
					if(printerFontSize != null && printerFontSize.FontNo == mPrinterFont.No && printerFontSize.Zoom == mPrinterFont.Width)
					{
						this.comboBoxFontWidth.SelectedIndex = i;
						break;
					}
				}
			}
			//---Unit---
			switch(LibraryConfiguration.Default.ToolType)
			{
				case ToolTypes.FITool:
				case ToolTypes.BarlabeTempoTool:
					this.labelFontHeightUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(fontFamily);
					this.labelFontWidthUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(fontFamily);
					break;
				case ToolTypes.ELabeDesigner:
					if(!this.UsePt)
					{
						this.labelFontHeightUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(fontFamily);
						this.labelFontWidthUnit.Text = PrinterFontSize.GetSizeUnitPtTimes(fontFamily);
					}
					break;
			}
			//---Bold---
			mBold = mPrinterFont.Bold;
			mBoldMode = mPrinterFont.BoldMode;
			mSmoothing = mPrinterFont.Smoothing;
			mProportional = mPrinterFont.Proportional;
			if(fontFamily == null || fontFamily.IsRasterFont) this.EnabledSmoothingAndBold();
			else this.EnabledBoldModeOutline();
			if(this.checkBoxBold.Enabled) this.checkBoxBold.Checked = mBold;
			else this.checkBoxBold.Checked = false;
			if(this.comboBoxBoldMode.Enabled) this.comboBoxBoldMode.SelectedItem = mBoldMode;
			else this.comboBoxBoldMode.SelectedItem = null;
			//---Smoothing---
			if(this.checkBoxSmoothing.Enabled) this.checkBoxSmoothing.Checked = mSmoothing;
			else this.checkBoxSmoothing.Checked = false;
			//---Proportional---
			if(this.checkBoxProportional.Enabled) this.checkBoxProportional.Checked = mProportional;
			else this.checkBoxProportional.Checked = false;
		}
			
		/// <summary>
		/// Returns at the first failure, with errMessage set. The offending control is focused and
		/// its text selected so the user can correct it.
		/// </summary>
		private bool CheckPrinterFont(ref string errMessage)
		{
			//---フォント---
			if(this.comboBoxFontName.SelectedIndex < 0)
			{
				errMessage = ErrorMessage.NoSelectFontName;
				this.comboBoxFontName.Select();
				this.comboBoxFontName.Select(0, this.comboBoxFontName.Text.Length);
				return false;
			}
			//---フォントサイズCheck---
			if(mCurrentFontFamily.IsRasterFont)
			{
				//---Fixフォントの場合---
				if(this.comboBoxFontHeight.SelectedIndex < 0)
				{
					errMessage = ErrorMessage.NoSelectFontHeight;
					this.comboBoxFontHeight.Select();
					this.comboBoxFontHeight.Select(0, this.comboBoxFontHeight.Text.Length);
					return false;
				}
				if(this.comboBoxFontWidth.SelectedIndex < 0)
				{
					errMessage = ErrorMessage.NoSelectFontWidth;
					this.comboBoxFontWidth.Select();
					this.comboBoxFontWidth.Select(0, this.comboBoxFontWidth.Text.Length);
					return false;
				}
			}
			else
			{
				//---Outlineフォントの場合---
				decimal fontHeight;
				decimal fontWidth;
				int fontNo = mCurrentFontFamily.FontMembers[0].No;
				if(!decimal.TryParse(this.comboBoxFontHeight.Text.Trim(), out fontHeight))
				{
					errMessage = ErrorMessage.InvalidFontHeight;
					this.comboBoxFontHeight.Select();
					this.comboBoxFontHeight.Select(0, this.comboBoxFontHeight.Text.Length);
					return false;
				}
				try
				{
					// The size is checked against the first member font. This call signals a
					// rejection by throwing, and its message becomes the warning.
					PropertyInputCheck.CheckInputPrinterFontOutlineSize((float)fontHeight, mPrinterInfo, fontNo, DisplayString.FontSize);
				}
				catch(Exception ex)
				{
					errMessage = ex.Message;
					this.comboBoxFontHeight.Select();
					this.comboBoxFontHeight.Select(0, this.comboBoxFontHeight.Text.Length);
					return false;
				}
				if(!decimal.TryParse(this.comboBoxFontWidth.Text.Trim(), out fontWidth))
				{
					errMessage = ErrorMessage.InvalidFontWidth;
					this.comboBoxFontWidth.Select();
					this.comboBoxFontWidth.Select(0, this.comboBoxFontWidth.Text.Length);
					return false;
				}
				try
				{
					PropertyInputCheck.CheckInputPrinterFontOutlineSize((float)fontWidth, mPrinterInfo, fontNo, DisplayString.FontSize);
				}
				catch(Exception ex)
				{
					errMessage = ex.Message;
					this.comboBoxFontWidth.Select();
					this.comboBoxFontWidth.Select(0, this.comboBoxFontWidth.Text.Length);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Called only after CheckPrinterFont succeeds, which guarantees the selections and text
		/// used here.
		/// </summary>
		private void SavePrinterFont()
		{
			//---FontFamily---
			if(mCurrentFontFamily.IsRasterFont)
			{
				//---Fixフォントの場合---
				PrinterFontSize printerFontSize;
				// The font number comes from the height entry, so the chosen member font is
				// stored. Height and width are stored as zoom factors, and the outline sizes are
				// left unchanged.
				printerFontSize = (PrinterFontSize)this.comboBoxFontHeight.Items[this.comboBoxFontHeight.SelectedIndex];
				mPrinterFont.No = printerFontSize.FontNo;
				mPrinterFont.Height = printerFontSize.Zoom;
				printerFontSize = (PrinterFontSize)this.comboBoxFontWidth.Items[this.comboBoxFontWidth.SelectedIndex];
				mPrinterFont.Width = printerFontSize.Zoom;
			}
			else
			{
				//---Outlineフォントの場合---
				mPrinterFont.No = mCurrentFontFamily.FontMembers[0].No;
				mPrinterFont.OutlineHeight = float.Parse(this.comboBoxFontHeight.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
				mPrinterFont.OutlineWidth = float.Parse(this.comboBoxFontWidth.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
			}
			//---Outline shape---
			mPrinterFont.OutlineShape = mFontOutlineShape;
			//---Bold---
			mPrinterFont.Bold = mBold;
			mPrinterFont.BoldMode = mBoldMode;
			//---Smoothing---
			mPrinterFont.Smoothing = mSmoothing;
			//---Proportional---
			mPrinterFont.Proportional = mProportional;
		}
	
		private void EnabledSmoothingAndBold()
		{
			//---入力値を得る---
			int fontHeight, fontWidth;
			bool fontWeightValidity, fontSmoothingValidity;
			DalleTro.PrinterInfos.PrinterFontInfo fontInfo = null;
			// A missing selection counts as zoom 1. The font info comes from the height entry, or
			// from the width entry when no height is selected.
			if(this.comboBoxFontHeight.SelectedIndex < 0) fontHeight = 1;
			else
			{
				PrinterFontSize printerFontSize = (PrinterFontSize)this.comboBoxFontHeight.Items[this.comboBoxFontHeight.SelectedIndex];
				if(fontInfo == null) fontInfo = mPrinterInfo.GetFont(printerFontSize.FontNo);
				fontHeight = printerFontSize.Zoom;
			}
			if(this.comboBoxFontWidth.SelectedIndex < 0) fontWidth = 1;
			else
			{
				PrinterFontSize printerFontSize = (PrinterFontSize)this.comboBoxFontWidth.Items[this.comboBoxFontWidth.SelectedIndex];
				if(fontInfo == null) fontInfo = mPrinterInfo.GetFont(printerFontSize.FontNo);
				fontWidth = printerFontSize.Zoom;
			}
			//---フォント情報のチェック---
			if(fontInfo == null) fontWeightValidity = false;
			else fontWeightValidity = fontInfo.IsAvailableBoldFontSize(fontHeight, fontWidth);
			if(fontWeightValidity)
			{
				this.checkBoxBold.Enabled = true;
				this.checkBoxBold.Checked = mBold;
			}
			else
			{
				this.checkBoxBold.Enabled = false;
				this.checkBoxBold.Checked = false;
			}
			// The bold-mode combo also needs bold chosen and bold-mode support from both the
			// printer and the font.
			if(fontWeightValidity && mBold && mPrinterInfo.ModificationInfo.IsAvailableBoldMode && fontInfo.IsAvailableBoldMode)
			{
				this.comboBoxBoldMode.Enabled = true;
				this.comboBoxBoldMode.SelectedItem = mBoldMode;
			}
			else
			{
				this.comboBoxBoldMode.Enabled = false;
				this.comboBoxBoldMode.SelectedItem = null;
			}
			// Smoothing is likewise allowed per size pair. Without font info it is disabled and
			// cleared.
			if(fontInfo == null) fontSmoothingValidity = false;
			else fontSmoothingValidity = fontInfo.IsAvailableSmoothingFontSize(fontHeight, fontWidth);
			if(fontSmoothingValidity)
			{
				this.checkBoxSmoothing.Enabled = true;
				this.checkBoxSmoothing.Checked = mSmoothing;
			}
			else
			{
				this.checkBoxSmoothing.Enabled = false;
				this.checkBoxSmoothing.Checked = false;
			}
		}

		private void ShowHelp()
		{
			// Opens the help topic keyed by this dialog's name.
			DalleTro.Help.HelpInfo.ShowHelp("PrinterFontDialog");
		}

		private void EnabledBoldModeOutline()
		{
			// Relies on checkBoxBold.Enabled having already been set by the font-name handler for
			// this outline family, and judges the family by its first member font.
			DalleTro.PrinterInfos.PrinterFontInfo fontInfo = mPrinterInfo.GetFont(mCurrentFontFamily.FontMembers[0].No);
			if(this.checkBoxBold.Enabled && mBold && fontInfo != null && mPrinterInfo.ModificationInfo.IsAvailableBoldMode && fontInfo.IsAvailableBoldMode)
			{
				this.comboBoxBoldMode.Enabled = true;
				this.comboBoxBoldMode.SelectedItem = mBoldMode;
			}
			else
			{
				this.comboBoxBoldMode.Enabled = false;
				this.comboBoxBoldMode.SelectedItem = null;
			}
		}
		#endregion
	}
}
