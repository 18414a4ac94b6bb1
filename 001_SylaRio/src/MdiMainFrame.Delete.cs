/*
 * Pastes clipboard items into the active project and deletes selected project items from it. Each
 * paste method stops early when there is no active project and checks the new total against a
 * limit from the project's device or printer information, throwing
 * ExceededMaximumNumberOfItemException before anything changes. Layouts and tables also compare
 * the printer recorded with the pasted data against the project's printer and ask the user before
 * going on. The paste methods then paste each non-null item and save and archive the project once;
 * all but the layout paste then redraw the design windows. Each delete method can ask a Yes/No
 * question first, deletes item by item, closing design windows where needed, and saves once at the
 * end.
 */
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using ToolTypes = SylaRio.Properties.ToolTypes;

namespace SylaRio
{
	/// <summary>
	/// 多重ドキュメントメイン フレーム。
	/// </summary>
	public partial class MdiMainFrame : System.Windows.Forms.Form, IProgress
	{
		#region 貼り付け処理

		/// <summary>
		/// レイアウトを貼り付ける。
		/// </summary>
		/// <param name="layouts">レイアウトのリスト</param>
		/// <param name="group">貼り付け先のグループ</param>
		/// <returns>処理結果</returns>
		private OperationMessageCollection PasteLayouts(IList<ProjectLayout> layouts, ProjectGroup group)
		{
			// This collection is returned on every exit, so when there is no active project, the
			// printer data cannot be resolved or the user cancels, the caller gets an empty
			// result.
			OperationMessageCollection operationMessages = new OperationMessageCollection();

			// アクティブなプロジェクト
			Project project = this.ActiveProject;

			if (project == null)
			{
				return operationMessages;
			}

			// レイアウトの最大数を超えていないかチェックする
			InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;

			if (inputDeviceInfo != null)
			{
				// The total counts every entry in the list, including nulls, templates and preset
				// layouts that the paste loop skips. Example: 8 layouts in the project, 3 pasted
				// and PrintFormatNoMax 10 give 11, which exceeds 10 and throws before any layout
				// is pasted.
				int layoutCount = project.Layouts.Count + layouts.Count;

				if (inputDeviceInfo.FormatInfo.PrintFormatNoMax < layoutCount)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			// テンプレートを取得する
			Layout templateReference = null;

			// The first ordinary layout (not a template or preset layout) with a non-null
			// LayoutReference supplies the printer settings that stand for the whole pasted set.
			foreach (ProjectLayout layout in layouts)
			{
				if ((layout != null) && !(layout is ProjectTemplate) && !(layout is ProjectPresetLayout))
				{
					templateReference = layout.LayoutReference;
				}

				if (templateReference != null)
				{
					break;
				}
			}

			// プリンタ情報が異なるとき
			if (templateReference != null)
			{
				// プロジェクトのプリンタ情報を取得する
				LayoutSettings	layoutSettings = project.LayoutSettings;
				// The project's printer number and input device type together are the key for
				// DeviceInfo.GetDeviceInfo.
				int				printerNo = layoutSettings.PrinterNo;
				string			inputDeviceType = layoutSettings.InputDeviceType;
				DeviceInfo		projectDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceType);

				// プロジェクトのプリンタ情報が取得できないとき
				if (projectDeviceInfo == null)
				{
					// If the project's own printer cannot be resolved, the paste is dropped
					// without any message to the user.
					return operationMessages;
				}

				// プリンタ情報が取得できないとき
				LayoutSettings	otherLayoutSettings = templateReference.Settings;
				int				otherPrinterNo = otherLayoutSettings.PrinterNo;
				string			otherInputDeviceType = otherLayoutSettings.InputDeviceType;
				// The pasted layout's printer is looked up with the same pair of values taken from
				// its own settings.
				DeviceInfo		deviceInfo = DeviceInfo.GetDeviceInfo(otherPrinterNo, otherInputDeviceType);

				if (deviceInfo == null)
				{
					// Unlike the project lookup above, an unknown printer on the pasted data is
					// reported to the user before the empty result is returned.
					MessageBox.Show(ErrorMessage.NotSupportedPrinterData, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return operationMessages;
				}

				// プリンタが異なるとき
				if ((otherPrinterNo != printerNo) || (otherInputDeviceType != inputDeviceType))
				{
					// ユーザに連続処理の確認をする
					string clipboardPrinterName = deviceInfo.PrinterInfo.Name;
					string projectPrinterName = projectDeviceInfo.PrinterInfo.Name;
					// The first placeholder receives the clipboard printer's name and the second
					// the project printer's name.
					string message = string.Format(CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter, clipboardPrinterName, projectPrinterName);
					DialogResult result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

					if (result != DialogResult.OK)
					{
						// Any answer other than OK, including closing the box, ends the paste
						// before a layout is added.
						return operationMessages;
					}
				}
			}

			// グループを選択してから貼り付けをしないとき
			if (group == null)
			{
				// グループを選択する
				group = SelectGroupWithoutTemplate();

				// A null group here means no target was chosen, so nothing is pasted and the
				// result stays empty.
				if (group == null)
				{
					return operationMessages;
				}
			}

			bool pasted = false;

			foreach (ProjectLayout layout in layouts)
			{
				// This uses the same filter as the template search, so only ordinary, non-null
				// layouts are pasted.
				if ((layout != null) && !(layout is ProjectTemplate) && !(layout is ProjectPresetLayout))
				{
					// Each layout gets its own collection so that SetFileInfo labels only that
					// layout's messages with its name before they join the overall result.
					OperationMessageCollection operationMessagesTemp = new OperationMessageCollection();

					// クリップボードのデータをチェックする
					OperationMessageCollection operationMessages2 = this.CheckLayoutForPaste(layout);
					operationMessagesTemp.AddRange(operationMessages2);

					// 貼り付けをする
					OperationMessageCollection operationMessages3 = project.PasteLayout(layout, group);
					operationMessagesTemp.AddRange(operationMessages3);
					// The flag is set only after PasteLayout returns. If that call throws, the
					// exception leaves this method and the save below is not reached.
					pasted = true;

					// ファイル情報をセットする
					operationMessagesTemp.SetFileInfo(MessageFileTypes.Layout, layout.ToString());

					operationMessages.AddRange(operationMessagesTemp);
				}
			}

			// 貼り付けているとき
			if (pasted)
			{
				// プロジェクトを保存してアーカイブする
				project.SaveProjectAndArchive();

				// レイアウト数をチェックする
				this.CheckLayoutEntryMax();
			}

			// The result holds the check and paste messages of every pasted layout, in list order.
			return operationMessages;
		}

		/// <summary>
		/// レイアウト テーブルを貼り付ける。
		/// </summary>
		/// <param name="tables">レイアウト テーブルのリスト</param>
		/// <returns>処理結果</returns>
		private OperationMessageCollection PasteTables(IList<ProjectTable> tables)
		{
			// The collection is returned empty on the early exits below.
			OperationMessageCollection operationMessages = new OperationMessageCollection();

			// アクティブなプロジェクト
			Project project = this.ActiveProject;

			if (project == null)
			{
				return operationMessages;
			}

			// Outside the eLabeDesigner branch this value stays 0 when every entry is null, and
			// that 0 is what is passed to CheckAddingTableCount.
			TableTypes tableType = 0;

			// eLabeDesignerのとき
			if (Settings.Default.ToolType == ToolTypes.ELabeDesigner)
			{
				// In eLabeDesigner mode tables of mixed types are allowed. They are sorted into
				// three groups, and each group's count is checked against the limit for its type.
				IList<ProjectTable> textTables = new List<ProjectTable>();
				IList<ProjectTable> interactiveTables = new List<ProjectTable>();
				IList<ProjectTable> resourceTables = new List<ProjectTable>();

				foreach (ProjectTable table in tables)
				{
					if (table != null)
					{
						tableType = table.TableType;

						// Embedded is folded into External before the switch, so embedded and
						// external tables are counted together against the External limit.
						if (tableType == TableTypes.Embedded)
						{
							tableType = TableTypes.External;
						}

						switch (tableType)
						{
							case TableTypes.External:
							case TableTypes.Embedded:
								interactiveTables.Add(table);
								break;
							case TableTypes.Text:
								textTables.Add(table);
								break;
							// Any type other than External, Embedded or Text is counted against
							// the Resource limit.
							default:
								resourceTables.Add(table);
								break;
						}
					}
				}

				// Empty groups are not checked, so a paste of only text tables never touches the
				// External or Resource limits.
				if (0 < interactiveTables.Count)
				{
					project.CheckAddingTableCount(TableTypes.External, interactiveTables.Count);
				}

				if (0 < textTables.Count)
				{
					project.CheckAddingTableCount(TableTypes.Text, textTables.Count);
				}

				if (0 < resourceTables.Count)
				{
					project.CheckAddingTableCount(TableTypes.Resource, resourceTables.Count);
				}
			}
			else
			{
				// In other tool types, the first non-null table's type, with Embedded folded to
				// External, becomes the reference type for the whole list.
				foreach (ProjectTable table in tables)
				{
					if (table != null)
					{
						tableType = table.TableType;

						if (tableType == TableTypes.Embedded)
						{
							tableType = TableTypes.External;
						}

						break;
					}
				}

				// すべての形式が等しいかチェックする
				foreach (ProjectTable table in tables)
				{
					if (table != null)
					{
						// Each table's type is folded the same way as the reference before the
						// comparison.
						TableTypes tableType2 = table.TableType;

						if (tableType2 == TableTypes.Embedded)
						{
							tableType2 = TableTypes.External;
						}

						// Example: External and Embedded tables pass together, but an External
						// table followed by a Text table throws NotSupportedException. The count
						// passed to the limit check below includes null entries.
						if (tableType != tableType2)
						{
							throw new NotSupportedException();
						}
					}
				}

				// レイアウト テーブルの最大数を超えていないかチェックする
				project.CheckAddingTableCount(tableType, tables.Count);
			}

			// テンプレートを取得する
			Table templateReference = null;

			// Unlike layouts, any non-null table qualifies, and the first one with a non-null
			// TableReference supplies the printer to compare.
			foreach (ProjectTable table in tables)
			{
				if (table != null)
				{
					templateReference = table.TableReference;
				}

				if (templateReference != null)
				{
					break;
				}
			}

			// プリンタ情報が異なるとき
			if (templateReference != null)
			{
				// プロジェクトのプリンタ情報を取得する
				LayoutSettings	layoutSettings = project.LayoutSettings;
				int				printerNo = layoutSettings.PrinterNo;
				string			inputDeviceType = layoutSettings.InputDeviceType;
				DeviceInfo		projectDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceType);

				// プロジェクトのプリンタ情報が取得できないとき
				if (projectDeviceInfo == null)
				{
					// An unresolvable project printer ends the paste without a message, as in
					// PasteLayouts.
					return operationMessages;
				}

				// プリンタ情報が取得できないとき
				int			templatePrinterNo = templateReference.LoadedPrinterNo;
				// For tables, the printer comes from the Loaded values on the table reference, not
				// from a settings object.
				string		templateInputDeviceType = templateReference.LoadedInputDeviceType;
				DeviceInfo	deviceInfo = DeviceInfo.GetDeviceInfo(templatePrinterNo, templateInputDeviceType);

				if (deviceInfo == null)
				{
					// An unknown printer on the pasted table is reported before the empty result
					// is returned.
					MessageBox.Show(ErrorMessage.NotSupportedPrinterData, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return operationMessages;
				}

				// プリンタが異なるとき
				if ((templatePrinterNo != printerNo) || (templateInputDeviceType != inputDeviceType))
				{
					// ユーザに連続処理の確認をする
					string clipboardPrinterName = deviceInfo.PrinterInfo.Name;
					string projectPrinterName = projectDeviceInfo.PrinterInfo.Name;
					// The same confirmation text as the layout paste is used, with the clipboard
					// printer first and the project printer second.
					string message = string.Format(CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter, clipboardPrinterName, projectPrinterName);
					DialogResult result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

					if (result != DialogResult.OK)
					{
						// Cancel stops the paste before any table is added, although the count
						// checks above have already run.
						return operationMessages;
					}
				}
			}

			bool pasted = false;

			foreach (ProjectTable table in tables)
			{
				if (table != null)
				{
					// Per-table messages are collected separately so that only they receive this
					// table's file information.
					OperationMessageCollection operationMessagesTemp = new OperationMessageCollection();

					// クリップボードのデータをチェックする
					OperationMessageCollection operationMessages2 = this.CheckTableForPaste(table);
					operationMessagesTemp.AddRange(operationMessages2);

					// 貼り付けをする
					OperationMessageCollection operationMessages3 = project.PasteTable(table);
					operationMessagesTemp.AddRange(operationMessages3);
					// Once any table is pasted, the project is saved and all design windows are
					// redrawn with the pasted tables.
					pasted = true;

					// ファイル情報をセットする
					operationMessagesTemp.SetFileInfo(MessageFileTypes.Table, table.ToString());

					operationMessages.AddRange(operationMessagesTemp);
				}
			}

			// 貼り付けているとき
			if (pasted)
			{
				// プロジェクトを保存してアーカイブする
				project.SaveProjectAndArchive();

				// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
				this.LayoutDesignAllRefresh(tables);
			}

			// The result holds messages from CheckTableForPaste and PasteTable for each non-null
			// table.
			return operationMessages;
		}

		/// <summary>
		/// 図形を貼り付ける。
		/// </summary>
		/// <param name="graphics">図形のリスト</param>
		private void PasteGraphics(IList<ProjectGraphic> graphics)
		{
			// アクティブなプロジェクト
			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the graphics are ignored and no error is raised.
				return;
			}

			// 登録数の最大値を超えていないかチェックする
			InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;

			if (inputDeviceInfo != null)
			{
				// Example: GraphicEntryMax 20, 18 graphics in the project and 3 pasted give 21,
				// which throws. The check is skipped when the project has no InputDeviceInfo, and
				// null entries still count.
				int graphicCount = project.Graphics.Count + graphics.Count;

				if (inputDeviceInfo.FunctionInfo.GraphicEntryMax < graphicCount)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			bool pasted = false;

			foreach (ProjectGraphic graphic in graphics)
			{
				// Null entries are skipped without a message.
				if (graphic != null)
				{
					// 図形を貼り付ける
					project.PasteGraphic(graphic);
					// The save and redraw below run once for the whole list rather than once per
					// graphic.
					pasted = true;
				}
			}

			// 貼り付けているとき
			if (pasted)
			{
				// プロジェクトを保存してアーカイブする
				project.SaveProjectAndArchive();

				// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
				this.LayoutDesignAllRefresh(graphics);
			}
		}

		/// <summary>
		/// 外字を貼り付ける。
		/// </summary>
		/// <param name="exChars">外字のリスト</param>
		private void PasteExChars(IList<ProjectExChar> exChars)
		{
			// アクティブなプロジェクト
			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the external characters are ignored.
				return;
			}

			// 登録数の最大値を超えていないかチェックする
			PrinterInfo printerInfo = project.PrinterInfo;

			if (printerInfo != null)
			{
				// The limit here comes from the project's PrinterInfo rather than its
				// InputDeviceInfo. Example: EntryMax 10, 9 existing and 2 pasted give 11, which
				// throws.
				int exCharCount = project.ExChars.Count + exChars.Count;

				if (printerInfo.ExCharInfo.EntryMax < exCharCount)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			bool pasted = false;

			foreach (ProjectExChar exChar in exChars)
			{
				// Null entries are skipped.
				if (exChar != null)
				{
					// 外字を貼り付ける
					project.PasteExChar(exChar);
					// The save and redraw below run once for the whole list.
					pasted = true;
				}
			}

			// 貼り付けているとき
			if (pasted)
			{
				// プロジェクトを保存してアーカイブする
				project.SaveProjectAndArchive();

				// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
				this.LayoutDesignAllRefresh(exChars);
			}
		}

		/// <summary>
		/// 内蔵文字を貼り付ける。
		/// </summary>
		/// <param name="internals">内蔵文字のリスト</param>
		/// <param name="rootInternal">ルート内蔵文字</param>
		private void PasteInternals(IList<ProjectInternal> internals, ProjectInternal rootInternal)
		{
			// アクティブなプロジェクト
			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the internal characters are ignored.
				return;
			}

			// 登録数の最大値を超えていないかチェックする
			PrinterInfo printerInfo = project.PrinterInfo;

			if (printerInfo != null)
			{
				// Internals may be null, in which case only the pasted count is compared.
				int internalCount = internals.Count;

				if (project.Internals != null)
				{
					internalCount += project.Internals.Count;
				}

				// An EntryMax of 0 turns the check off. Example: EntryMax 0 with 500 items never
				// throws, while EntryMax 50 with 45 existing and 6 pasted gives 51 and throws.
				if ((printerInfo.InternalInfo.EntryMax != 0) && (printerInfo.InternalInfo.EntryMax < internalCount))
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}

			// Without an explicit root, the first selected object in the project window is used.
			// If that object is not a ProjectInternal, the as cast yields null and the root stays
			// null.
			if ((rootInternal == null) && (this.mProjectWindow.SelectedObjects != null) && (0 < this.mProjectWindow.SelectedObjects.Count))
			{
				rootInternal = this.mProjectWindow.SelectedObjects[0] as ProjectInternal;
			}

			// Every parent is resolved by CheckInternalPath before anything is pasted, so each
			// lookup sees the project as it was before this paste. This list stays index-aligned
			// with internals, holding null for null entries.
			IList<ProjectInternal> parentInternals = new List<ProjectInternal>();

			for (int i = 0; i < internals.Count; i++)
			{
				ProjectInternal pastedInternal = internals[i];

				if (pastedInternal != null)
				{
					// 貼り付け先の親内蔵文字を取得する
					ProjectInternal parentInternal = project.CheckInternalPath(pastedInternal, rootInternal);
					parentInternals.Add(parentInternal);
				}
				else
				{
					parentInternals.Add(null);
				}
			}

			bool pasted = false;

			for (int i = 0; i < internals.Count; i++)
			{
				ProjectInternal pastedInternal = internals[i];
				ProjectInternal parentInternal = parentInternals[i];

				// Items whose parent could not be resolved are skipped silently. The root is
				// passed on to PasteInternal along with each item and its parent.
				if ((pastedInternal != null) && (parentInternal != null))
				{
					// 内蔵文字を貼り付ける
					project.PasteInternal(pastedInternal, parentInternal, rootInternal);
					pasted = true;
				}
			}

			// 貼り付けているとき
			if (pasted)
			{
				// プロジェクトを保存してアーカイブする
				project.SaveProjectAndArchive();

				// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
				this.LayoutDesignAllRefresh(internals);
			}
		}

		#endregion

		#region 削除処理

		/// <summary>
		/// プリセット レイアウトを削除する。
		/// </summary>
		/// <param name="presetLayouts">プリセット レイアウトのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeletePresetLayouts(IList<ProjectPresetLayout> presetLayouts, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			// Each delete method follows the same pattern: guard on a missing project or an empty
			// list, optionally confirm, delete each item with false as the second argument, then
			// save once.
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				return;
			}

			if (presetLayouts == null)
			{
				return;
			}

			// An empty list returns before any confirmation is shown.
			if (presetLayouts.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				// A single item is placed into the message itself through its string form, while
				// several items are described only by their count.
				if (presetLayouts.Count == 1)
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeletePresetLayout, presetLayouts[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeletePresetLayouts, presetLayouts.Count);
				}

				// No is the default button, so pressing Enter on the question does not delete
				// anything.
				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				// Without confirmation the deletion goes ahead as if the user had answered Yes.
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたとき
			if (result == DialogResult.Yes)
			{
				// The project is saved once after the whole list has been handled rather than
				// after each preset layout.
				bool deleted = false;

				// プロジェクトからプリセット レイアウトを削除する
				foreach (ProjectPresetLayout presetLayout in presetLayouts)
				{
					// プロジェクト レイアウト デザイン ウィンドウを閉じる
					this.CloseLayoutDesignWindow(presetLayout);

					// プロジェクトからプリセット レイアウトを削除する
					project.DeletePresetLayout(presetLayout, false);
					// Each preset layout's design window is closed before the preset layout is
					// removed from the project.
					deleted = true;
				}

				// プロジェクトからプリセット レイアウトを削除したとき
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// カテゴリを削除する。
		/// </summary>
		/// <param name="categories">カテゴリのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteCategories(IList<ProjectCategory> categories, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (categories == null)
			{
				return;
			}

			if (categories.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (categories.Count == 1)
				{
					// A single category is shown in the question by name, and several by count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteCategory, categories[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteCategories, categories.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				// Without confirmation the deletion goes ahead directly.
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトからカテゴリを削除する
				foreach (ProjectCategory category in categories)
				{
					// プロジェクトからカテゴリを削除する
					project.DeleteCategory(category, false);
					// Categories are removed without closing any design windows and without a
					// redraw afterwards.
					deleted = true;
				}

				// プロジェクトからカテゴリを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// グループを削除する。
		/// </summary>
		/// <param name="groups">グループのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteGroups(IList<ProjectGroup> groups, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (groups == null)
			{
				return;
			}

			if (groups.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (groups.Count == 1)
				{
					// When the project supports categories, groups are called folders in the
					// question, both for a single item and for several.
					if (project.IsCategorySupported)
					{
						message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteFolder, groups[0]);
					}
					else
					{
						message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteGroup, groups[0]);
					}
				}
				else
				{
					if (project.IsCategorySupported)
					{
						message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteFolders, groups.Count);
					}
					else
					{
						message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteGroups, groups.Count);
					}
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				// Without confirmation the deletion goes ahead directly.
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトからグループを削除する
				foreach (ProjectGroup group in groups)
				{
					// Groups that have a template are skipped entirely. If every group in the list
					// has one, nothing is deleted and the project is not saved.
					if (group.Template == null)
					{
						// All design windows of the group's layouts are closed before the group
						// itself is deleted.
						foreach (ProjectLayout layout in group.Layouts)
						{
							// プロジェクト レイアウト デザイン ウィンドウを閉じる
							this.CloseLayoutDesignWindow(layout);
						}

						// プロジェクトからグループを削除する
						project.DeleteGroup(group, false);
						deleted = true;
					}
				}

				// プロジェクトからグループを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// テンプレートを削除する。
		/// </summary>
		/// <param name="templates">テンプレートのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteTemplates(IList<ProjectTemplate> templates, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (templates == null)
			{
				return;
			}

			if (templates.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (templates.Count == 1)
				{
					// A single template is shown in the question by name, and several by count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteTemplate, templates[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteTemplates, templates.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトからテンプレートを削除する
				foreach (ProjectTemplate template in templates)
				{
					// A template is removed through the group that owns it. A template not found
					// in any group is skipped.
					ProjectGroup group = project.GetGroup(template);

					if (group != null)
					{
						// プロジェクト レイアウト デザイン ウィンドウを閉じる
						this.CloseLayoutDesignWindow(template);

						// The template's design window is closed just before this call.
						group.DeleteTemplate(false);
						deleted = true;
					}
				}

				// プロジェクトからテンプレートを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// レイアウトを削除する。
		/// </summary>
		/// <param name="layouts">レイアウトのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteLayouts(IList<ProjectLayout> layouts, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (layouts == null)
			{
				return;
			}

			if (layouts.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (layouts.Count == 1)
				{
					// A single layout is shown in the question by name, and several by count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayout, layouts[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayouts, layouts.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトからレイアウトを削除する
				foreach (ProjectLayout layout in layouts)
				{
					// Templates and preset layouts in the list are passed over here.
					// DeleteTemplates and DeletePresetLayouts remove those.
					if (!(layout is ProjectTemplate) && !(layout is ProjectPresetLayout))
					{
						ProjectGroup group = project.GetGroup(layout);

						if (group != null)
						{
							// プロジェクト レイアウト デザイン ウィンドウを閉じる
							this.CloseLayoutDesignWindow(layout);

							// The layout is removed from the group that owns it, after its design
							// window has been closed.
							group.DeleteLayout(layout, false);
							deleted = true;
						}
					}
				}

				// プロジェクトからレイアウトを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// 差し込みデータを削除する。
		/// </summary>
		/// <param name="presets">差し込みデータのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeletePresets(IList<ProjectPreset> presets, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (presets == null)
			{
				return;
			}

			if (presets.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (presets.Count == 1)
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeletePreset, presets[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeletePresets, presets.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトから差込みデータを削除する
				foreach (ProjectPreset preset in presets)
				{
					// Each preset is removed through its owning template. Presets without a
					// template are skipped, and no design windows are closed or redrawn.
					ProjectTemplate template = project.GetTemplate(preset);

					if (template != null)
					{
						template.DeletePreset(preset, false);
						deleted = true;
					}
				}

				// 差込みデータを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();
				}
			}
		}

		/// <summary>
		/// テーブルを削除する。
		/// </summary>
		/// <param name="tables">テーブルのリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteTables(IList<ProjectTable> tables, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (tables == null)
			{
				return;
			}

			if (tables.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (tables.Count == 1)
				{
					// A single table is shown in the question by name, and several by count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteTable, tables[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteTables, tables.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトからテーブルを削除する
				foreach (ProjectTable table in tables)
				{
					// Entries are passed to the project without a null check.
					project.DeleteTable(table, false);
					// After the loop the project is saved, and every design window is then redrawn
					// with the deleted tables.
					deleted = true;
				}

				// プロジェクトからテーブルを削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();

					// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
					this.LayoutDesignAllRefresh(tables);
				}
			}
		}

		/// <summary>
		/// 図形を削除する。
		/// </summary>
		/// <param name="graphics">図形のリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteGraphics(IList<ProjectGraphic> graphics, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (graphics == null)
			{
				return;
			}

			if (graphics.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (graphics.Count == 1)
				{
					// A single graphic is shown in the question by name, and several by count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteGraphic, graphics[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteGraphics, graphics.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトから図形を削除する
				foreach (ProjectGraphic graphic in graphics)
				{
					// Entries are passed to the project without a null check, and all design
					// windows are redrawn once after the save.
					project.DeleteGraphic(graphic, false);
					deleted = true;
				}

				// プロジェクトから図形を削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();

					// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
					this.LayoutDesignAllRefresh(graphics);
				}
			}
		}

		/// <summary>
		/// 外字を削除する。
		/// </summary>
		/// <param name="exChars">外字のリスト</param>
		/// <param name="showConfirmMessage">確認メッセージを表示するならtrue、さもなければfalse</param>
		private void DeleteExChars(IList<ProjectExChar> exChars, bool showConfirmMessage)
		{
			// 確認ダイアログを表示する
			DialogResult result;
			string message;

			Project project = this.ActiveProject;

			if (project == null)
			{
				// With no active project the call does nothing.
				return;
			}

			if (exChars == null)
			{
				return;
			}

			if (exChars.Count <= 0)
			{
				return;
			}

			if (showConfirmMessage)
			{
				if (exChars.Count == 1)
				{
					// A single external character is shown in the question by name, and several by
					// count.
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteExChar, exChars[0]);
				}
				else
				{
					message = string.Format(CultureInfo.InvariantCulture, MessageString.DeleteExChars, exChars.Count);
				}

				result = MessageBox.Show(message, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			else
			{
				result = DialogResult.Yes;
			}

			// ユーザがOKボタンをクリックしたら
			if (result == DialogResult.Yes)
			{
				bool deleted = false;

				// プロジェクトから外字を削除する
				foreach (ProjectExChar exChar in exChars)
				{
					// Each external character is removed from the project, then a single save and
					// redraw follow for the whole list.
					project.DeleteExChar(exChar, false);
					deleted = true;
				}

				// プロジェクトから外字を削除したら
				if (deleted)
				{
					// プロジェクトを保存してアーカイブする
					project.SaveProjectAndArchive();

					// プロジェクトのすべてのレイアウトをデザイン モードで再描画する
					this.LayoutDesignAllRefresh(exChars);
				}
			}
		}

		#endregion
	}
}
