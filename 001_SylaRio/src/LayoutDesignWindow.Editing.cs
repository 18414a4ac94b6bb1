/*
 * Layout editing for the design window: creating layout objects from a chosen object type and
 * screen rectangle, checking that Windows fonts can be found, running the barcode wizard, drawing
 * the drag-selection rectangle, and routing undo, redo, cut, copy and paste. Object creation runs
 * inside one undo transaction whose selection is set and committed in a finally block, so the
 * commit happens even when creation throws or the user cancels. The edit commands pick their
 * target by theme. In the Layout, HeadLabel and TailLabel themes, a visible textBoxInput takes the
 * text operation, and otherwise the items of the selected trackers are used. In the Input theme,
 * the call goes to whichever input design control is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DalleTro;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Undo;
using DalleTro.ClipboardData;
using DalleTro.Finder;

using SylaRio.Language;
using SylaRio.BarcodeWizard;

namespace SylaRio
{
	public partial class LayoutDesignWindow : Form, IMessageFilter
	{
		#region オブジェクトの作成

		/// <summary>
		/// レイアウトにレイアウトフレームオブジェクトを作成します。
		/// </summary>
		/// <param name="objectType">レイアウトオブジェクトの種類</param>
		/// <param name="layoutRectangle">オブジェクトの矩形</param>
		/// <param name="rotation">オブジェクトの回転方向</param>
		private void CreateLayoutObject(MdiMainFrame.LayoutObjectType objectType, Rectangle layoutRectangle, RotationTypes rotation)
		{
			LayoutUndoManager undo = mLayout.UndoManager;

			LayoutUndoTransaction trans = undo.StartTransaction();
			// Declared outside the try so the finally block can attach it to the transaction; it
			// stays empty when nothing is created.
			List<ILayoutLocatedItem> selectionItems = new List<ILayoutLocatedItem>();
			try
			{
				bool isHeadLabel = (mTheme == FormThemeTypes.HeadLabel);
				bool isTailLabel = (mTheme == FormThemeTypes.TailLabel);
				// This count is passed to every Create call; it is 1 unless the theme is Layout.
				int layoutSetPrintCount = 1;
				if (mTheme == FormThemeTypes.Layout)
				{
					layoutSetPrintCount = mFormThemeLayoutSetPrintCount;
				}

				LayoutItem item;
				LayoutSettings lS = mLayout.Settings;
				PrinterInfo printerInfo = lS.PrinterInfo;
				InputDeviceInfo inputDeviceInfo = lS.InputDeviceInfo;
				// The dragged rectangle is in display coordinates and is converted to printer
				// coordinates before any item is built.
				Rectangle printerRect = mLayout.DisplayToPrinter(layoutRectangle);
				switch (objectType)
				{
					case MdiMainFrame.LayoutObjectType.String:			// 文字列
						item = mLayout.CreateText(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Barcode:			// バーコード
						item = mLayout.CreateBarcode(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Price:			// 価格
						item = mLayout.CreatePrice(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.DateTime:		// 日時
						item = mLayout.CreateDateTime(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Sequence:		// 連番
						item = mLayout.CreateSequence(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.GraphicField:	// 画像フィールド
						// addTable stays true only when the layout has no graphic field yet, so a
						// table can be requested only for the first graphic field.
						bool addTable = true;
						foreach (LayoutItem li in mLayout.UserItems)
						{
							if (li is LayoutItemGraphicField)
							{
								addTable = false;
								break;
							}
						}
						IList<InputDeviceGraphicTableInfo> tableInfos = (inputDeviceInfo == null)? null : inputDeviceInfo.TableInfo.GraphicTables;
						// A table is taken only when the input device defines exactly one graphic
						// table; with zero or several, graphicTableInfo is null and the plain
						// creation branch runs.
						InputDeviceGraphicTableInfo graphicTableInfo = (tableInfos != null && tableInfos.Count == 1)? tableInfos[0] : null;
						ProjectItemFinder finder = mProjectLayout.ProjectFinder;
						ProjectTable projectTable = (graphicTableInfo == null)? null : mProjectLayout.ProjectFinder.GetProjectTable(graphicTableInfo.No);
						// The table-request path needs all of these: a first graphic field, a
						// single device table, no project table with that number yet, and a
						// standard project. If the project belongs to another application or is
						// read-only, a warning is shown and item stays null, so nothing is created
						// or selected.
						if (addTable && graphicTableInfo != null && projectTable == null && finder.IsStandardProject)
						{
							if (finder.IsBelongingToOtherApp)
							{
								PathUtils pathUtils = PathUtils.GetInstanceForProject(finder.Project);
								// The title of the application that owns the project is formatted
								// into the warning.
								string belongingAppTitle = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
								string message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarningForGraphicField, belongingAppTitle);
								MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								item = null;
							}
							else if (finder.ReadOnly)
							{
								MessageBox.Show(MessageString.FileReadOnlyWarningForGraphicField, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								item = null;
							}
							else
							{
								item = mLayout.CreateGraphicField(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount);
								OnCreateTableRequest(graphicTableInfo.No);
							}
						}
						else
						{
							item = mLayout.CreateGraphicField(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount);
						}
						break;
					case MdiMainFrame.LayoutObjectType.Graphic:			// 画像
						Bitmap bitmap;
						if (printerInfo == null)
						{
							bitmap = null;
						}
						else
						{
							float density = printerInfo.BasicInfo.HeadDensity;
							// For example, a head density of 8 selects LogoFrame8 and 12 selects
							// LogoFrame12. Without printer info, a null bitmap is passed to
							// CreateGraphic.
							if (density <= 8)
							{
								bitmap = Properties.Resources.LogoFrame8;
							}
							else
							{
								bitmap = Properties.Resources.LogoFrame12;
							}
						}
						item = mLayout.CreateGraphic(printerRect, rotation, bitmap, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Line:			// 線
						item = mLayout.CreateLine(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Frame:			// 枠
						item = mLayout.CreateFrame(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Table:			// 表
						item = mLayout.CreateTable(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
					case MdiMainFrame.LayoutObjectType.Command:			// コマンド
						// Without input device info, a plain command is created.
						if (inputDeviceInfo != null && inputDeviceInfo.IsAvailableCommandField)
						{
							// A command field is created only when the input device reports that
							// command fields are available.
							item = mLayout.CreateCommandField(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
						}
						else
						{
							item = mLayout.CreateCommand(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount); break;
						}
					case MdiMainFrame.LayoutObjectType.BarcodeWizard:	// バーコード（ウィザード）
						// InitBarcode does not place the item; it is added only if the wizard ends
						// with OK. On cancel, item is set to null, so nothing is selected.
						item = mLayout.InitBarcode(printerRect, rotation, isHeadLabel, isTailLabel, layoutSetPrintCount);
						if (item != null)
						{
							// The wizard pages all edit this same barcode instance, so the
							// settings chosen there are already on the item when it is added.
							DialogResult result = ShowBarcodeWizard((LayoutItemBarcode)item);
							if (result == DialogResult.OK)
							{
								mLayout.AddItem(item);
								// mLayoutUpdate is set only on this path.
								mLayoutUpdate = true;
							}
							else
							{
								item = null;
							}
						}
						break;
					default:											// 不正値
						// An unknown object type leaves item null, so the selection below is
						// cleared.
						item = null; break;
				}

				// 作成したデータを選択状態にする。
				if (item != null)
				{
					selectionItems.Add(item);
				}
				// Called even with an empty list, which clears the previous selection when no item
				// was created.
				SelectLayoutObject(selectionItems);
			}
			finally
			{
				// The selection is stored on the transaction before the commit, and the commit
				// runs whether creation succeeded, was cancelled or threw.
				trans.SelectedLocatedItems = selectionItems;
				undo.CommitTransaction(trans);
			}
			// Notified only after the transaction is committed. Design mode is then reset to None,
			// so each creation ends the current placing mode.
			OnSelectedItemChanged();

			((MdiMainFrame)ParentForm).SetDesignMode(MdiMainFrame.LayoutObjectType.None);
		}

		/// <summary>
		/// レイアウト上に配置したフォントを持つレイアウトオブジェクトのフォントが正しく設定されているかどうかを確認します。
		/// </summary>
		/// <returns>確認した結果が問題なしと判定された場合は true。それ以外は false。</returns>
		private bool CheckWindowsFont()
		{
			// Collects the printable field items whose Windows font cannot be loaded. Only items
			// printable in TestPrint mode that use FontTypes.WindowsFont with the Windows font
			// enabled are probed.
			List<LayoutItemField> fonts = new List<LayoutItemField>();
			foreach (LayoutItem li in mLayout.UserItems)
			{
				LayoutItemField fieldItem = li as LayoutItemField;
				if (fieldItem != null)
				{
					bool printable = fieldItem.IsPrintableItem(LayoutItem.EditMode.TestPrint);
					if (printable)
					{
						bool need = true;
						need = need && (fieldItem.FontType == FontTypes.WindowsFont);
						need = need && fieldItem.IsEnabledWindowsFont;
						if (need)
						{
							try
							{
								// Reading the property is the probe; the value is unused, and only
								// a FontNotFoundException marks the item.
								System.Drawing.Font font = fieldItem.WindowsFont;
							}
							catch (FontNotFoundException)
							{
								fonts.Add(fieldItem);
							}
						}
					}
				}
			}
			// True when no font is missing. Otherwise one line per failing item is appended to the
			// warning and false is returned.
			bool result = (fonts.Count <= 0);
			if (!result)
			{
				string message = ErrorMessage.FontNotFound;
				foreach (LayoutItemField li in fonts)
				{
					message += "\n";
					// Leading spaces are removed from the item name before it is shown.
					string name = li.Name.TrimStart(new char[]{' '});
					message += string.Format(CultureInfo.InvariantCulture, ErrorMessage.FontNotFoundItem, name, li.FontName);
				}
				MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return result;
		}

		/// <summary>
		/// バーコードウィザードを表示します。
		/// </summary>
		/// <param name="barcode">バーコード項目</param>
		/// <returns>ウィザードダイアログのもどり値</returns>
		private DialogResult ShowBarcodeWizard(LayoutItemBarcode barcode)
		{
			// The pages are added in wizard order: item name, barcode type, format selection,
			// format detail and barcode detail. The dialog's modal result is returned to
			// CreateLayoutObject.
			BarcodeWizard.WizardFrame frameForm = new BarcodeWizard.WizardFrame();
			frameForm.Text = Strings.BarcodeWizardTitle;
			frameForm.AddPage(new ItemNamePage(barcode));
			frameForm.AddPage(new BarcodeTypePage(barcode));
			frameForm.AddPage(new FormatSelectionPage(barcode));
			frameForm.AddPage(new FormatDetailPage(barcode));
			frameForm.AddPage(new BarcodeDetailPage(barcode));
			return frameForm.ShowDialog();
		}

		#endregion


		#region ドラッグ選択

		/// <summary>
		/// ドラッグ選択の矩形を描画
		/// </summary>
		/// <param name="g">対象のグラフィックス</param>
		private void DrawDragRectangle(Graphics g)
		{
			// Nothing is drawn unless a drag selection is in progress.
			if (mDragMode == false)
			{
				return;
			}

			//マウスイベント（移動、ダウン）の座標から矩形を求めます
			int x = Math.Min(mDragStartPoint.X, mDragEndPoint.X);
			// The rectangle is normalized so that dragging in any direction works. For example,
			// start (50,40) and end (10,70) give x=10, y=40, width 40 and height 30.
			int width = Math.Abs(mDragEndPoint.X - mDragStartPoint.X);
			int y = Math.Min(mDragStartPoint.Y, mDragEndPoint.Y);
			int height = Math.Abs(mDragEndPoint.Y - mDragStartPoint.Y);

			//線を描画
			g.DrawRectangle(Pens.Magenta, x, y, width, height);
		}

		#endregion


		#region 操作メソッド

		/// <summary>
		/// バッファのデータを破棄し、直前の操作を取り消す。
		/// </summary>
		public void Undo()
		{
			if (mLayout == null)
			{
				return;
			}

			bool undone;
			// In the layout themes, a visible text box consumes the undo, and the layout's own
			// undo is skipped.
			if (mTheme == FormThemeTypes.Layout || mTheme == FormThemeTypes.HeadLabel || mTheme == FormThemeTypes.TailLabel)
			{
				if (textBoxInput.Visible)
				{
					textBoxInput.Undo();
					undone = true;
				}
				else
				{
					undone = false;
				}
			}
			else if (mTheme == FormThemeTypes.Input)
			{
				if (inputDesignControl.Visible)
				{
					// The design control reports whether it had an edit to undo; if not, the
					// layout undo below runs.
					undone = inputDesignControl.UndoEditingControl();
				}
				else if (smartInputDesignControl.Visible)
				{
					undone = smartInputDesignControl.UndoEditingControl();
				}
				else
				{
					undone = false;
				}
			}
			else
			{
				undone = false;
			}

			// The layout undo stack is used only when no editing control handled the undo, and the
			// returned transaction is passed to Undone.
			if (!undone)
			{
				UndoTransaction trans = mLayout.Undo();
				Undone(trans);
			}
		}

		/// <summary>
		/// バッファのデータを破棄し、直前の取消操作を取り消す。
		/// </summary>
		public void Redo()
		{
			if (mLayout == null)
			{
				return;
			}

			// Redo has no text-box or control routing and always goes to the layout redo stack.
			UndoTransaction trans = mLayout.Redo();
			Undone(trans);
		}

		/// <summary>
		/// バッファのデータを破棄し、直前の操作を切り取りに変更する。
		/// </summary>
		public void Cut()
		{
			if (mTheme == FormThemeTypes.Layout || mTheme == FormThemeTypes.HeadLabel || mTheme == FormThemeTypes.TailLabel)
			{
				if (textBoxInput.Visible)
				{
					textBoxInput.Cut();
				}
				else
				{
					// With no selected trackers, cut does nothing.
					if (mListTracker.Count > 0)
					{
						List<ILayoutLocatedItem> items = new List<ILayoutLocatedItem>();
						foreach (Tracker tracker in mListTracker)
						{
							ILayoutLocatedItem li = tracker.LocatedItem;
							// A group is expanded: all of its layout items are added first, and
							// then the group itself, so the members travel with it.
							LayoutGroup lg = li as LayoutGroup;
							if (lg != null)
							{
								foreach (LayoutItem item in lg.AllLayoutItems)
								{
									items.Add(item);
								}
							}
							items.Add(li);
						}
						ILayoutLocatedItem[] cutItems = items.ToArray();
						mLayout.CutItems(cutItems);
						// The selection is cleared because the cut items no longer have trackers.
						SelectLayoutObject(null);
					}
				}
			}
			else if (mTheme == FormThemeTypes.Input)
			{
				if (inputDesignControl.Visible)
				{
					inputDesignControl.Cut();
				}
				else if (smartInputDesignControl.Visible)
				{
					smartInputDesignControl.Cut();
				}
			}
		}

		/// <summary>
		///  バッファのデータを破棄し、直前の操作を文字列/レイアウトオブジェクトにコピーする。
		/// </summary>
		public void Copy()
		{
			if (mTheme == FormThemeTypes.Layout || mTheme == FormThemeTypes.HeadLabel || mTheme == FormThemeTypes.TailLabel)
			{
				if (textBoxInput.Visible)
				{
					textBoxInput.Copy();
				}
				else
				{
					// The selection is expanded the same way as in Cut, with group members added
					// before their group.
					if (mListTracker.Count > 0)
					{
						List<ILayoutLocatedItem> items = new List<ILayoutLocatedItem>();
						foreach (Tracker tracker in mListTracker)
						{
							ILayoutLocatedItem li = tracker.LocatedItem;
							LayoutGroup lg = li as LayoutGroup;
							if (lg != null)
							{
								foreach (LayoutItem item in lg.AllLayoutItems)
								{
									items.Add(item);
								}
							}
							items.Add(li);
						}
						ILayoutLocatedItem[] copyItems = items.ToArray();
						mLayout.CopyItems(copyItems);
					}
				}
				// Called in the layout themes after either a text copy or an item copy, including
				// when nothing was selected.
				OnCopyObject();
			}
			else if (mTheme == FormThemeTypes.Input)
			{
				if (inputDesignControl.Visible)
				{
					inputDesignControl.Copy();
				}
				else if (smartInputDesignControl.Visible)
				{
					smartInputDesignControl.Copy();
				}
			}
		}

		/// <summary>
		/// バッファの文字列を設定する。
		/// </summary>
		public void Paste()
		{
			if (mTheme == FormThemeTypes.Layout || mTheme == FormThemeTypes.HeadLabel || mTheme == FormThemeTypes.TailLabel)
			{
				// While the text box is visible, no layout paste is done here.
				if (textBoxInput.Visible)
				{
				}
				else
				{
					IDataObject dataObj = Clipboard.GetDataObject();
					ILayoutLocatedItem[] pasteItems;
					if (dataObj == null)
					{
						pasteItems = null;
					}
					else
					{
						LayoutLocatedItemData data;
						// Only clipboard data in the LayoutLocatedItemData format is pasted; any
						// other format leaves pasteItems null, so nothing happens.
						bool pastable = dataObj.GetDataPresent(typeof(LayoutLocatedItemData));
						if (pastable)
						{
							data = dataObj.GetData(typeof(LayoutLocatedItemData)) as LayoutLocatedItemData;
						}
						else
						{
							data = null;
						}

						if (data == null)
						{
							pasteItems = null;
						}
						else
						{
							pasteItems = data.GetItems();
						}
					}

					if (pasteItems != null)
					{
						// The head and tail label flags come from the theme, and
						// mFormThemeLayoutSetPrintCount is passed directly for every theme.
						IList<ILayoutLocatedItem> items = mLayout.PasteItems(pasteItems, mFormThemeLayoutSetPrintCount, (mTheme == FormThemeTypes.HeadLabel), (mTheme == FormThemeTypes.TailLabel));
						if (items.Count > 0)
						{
							// Selection uses the items from the clipboard data, while the
							// emptiness check uses the list that PasteItems returns.
							SelectLayoutObject(pasteItems);
						}
					}
				}
			}
			else if (mTheme == FormThemeTypes.Input)
			{
				if (inputDesignControl.Visible)
				{
					inputDesignControl.Paste();
				}
				else if (smartInputDesignControl.Visible)
				{
					smartInputDesignControl.Paste();
				}
			}
		}

		#endregion
	}
}
