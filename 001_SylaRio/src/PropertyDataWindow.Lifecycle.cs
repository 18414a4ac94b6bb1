/*
 * Keeps the property editing dock window alive across its lifetime and guards unfinished edits.
 * The constructor resets the editing state, builds an icon, hooks Enter on every leaf control,
 * splits the alignment tooltips into pairs and loads the properties once. It also subscribes to
 * settings changes and registers the window as an application-wide message filter. The Disposed
 * handler undoes the filter, the icon handle and the settings subscription. PreFilterMessage
 * watches every mouse-down in the application and validates the active control before a click
 * leaves this window, swallowing the click when validation fails.
 */
using SylaRio.Events;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
	/// <summary>
	/// プロパティ編集ウィンドウクラス。
	/// </summary>
	public partial class PropertyDataWindow : DockContent,
		IMessageFilter,
		PropertyDataDialog.INotifyPropertyValueChanged,
		PropertyDataDialog.INotifyPropertyFontValueChanged,
		PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
	{
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public PropertyDataWindow()
		{
			// Must run first, because every later step reads controls created by the designer.
			this.InitializeComponent();

			// The state fields are reset before LoadProperty runs near the end of the constructor,
			// so that first load sees no current object.
			mActivating = false;
			mCurrentObject = null;
			mDataLoading = false;
			mNextActivateControl = null;
			mModalForm = null;

			mNumericUpDownMessage = new NumericUpDownMessage();

			// The resource is copied and its magenta pixels made transparent, and GetHicon creates
			// an unmanaged handle that PropertyDataWindow_Disposed releases with DestroyIcon.
			Bitmap bmp = new Bitmap(Properties.Resources.PropertyDataWindow);
			bmp.MakeTransparent(Color.Magenta);
			this.Icon = Icon.FromHandle(bmp.GetHicon());

			// RegisterEnterEvent recurses through containers, so only controls without children
			// get Control_Enter.
			foreach (Control cn in this.Controls)
			{
				this.RegisterEnterEvent(cn);
			}

			// The type test guards the cast, and MakeTransparent changes the button's own image in
			// place.
			if ((this.buttonHelp.Image != null) &&
				(this.buttonHelp.Image is Bitmap))
			{
				((Bitmap)this.buttonHelp.Image).MakeTransparent(Color.Magenta);
			}

			foreach (Control cn in GetDescendants(this))
			{
				if (cn is CheckBox)
				{
					this.TransparentCheckBoxImage((CheckBox)cn);
				}
			}

			// Each alignment checkbox tooltip is split by DevideToolTipString, with the first part
			// going to the plain field and the second to the field ending in V; a part that is
			// absent leaves its field empty, so a one-element result gives an empty V field.
			string[] items =
					MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxAlignLeft));

			if (items.Length > 0)
			{
				mToolTipJustifyLeft = items[0];
			}
			else
			{
				mToolTipJustifyLeft = string.Empty;
			}

			if (items.Length > 1)
			{
				mToolTipJustifyLeftV = items[1];
			}
			else
			{
				mToolTipJustifyLeftV = string.Empty;
			}

			items =
					MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxAlignCenter));

			if (items.Length > 0)
			{
				mToolTipJustifyHorizontalCenter = items[0];
			}
			else
			{
				mToolTipJustifyHorizontalCenter = string.Empty;
			}

			if (items.Length > 1)
			{
				mToolTipJustifyHorizontalCenterV = items[1];
			}
			else
			{
				mToolTipJustifyHorizontalCenterV = string.Empty;
			}

			items =
					MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxAlignRight));

			if (items.Length > 0)
			{
				mToolTipJustifyRight = items[0];
			}
			else
			{
				mToolTipJustifyRight = string.Empty;
			}

			if (items.Length > 1)
			{
				mToolTipJustifyRightV = items[1];
			}
			else
			{
				mToolTipJustifyRightV = string.Empty;
			}

			items =
					MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxAlignEven));

			if (items.Length > 0)
			{
				mToolTipJustifyEven = items[0];
			}
			else
			{
				mToolTipJustifyEven = string.Empty;
			}

			if (items.Length > 1)
			{
				mToolTipJustifyEvenV = items[1];
			}
			else
			{
				mToolTipJustifyEvenV = string.Empty;
			}

			this.LoadProperty();

			// Removed again in PropertyDataWindow_Disposed, which keeps settings from holding a
			// disposed window.
			Properties.Settings.Default.PropertyChanged +=
				new PropertyChangedEventHandler(Settings_PropertyChanged);

			// The filter sees messages for the whole application thread, not only this window,
			// until it is removed on dispose.
			Application.AddMessageFilter(this);
			this.Disposed += new EventHandler(this.PropertyDataWindow_Disposed);
		}

		/// <summary>
		/// マウスのシステムイベント。
		/// </summary>
		/// <param name="m">イベントメッセージ。</param>
		/// <returns>制御を止める場合はtrue</returns>
		public bool PreFilterMessage(ref Message m)
		{
			// Only left, middle and right button-down messages, client and non-client, are
			// inspected; every other message passes straight through.
			switch (m.Msg)
			{
				case Constants.WM_RBUTTONDOWN:
				case Constants.WM_NCRBUTTONDOWN:
				case Constants.WM_MBUTTONDOWN:
				case Constants.WM_LBUTTONDOWN:
				case Constants.WM_NCLBUTTONDOWN:
				case Constants.WM_NCMBUTTONDOWN:

					if (this.Disposing == true)
					{
						break;
					}

					bool parentActive;
					// parentActive becomes true when the top-level form does not contain focus,
					// and false when there is no top-level control; the click is examined only
					// while it is false.
					if (this.TopLevelControl == null)
					{
						parentActive = false;
					}
					else
					{
						parentActive = !(this.TopLevelControl.ContainsFocus);
					}

					// FromHandle yields null for windows that are not WinForms controls, and such
					// clicks are ignored.
					Control cn = Control.FromHandle(m.HWnd);

					if ((cn != null) && (parentActive == false))
					{
						Rectangle mouse;
						bool thisClick = false;
						bool prevClick = false;
						Point position;

						// The Point(int) constructor takes x from the low word and y from the high
						// word. Non-client messages carry screen coordinates, while client
						// messages are relative to cn and are converted: (10,20) in a control
						// whose client origin is at screen (300,100) becomes (310,120).
						position = new Point(m.LParam.ToInt32());

						if ((m.Msg == Constants.WM_NCRBUTTONDOWN) ||
							(m.Msg == Constants.WM_NCLBUTTONDOWN) ||
							(m.Msg == Constants.WM_NCMBUTTONDOWN))
						{
							mouse = new Rectangle(position, new Size());
						}
						else
						{
							mouse = cn.RectangleToScreen((new Rectangle(position, new Size())));
						}

						// thisClick marks a click inside any pane of the dock panel, and prevClick
						// marks a click inside the pane that hosts this window.
						foreach (DockPane pn in this.DockPanel.Panes)
						{
							Size size = pn.Size;
							Rectangle area =
								pn.RectangleToScreen(new Rectangle(0, 0, size.Width, size.Height));

							if (area.Contains(mouse.Location) == true)
							{
								thisClick = true;

								if (pn == this.Pane)
								{
									prevClick = true;
								}
							}
						}

						// A click inside this window's own pane but outside this window's screen
						// rectangle counts as prevClickOutside.
						Size tgSize = this.Size;
						Rectangle tgArea =
							this.RectangleToScreen(new Rectangle(0, 0, tgSize.Width, tgSize.Height));
						bool thisClickInside = tgArea.Contains(mouse.Location);
						bool prevClickOutside = prevClick && !thisClickInside;

						// Clicks outside every pane, inside the own pane but outside the window,
						// or on a ToolStrip validate first; returning true on failure swallows the
						// click so the focus stays on the invalid entry.
						if ((this.ActiveControl != null) &&
							((thisClick == false) || (prevClickOutside == true) || (cn is ToolStrip)))
						{
							bool flag = this.Validate(true);

							if (flag == false)
							{
								return true;
							}

							break;
						}
						else if ((thisClick == true) && (prevClick == false) &&
							(this.ActiveControl != null))
						{
							// A click on another pane while this window holds an active control
							// validates the pending edit first, and is swallowed only when that
							// validation fails.
							bool flag = this.Validate(true);

							if (flag == false)
							{
								return true;
							}

							break;
						}
					}

					break;

				default:
					break;
			}

			// Returning false lets the message be dispatched normally.
			return false;
		}

		#region プロパティ

		/// <summary>
		/// 選択されたアイテムを返却します。
		/// </summary>
		public object CurrentObject
		{
			get { return mCurrentObject; }

			set
			{
				// The previous object is kept so the reference comparison below can detect a real
				// change after the reload.
				object currentObject = mCurrentObject;

				mCurrentObject = value;

				// The window reloads before the modal form receives the same object, so both show
				// one selection.
				this.LoadProperty();

				if (mModalForm != null)
				{
					mModalForm.CurrentObject = value;
				}

				// Only a different object resets the scroll to the top and, while the help button
				// is visible, stores it as the next control to activate.
				if (currentObject != value)
				{
					this.AutoScrollPosition = new Point(0, 0);

					if (this.buttonHelp.Visible == true)
					{
						mNextActivateControl = this.buttonHelp;
					}
				}
			}
		}
		#endregion

		private void RegisterEnterEvent(Control control)
		{
			// Containers are only walked through; their leaf descendants receive the handler.
			if (control.HasChildren == true)
			{
				foreach (Control cn in control.Controls)
				{
					this.RegisterEnterEvent(cn);
				}
			}
			else
			{
				control.Enter += new EventHandler(this.Control_Enter);
			}
		}

		#region ハンドラ

		/// <summary>
		/// ウィンドウが作成されたときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void PropertyDataWindow_Load(object sender, EventArgs e)
		{
			try
			{
				// Widened by 12 pixels on every Load, so a minimum width of 300 becomes 312.
				int minWidth = this.MinimumSize.Width + 12;
				this.MinimumSize = new Size(minWidth, this.MinimumSize.Height);

				this.AutoScroll = true;
				this.AutoScrollMinSize = new Size(0, 0);

				// Only the DualFont bit is cleared, and the other language options of each rich
				// text box stay as they were.
				this.richTextBoxData.LanguageOption &=
					~RichTextBoxLanguageOptions.DualFont;

				this.richTextBoxDataPresetLayout.LanguageOption &=
					~RichTextBoxLanguageOptions.DualFont;
			}
			catch (Exception exce)
			{
				MessageBox.Show(
					exce.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 設定の値が変更されたときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void Settings_PropertyChanged(
			object sender,
			PropertyChangedEventArgs e)
		{
			try
			{
				// Only UnitOfLength triggers a reload, since displayed lengths depend on it; other
				// settings are ignored.
				if (e.PropertyName == "UnitOfLength")
				{
					this.LoadProperty();
				}
			}
			catch (Exception exce)
			{
				MessageBox.Show(
					exce.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// ウィンドウが破棄されたときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void PropertyDataWindow_Disposed(object sender, EventArgs e)
		{
			try
			{
				// Failures during teardown are swallowed by the empty catch, so a later step
				// cannot stop disposal.
				Application.RemoveMessageFilter(this);

				if (this.Icon != null)
				{
					// Frees the handle made by GetHicon in the constructor, then clears Icon so
					// the destroyed handle is not used again.
					DestroyIcon(this.Icon.Handle);
					this.Icon = null;
				}

				Properties.Settings.Default.PropertyChanged -=
					new PropertyChangedEventHandler(Settings_PropertyChanged);
			}
			catch
			{
			}
		}

		/// <summary>
		/// ドッキングの状態が変わったときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void PropertyDataWindow_DockStateChanged(object sender, EventArgs e)
		{
			try
			{
				// Every dock window's minimum is first reset to zero, so a minimum left on a
				// window this form no longer sits in does not persist.
				foreach (DockWindow dw in this.DockPanel.DockWindows)
				{
					dw.MinimumSize = new Size(0, 0);
				}

				// Docked left or right, the hosting dock window keeps this form's minimum width,
				// and the side portion is raised to at least that width: a portion of 200 with a
				// 312 minimum becomes 312.
				if ((this.Pane != null) && (this.Pane.DockWindow != null))
				{
					switch (this.Pane.DockWindow.DockState)
					{
						case DockState.DockLeft:

							this.Pane.DockWindow.MinimumSize =
								new Size(this.MinimumSize.Width, 0);

							this.Pane.DockPanel.DockLeftPortion =
								Math.Max(
									this.Pane.DockPanel.DockLeftPortion,
									this.MinimumSize.Width);

							break;

						case DockState.DockRight:

							this.Pane.DockWindow.MinimumSize =
								new Size(this.MinimumSize.Width, 0);

							this.Pane.DockPanel.DockRightPortion =
								Math.Max(
									this.Pane.DockPanel.DockRightPortion,
									this.MinimumSize.Width);

							break;

						default:
							break;
					}
				}
			}
			catch (Exception exce)
			{
				MessageBox.Show(
					exce.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// ウィンドウの表示状態が変わったときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void PropertyDataWindow_VisibleChanged(
			object sender,
			EventArgs e)
		{
			try
			{
				// A reload happens only when the window becomes visible, not when it is hidden.
				if (this.Visible == true)
				{
					this.LoadProperty();
				}
			}
			catch (Exception exce)
			{
				MessageBox.Show(
					exce.Message,
					Properties.Settings.Default.ApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// ウィンドウがアクティブになったときに呼び出されるイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元。</param>
		/// <param name="e">イベント引数。</param>
		private void PropertyDataWindow_Enter(object sender, EventArgs e)
		{
			// mActivating is set on entering the window; it is left for other members of the class
			// to read and clear.
			mActivating = true;
		}
		#endregion

		#region イベント

		/// <summary>
		/// 改行文字の復号化タイプを返却
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetLineFeedTypes;

		/// <summary>
		/// 1行内の文字数を返却
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetCharsPerLine;

		/// <summary>
		/// 行間間隔
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetLineFeedPitch;

		/// <summary>
		/// 改行文字
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetLineFeedString;

		/// <summary>
		/// 改行文字の取得値フラグ
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetLineFeedableChars;

		/// <summary>
		/// 罫線を用いた文字補正を行うか
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetUseRectangleAdjust;

		/// <summary>
		/// 罫線を用いた文字補正
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetRectangleAdjust;

		/// <summary>
		/// 最少行数
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetMinimumNumberOfLines;

		/// <summary>
		/// 抽出時のみ印字を行う
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetPrintableOnlyWhenDump;

		/// <summary>
		/// KeyBoの間違い文字を編集を可能にする
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetTextEditingForLorveVelCompatibility;

		/// <summary>
		/// 参照位置と物件を上下端どちらにするか
		/// </summary>
		public event EventHandler<SetRelativePositionEventArgs> SetIsSpecifyVerticalPositionAsRelativePosition;

		/// <summary>
		/// 参照物件
		/// </summary>
		public event EventHandler<SetRelativePositionEventArgs> SetUnderlyingObject;

		/// <summary>
		/// 参照位置
		/// </summary>
		public event EventHandler<SetRelativePositionEventArgs> SetRelativeValue;

		/// <summary>
		/// 基準位置Y座標
		/// </summary>
		public event EventHandler<SetRelativePositionEventArgs> GetSelectedItemsBasePointYDot;
		#endregion
	}
}
