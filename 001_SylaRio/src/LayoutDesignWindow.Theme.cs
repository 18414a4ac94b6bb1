/*
 * Manages the layout design window's display modes, the in-place text editor for fields, the
 * selection lists and the events the window raises. ChangeTheme switches between the Layout,
 * HeadLabel, TailLabel and Input modes by showing or hiding the rulers, scroll bars and input
 * design controls, then updates the toolbar checks, the title and the icon. If validation fails,
 * it puts mTheme back to the old mode. The direct-input box is driven through its Tag:
 * ShowInputBox stores the target field there, and LayoutInputBox and AdjustInputBoxSize read it
 * back to place, size and fill the box. The selection getters all read mListTracker, which both
 * theme branches clear on a successful switch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Events;
using SylaRio.Language;

namespace SylaRio
{
	public partial class LayoutDesignWindow : Form, IMessageFilter
	{
		#region フィールド

		/// <summary>
		/// Both icons are built once per type by static initializers and shared by every window.
		/// FormTextChange gives TemplateIcon to preset layouts and templates, and LayoutIcon to any
		/// other project.
		/// </summary>
		private static readonly Icon TemplateIcon = CreateTemplateIcon();

		private static readonly Icon LayoutIcon = CreateLayoutIcon();

		/// <summary>
		/// Init is only a starting value: ChangeTheme skips raising ThemeChanged when the previous
		/// theme was Init. Layout is combined with mFormThemeLayoutSetPrintCount to choose which
		/// toolbar button is checked.
		/// </summary>
		public enum FormThemeTypes
		{
			Init = 0,
			Layout,
			Input,
			HeadLabel,
			TailLabel
		}

		/// <summary>
		/// 印刷物を表示する時の拡大率
		/// </summary>
		public enum ZoomTypes
		{
			/// <summary>
			/// 指定された変倍率で表示
			/// </summary>
			Fixed = 0,
			/// <summary>
			/// フォーム表示領域に収まるように表示倍率を調整
			/// </summary>
			Adjustment
		}

		#endregion

		/// <summary>
		/// データ入力場所を決定
		/// </summary>
		/// <param name="field">LayoutItemField</param>
		private void ShowInputBox(LayoutItemField field)
		{
			// Barcodes, graphic fields and fields with IsEnabledText false get no input box. For
			// any other field, this method only records the field in the Tag, sets the update flag
			// and requests a repaint; it does no positioning itself.
			if (field is LayoutItemBarcode)
			{
				// バーコードは対応していない
				return;
			}
			if (field is LayoutItemGraphicField)
			{
				return;
			}
			if (!field.IsEnabledText)
			{
				return;
			}

			this.textBoxInput.Tag = field;
			this.mLayoutUpdate = true;
			this.Invalidate();
		}

		//-----------------------------------------------------------------------------
		// LayoutInputBox
		//
		//	概要
		//		データ入力プロパティの位置を更新
		//
		//-----------------------------------------------------------------------------
		private void LayoutInputBox()
		{
			var field = this.textBoxInput.Tag as LayoutItemField;
			if (field == null) return;

			// LayoutToClient can return a negative width or height, so the rectangle is flipped to
			// be positive. For example, X=100 with Width=-40 becomes X=60 with Width=40.
			var rect = LayoutToClient(field.ClientRectangle, this.ClientRectangle);

			if (rect.Width<0)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			if (rect.Height<0)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}

			this.textBoxInput.Width = rect.Width;
			this.textBoxInput.Height = rect.Height;

			this.textBoxInput.Top = rect.Top;
			this.textBoxInput.Left = rect.Left;

			// The font size is held in printer dots and is converted to screen pixels using the
			// screen DPI and the zoom percentage. A Zoom of 200 passes a factor of 2f.
			var info = this.mLayout.Settings.PrinterInfo.BasicInfo;
			LOGFONT logFont;
			if (field.FontType == FontTypes.WindowsFont)
			{
				logFont = field.GetLogFont();
			}
			else
			{
				logFont = field.GetDefaultLogFont();
			}

			// The Graphics object is created only to read DpiX and DpiY, and it is disposed
			// immediately afterwards.
			using (Graphics graphics = CreateGraphics())
			{
				logFont.lfWidth = (int)info.DotToPixel(logFont.lfWidth, graphics.DpiX, this.mLayout.Zoom / 100f);
				logFont.lfHeight = (int)info.DotToPixel(logFont.lfHeight, graphics.DpiY, this.mLayout.Zoom / 100f);
			}
			this.textBoxInput.Font = Font.FromLogFont(logFont);

			// This call can enlarge the box beyond the field rectangle when the text is bigger,
			// replacing the width and height set above.
			this.AdjustInputBoxSize();

			// The text is loaded only when the box first appears, so later repositioning calls
			// keep the user's edits. The field stores newlines as \n, and the TextBox needs \r\n.
			if (this.textBoxInput.Visible == false)
			{
				this.textBoxInput.Text = field.Text.Replace("\n", "\r\n");
				this.textBoxInput.Visible = true;
				this.textBoxInput.Select();
				this.textBoxInput.SelectAll();
				this.OnEnterDirectInput();
			}
		}

		private void AdjustInputBoxSize()
		{
			var field = this.textBoxInput.Tag as LayoutItemField;
			if (field == null) return;

			SizeF textSize;
			// When the text ends with a newline, a space is added so that the empty final line has
			// content to measure and the box grows to fit it.
			string displayText = this.textBoxInput.Text.Replace("\r\n", "\n");
			bool isAddedSpace = displayText.EndsWith("\n", StringComparison.Ordinal);
			if (isAddedSpace)
			{
				displayText += " ";
			}
			using (Graphics graphics = this.textBoxInput.CreateGraphics())
			{
				textSize = graphics.MeasureString(displayText, this.textBoxInput.Font);
			}
			var rect = LayoutToClient(field.ClientRectangle, this.ClientRectangle);
			var fieldSize = new SizeF(Math.Abs(rect.Width), Math.Abs(rect.Height));
			// Each dimension is the larger of the text size and the field size, rounded half up,
			// plus a 4-pixel margin. For example, text 83.4 wide in a field 60 wide gives
			// (int)83.9 + 4 = 87.
			this.textBoxInput.Width = (int)(Math.Max(textSize.Width, fieldSize.Width) + 0.5) + 4;
			this.textBoxInput.Height = (int)(Math.Max(textSize.Height, fieldSize.Height) + 0.5) + 4;
		}


		//-----------------------------------------------------------------------------
		// GetSelectedLayoutItems
		//
		//	概要
		//		選択されたレイアウトオブジェクト一覧を返す
		//
		//	戻り値
		//		レイアウトオブジェクト一覧
		//
		//-----------------------------------------------------------------------------
		public IList<LayoutItem> GetSelectedLayoutItems()
		{
			// Selected groups are expanded into their AllLayoutItems, so the group itself is not
			// added but its members are. No duplicate check is made here.
			var list = new List<LayoutItem>();
			foreach (var tracker in this.mListTracker)
			{
				var obj = tracker.LocatedItem;
				if (obj is LayoutGroup)
				{
					list.AddRange(((LayoutGroup)obj).AllLayoutItems);
				}
				else if (obj is LayoutItem)
				{
					list.Add((LayoutItem)obj);
				}
			}
			return list;
		}


		//-----------------------------------------------------------------------------
		// GetSelectedLayoutItemsWithOutLayoutGroup
		//
		//	概要
		//		選択されたレイアウトオブジェクト一覧を返す
		//		返値にはLayoutGroupメンバーは含まない
		//
		//	戻り値
		//		レイアウトオブジェクト一覧
		//
		//-----------------------------------------------------------------------------
		public IList<LayoutItem> GetSelectedLayoutItemsWithOutLayoutGroup()
		{
			// This keeps only trackers whose item is a LayoutItem, and it does not expand groups
			// into their members.
			var list = new List<LayoutItem>();
			foreach (var tracker in this.mListTracker)
			{
				var obj = tracker.LocatedItem;
				if (obj is LayoutItem)
				{
					list.Add((LayoutItem)obj);
				}
			}
			return list;
		}


		//-----------------------------------------------------------------------------
		// GetSelectedILayoutLocatedItems
		//
		//	概要
		//		選択されたレイアウトオブジェクト一覧を返す
		//
		//	戻り値
		//		レイアウトオブジェクト一覧
		//
		//-----------------------------------------------------------------------------
		public IList<ILayoutLocatedItem> GetSelectedILayoutLocatedItems()
		{
			// The Contains check keeps each located item once, even when several trackers refer to
			// it. The order follows first appearance in mListTracker.
			var list = new List<ILayoutLocatedItem>();
			foreach (var tracker in this.mListTracker)
			{
				if (!list.Contains(tracker.LocatedItem))
				{
					list.Add(tracker.LocatedItem);
				}
			}
			return list;
		}

		//-----------------------------------------------------------------------------
		// GetSelectedFieldsHavingFont
		//
		//	概要
		//		選択されたフォントを持つフィールド一覧を返す
		//
		//	戻り値
		//		フィールド一覧
		//
		//-----------------------------------------------------------------------------
		public IList<LayoutItemField> GetSelectedFieldsHavingFont()
		{
			// This builds on GetSelectedLayoutItems, so fields inside selected groups are
			// included, and then filters on IsEnabledFontNameForGui.
			var list = new List<LayoutItemField>();
			var objs = GetSelectedLayoutItems();
			foreach (var obj in objs)
			{
				var field = obj as LayoutItemField;
				if (field != null && field.IsEnabledFontNameForGui)
				{
					list.Add(field);
				}
			}
			return list;
		}

		//-----------------------------------------------------------------------------
		// SetFocus
		//
		//	概要
		//		フォーカス可能な最初のコントロールにフォーカスを移す
		//
		//-----------------------------------------------------------------------------
		public void SetFocus()
		{
			// Focus moves only when no child already has it. The first candidate comes from the
			// form's own controls, then from inputDesignControl, then from
			// smartInputDesignControl.
			if (!this.FocusedInChild)
			{
				var list = GetCanFocusControls();
				if (list.Count > 0)
				{
					list[0].Focus();
				}
			}
		}

		private List<Control> GetCanFocusControls()
		{
			var list = new List<Control>();
			foreach (Control control in Controls)
			{
				if (control.CanFocus)
				{
					list.Add(control);
				}
			}
			foreach (Control control in this.inputDesignControl.Controls)
			{
				if (control.CanFocus)
				{
					list.Add(control);
				}
			}
			foreach (Control control in this.smartInputDesignControl.Controls)
			{
				if (control.CanFocus)
				{
					list.Add(control);
				}
			}
			return list;
		}

		//-----------------------------------------------------------------------------
		// ChangeTheme
		//
		//	概要
		//		ユーザインタフエースのスタイルを変更する
		//
		//	引数
		//		theme				: 変更後のテーマ
		//
		//	戻り値
		//		TRUE				: 変更した
		//		FALSE				: 変更できない（入力ボックスが表示されており、値が不正等の理由で）
		//
		//-----------------------------------------------------------------------------
		private bool ChangeTheme(FormThemeTypes theme, bool checkInput)
		{
			// Callers that give no set print count use 1.
			return this.ChangeTheme(theme, 1, checkInput);
		}

		private bool ChangeTheme(FormThemeTypes theme, int showSetPrintCount, bool checkInput)
		{
			// Asking for the current theme again does nothing and returns true. The exception is
			// Layout, where a different set count (for example 1 to 2) still goes through the full
			// switch.
			if (theme == mTheme)
			{
				if (theme == FormThemeTypes.Layout)
				{
					if (this.mFormThemeLayoutSetPrintCount == showSetPrintCount)
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
			bool result = true;

			var oldTheme = this.mTheme;
			var oldFormThemeLayoutSetPrintCount = this.mFormThemeLayoutSetPrintCount;

			// Input is checked only when leaving it and only when checkInput is set. If
			// CheckInputDisplay fails, no state changes and the method returns false.
			if (checkInput && oldTheme == FormThemeTypes.Input && theme != FormThemeTypes.Input)
			{
				bool b = this.CheckInputDisplay();
				if (!b)
				{
					result = false;
				}
			}
			if (result)
			{
				// The new state is written before the switch so that the branches and ResizeLayout
				// see it. A branch whose Validate fails restores the previous values.
				this.mTheme = theme;
				this.mFormThemeLayoutSetPrintCount = showSetPrintCount;
				switch (theme)
				{
					case FormThemeTypes.Layout:
					case FormThemeTypes.HeadLabel:
					case FormThemeTypes.TailLabel:
						bool validated;
						if (this.textBoxInput.Visible)
						{
							validated = Validate();
						}
						else
						{
							validated = true;
						}
						if (validated)
						{
							this.mListTracker.Clear();
							this.rulerH.Visible = true;
							this.rulerV.Visible = true;
							this.pictureBoxSheetRotation.Visible = true;
							this.vScrollBarLayout.Visible = true;
							this.hScrollBarLayout.Visible = true;
							this.pictureBoxScrollBarSpacer.Visible = true;
							this.inputDesignControl.Visible = false;
							this.smartInputDesignControl.Visible = false;
							// The layout is resized at its current zoom after the rulers and
							// scroll bars become visible, and then the selection is cleared by
							// passing null.
							this.ResizeLayout(this.mLayout.Zoom);
							this.SelectLayoutObject((IList<ILayoutLocatedItem>)null);
						}
						else
						{
							// 変更が妥当でない場合は、テーマを戻す
							this.mTheme = oldTheme;
							this.mFormThemeLayoutSetPrintCount = oldFormThemeLayoutSetPrintCount;
						}
						break;
					case FormThemeTypes.Input:
						bool inputValidated;
						if (this.textBoxInput.Visible)
						{
							inputValidated = Validate();
						}
						else
						{
							inputValidated = true;
						}
						if (inputValidated)
						{
							// The parent form is cast to MdiMainFrame to reset the design mode to
							// None. The smart or plain input control is then chosen by
							// LcdInfo.SmartDisplay and is sized to end at the top of the toolbar.
							this.mListTracker.Clear();
							((MdiMainFrame)this.ParentForm).SetDesignMode(MdiMainFrame.LayoutObjectType.None);
							this.Cursor = Cursors.Arrow;

							this.rulerH.Visible = false;
							this.rulerV.Visible = false;
							this.pictureBoxSheetRotation.Visible = false;
							this.vScrollBarLayout.Visible = false;
							this.hScrollBarLayout.Visible = false;
							this.pictureBoxScrollBarSpacer.Visible = false;
							var layoutSettings = this.mLayout.Settings;
							var iswInfo = layoutSettings.InputDeviceInfo;

							if (iswInfo.LcdInfo.SmartDisplay)
							{
								this.inputDesignControl.Visible = false;
								this.smartInputDesignControl.Visible = true;
								this.smartInputDesignControl.Height = this.toolStripLayoutDesign.Top;
								this.smartInputDesignControl.InitializeInput();
							}
							else
							{
								this.smartInputDesignControl.Visible = false;
								this.inputDesignControl.Visible = true;
								this.inputDesignControl.Height = this.toolStripLayoutDesign.Top;
								this.inputDesignControl.InitializeInput();
							}
						}
						else
						{
							// 変更が妥当でない場合は、テーマを戻す
							this.mTheme = oldTheme;
						}
						break;
				}

				// All four set-count buttons are cleared, and then at most one is checked, and
				// only when the theme is Layout. A count outside 1–4 leaves all four unchecked.
				this.toolStripButtonLayoutDesign.Checked = false;
				this.toolStripButtonLayoutDesignSetCount2.Checked = false;
				this.toolStripButtonLayoutDesignSetCount3.Checked = false;
				this.toolStripButtonLayoutDesignSetCount4.Checked = false;
				switch (mFormThemeLayoutSetPrintCount)
				{
					case 1:
						this.toolStripButtonLayoutDesign.Checked = (this.mTheme == FormThemeTypes.Layout);
						break;
					case 2:
						this.toolStripButtonLayoutDesignSetCount2.Checked = (this.mTheme == FormThemeTypes.Layout);
						break;
					case 3:
						this.toolStripButtonLayoutDesignSetCount3.Checked = (this.mTheme == FormThemeTypes.Layout);
						break;
					case 4:
						this.toolStripButtonLayoutDesignSetCount4.Checked = (this.mTheme == FormThemeTypes.Layout);
						break;
				}
				this.toolStripButtonHeadLabel.Checked = (this.mTheme == FormThemeTypes.HeadLabel);
				this.toolStripButtonTailLabel.Checked = (this.mTheme == FormThemeTypes.TailLabel);
				this.toolStripButtonInputDesign.Checked = (this.mTheme == FormThemeTypes.Input);
				this.FormTextChange(this.mTheme == FormThemeTypes.HeadLabel, this.mTheme == FormThemeTypes.TailLabel, this.mLayout.Settings.IsSetPrint, this.mFormThemeLayoutSetPrintCount);

				// ThemeChanged is not raised for the first switch away from Init.
				if (oldTheme != FormThemeTypes.Init)
				{
					this.OnThemeChanged();
				}
			}
			return result;
		}

		private void FormTextChange(bool isHeadLabel, bool isTailLabel, bool isSetPrint, int setCount)
		{
			// In Input mode the title is the project followed by its kind, and the icon is chosen
			// by project type.
			if (mTheme == FormThemeTypes.Input)
			{
				if (mProjectLayout is ProjectPresetLayout)
				{
					Text = mProjectLayout + " - " + ObjectStrings.PresetLayout;
					Icon = TemplateIcon;
				}
				else if (mProjectLayout is ProjectTemplate)
				{
					Text = mProjectLayout + " - " + ObjectStrings.Template;
					Icon = TemplateIcon;
				}
				else
				{
					Text = mProjectLayout + " - " + ObjectStrings.Layout;
					Icon = LayoutIcon;
				}
			}
			else
			{
				// ts holds the head or tail label suffix and is empty otherwise. With set print,
				// the title always uses PresetLayout. For example, with no head or tail label and
				// setCount 2, the title becomes project - PresetLayout - Label2. Without set
				// print, the title is built from the project type in the block below.
				string ts = "";
				if (isHeadLabel)
				{
					ts = " - " + ObjectStrings.HeadLabel;
					if (isSetPrint)
					{
						Text = this.mProjectLayout + " - " + ObjectStrings.PresetLayout + ts;
					}
				}
				else if (isTailLabel)
				{
					ts = " - " + ObjectStrings.TailLabel;
					if (isSetPrint)
					{
						Text = this.mProjectLayout + " - " + ObjectStrings.PresetLayout + ts;
					}
				}
				else if (isSetPrint)
				{
					Text = mProjectLayout + " - " + ObjectStrings.PresetLayout + " - " + ObjectStrings.Label + setCount;
				}

				if (mProjectLayout is ProjectPresetLayout)
				{
					if (isSetPrint == false)
					{
						Text = mProjectLayout + " - " + ObjectStrings.PresetLayout + ts;
					}
					Icon = TemplateIcon;
				}
				else if (mProjectLayout is ProjectTemplate)
				{
					if (isSetPrint == false)
					{
						Text = mProjectLayout + " - " + ObjectStrings.Template + ts;
					}
					Icon = TemplateIcon;
				}
				else
				{
					if (isSetPrint == false)
					{
						Text = mProjectLayout + " - " + ObjectStrings.Layout + ts;
					}
					Icon = LayoutIcon;
				}
			}
		}

		//-----------------------------------------------------------------------------
		// CheckInputDisplay
		//
		//	概要
		//		指定の文字列が表示可能か確認
		//
		//	戻り値
		//		表示可能
		//
		//-----------------------------------------------------------------------------
		public bool CheckInputDisplay()
		{
			// The plain input control is checked first, then the smart one. When neither is
			// visible, there is nothing to check and the method returns true.
			bool result;
			if (this.inputDesignControl.Visible)
			{
				result = this.inputDesignControl.CheckInputDisplay();
			}
			else if (this.smartInputDesignControl.Visible)
			{
				result = this.smartInputDesignControl.CheckInputDisplay();
			}
			else
			{
				result = true;
			}
			return result;
		}

		//-----------------------------------------------------------------------------
		// OnPreFormClosing
		//
		//	概要
		//		そのフォームがまさにクローズされようとしているときに発生します
		//
		//	引数
		//		e		: イベントパラメータ
		//
		//-----------------------------------------------------------------------------
		private void OnPreFormClosing(object sender, FormClosingEventArgs e)
		{
			// The handler is copied to a local before the null check, so an unsubscribe between
			// the check and the call cannot cause a null invocation. The same pattern is used in
			// every raiser below.
			var handler = PreFormClosing;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		private void OnThemeChanged()
		{
			var handler = ThemeChanged;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		public void OnAfterSelect()
		{
			var handler = this.AfterSelect;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void OnSelectedItemChanged()
		{
			var handler = this.mSelectedItemChangedHandler;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
		private void OnPropertyItemChanged()
		{
			var handler = this.mPropertyItemChangedHandler;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
		private void OnCopyObject()
		{
			var handler = this.mCopyObjectHandler;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
		/// <summary>
		/// The event arguments carry the project layout whose settings should be opened.
		/// </summary>
		private void OnOpenLayoutSettingRequest(ProjectLayout projectLayout)
		{
			var handler = this.mOpenLayoutSettingsHandler;
			if (handler != null)
			{
				handler(this, new OpenLayoutSettingsEventArgs(projectLayout));
			}
		}

		/// <summary>
		/// The event arguments carry the table number to create.
		/// </summary>
		private void OnCreateTableRequest(int tableNo)
		{
			var handler = this.mCreateTableHandler;
			if (handler != null)
			{
				handler(this, new CreateTableEventArgs(tableNo));
			}
		}

		/// <summary>
		/// LayoutInputBox raises this when the input box first becomes visible.
		/// </summary>
		private void OnEnterDirectInput()
		{
			var handler = this.mEnterDirectInputHandler;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void OnLeaveDirectInput()
		{
			var handler = this.mLeaveDirectInputHandler;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		/// <summary>
		/// アラインメントを指定するタイプ
		/// </summary>
		[Flags]
		public enum SetPositionType
		{
			/// <summary>
			/// X方向位置
			/// </summary>
			X = 0x01,
			/// <summary>
			/// Y方向位置
			/// </summary>
			Y = 0x02
		}

		/// <summary>
		/// オブジェクトの重ね順の変更指定種別
		/// </summary>
		public enum ZOrderChangeType
		{
			/// <summary>
			/// 最前面へ
			/// </summary>
			MostForward,
			/// <summary>
			/// 最背面へ
			/// </summary>
			MostBack,
			/// <summary>
			/// 前面へ
			/// </summary>
			Forward,
			/// <summary>
			/// 背面へ
			/// </summary>
			Back
		}

		/// <summary>
		/// Returns 0 when mListTracker is null.
		/// </summary>
		public int getListTrackerCount()
		{
			return mListTracker?.Count ?? 0;
		}
	}
}
