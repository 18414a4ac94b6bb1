/*
 * Holds the frame's nested enums and the helpers that keep its menus, tool strips, project window
 * and layout design windows in step with the active project and the available devices. The menu
 * updaters read ActiveProject and either the project's input device or the DeviceInfo-wide values,
 * then set Enabled, Visible or menu membership. Startup runs in two steps that share state:
 * setArgsPath fills mStartupFilePath and mStartupOptionPresetTableImportFilePath, and
 * startShowDialogForOption later reads them, so the first must run before the second. The paste
 * and entry-count checks only gather or show warnings and change no project data. The CheckUse
 * methods can switch user settings on after telling the user why.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Projects;
using DalleTro.PrinterInfos;

using SylaRio.Events;
using SylaRio.Language;


namespace SylaRio
{
    /// <summary>
    /// MDIメインフレームクラス。
    /// </summary>
    public partial class MdiMainFrame : Form, IProgress
    {
        #region 定数（入れ子クラス等も含む）

        /// <summary>
        /// 出力動作
        /// </summary>
        public enum CommandOutputType
        {
            /// <summary>
            /// 通常
            /// </summary>
            General,

            /// <summary>
            /// SDカード経由
            /// </summary>
            SdCardOutput,

            /// <summary>
            /// USBダウンロード
            /// </summary>
            UsbDownload,
        }

        /// <summary>
        /// 開いているレイアウトオブジェクト
        /// </summary>
        public enum LayoutObjectType
        {
            /// <summary>
            /// 無効
            /// </summary>
            None,
            /// <summary>
            /// 文字列
            /// </summary>
            String,
            /// <summary>
            /// バーコード
            /// </summary>
            Barcode,
            /// <summary>
            /// 価格
            /// </summary>
            Price,
            /// <summary>
            /// 日付/時刻
            /// </summary>
            DateTime,
            /// <summary>
            /// 連番
            /// </summary>
            Sequence,
            /// <summary>
            /// 図形フィールド
            /// </summary>
            GraphicField,
            /// <summary>
            /// 図形
            /// </summary>
            Graphic,
            /// <summary>
            /// 線
            /// </summary>
            Line,
            /// <summary>
            /// 枠線
            /// </summary>
            Frame,
            /// <summary>
            /// テーブル
            /// </summary>
            Table,
            /// <summary>
            /// コマンド
            /// </summary>
            Command,
            /// <summary>
            /// バーコードウィザード
            /// </summary>
            BarcodeWizard,
        }

        /// <summary>
        /// ファイルタイプ
        /// </summary>
        public enum FileType
        {
            /// <summary>
            /// 無効
            /// </summary>
            NoFile,
            /// <summary>
            /// アーカイブファイル
            /// </summary>
            Archive,
            /// <summary>
            /// プロジェクトファイル
            /// </summary>
            Project,
            /// <summary>
            /// プリセットテーブル
            /// </summary>
            PresetTable,
            /// <summary>
            /// テンプレートレイアウト
            /// </summary>
            TemplateLayout,
            /// <summary>
            /// 発行レイアウト
            /// </summary>
            IssueLayout,
            /// <summary>
            /// 文字列テーブル
            /// </summary>
            StringTable,
            /// <summary>
            /// 図形テーブル
            /// </summary>
            GraphicTable,
            /// <summary>
            /// ユーザー文字
            /// </summary>
            ExChar,
        }

        /// <summary>
        /// プリセットテーブルインポート 起動時オプションで利用するコマンド文字列
        /// </summary>
        private class Const
        {
            /// <summary>
            /// Matched case-insensitively with StartsWith, so the file path follows the switch with
            /// no space, as in "/pdata.csv".
            /// </summary>
            public const string CmdParamPresetTable = "/p";
        }
        #endregion

        #region メンバメソッド

        /// <summary>
        /// ツールメニューの更新を行う。
        /// </summary>
        private void UpdateToolMenu()
        {
            Project project = ActiveProject;

            ProjectItemFinder projectItemfinder = new ProjectItemFinder(project);

            bool editCmdEnabled;
            bool changeEnabled;
            if (projectItemfinder.IsStandardProject)
            {
                bool isReadOnly = project.ReadOnly;
                bool isBelongingToOtherApp = project.IsBelongingToOtherApp;
                // Adds up ordinary layouts, templates and preset layouts, skipping any list that
                // is null. For example, 2 layouts, null templates and 1 preset layout give 3. The
                // total is only tested against zero, so one item of any kind is enough.
                int layoutCount = 0;
                IList<ProjectLayout> layouts = projectItemfinder.Layouts;
                if (layouts != null)
                {
                    layoutCount += layouts.Count;
                }
                IList<ProjectTemplate> templates = projectItemfinder.Templates;
                if (templates != null)
                {
                    layoutCount += templates.Count;
                }
                IList<ProjectPresetLayout> presetLayouts = projectItemfinder.PresetLayouts;
                if (presetLayouts != null)
                {
                    layoutCount += presetLayouts.Count;
                }

                // Editing needs a writable project that does not belong to another application;
                // changing also needs at least one layout. The tax-rate item below uses
                // editCmdEnabled and the real-time item uses changeEnabled, so a project with zero
                // layouts still allows the tax-rate change.
                editCmdEnabled = !isReadOnly && !isBelongingToOtherApp;
                changeEnabled = !isReadOnly && !isBelongingToOtherApp && layoutCount > 0;
            }
            else
            {
                // When the finder does not report a standard project, both edit-driven items are
                // disabled whatever the device supports.
                editCmdEnabled = false;
                changeEnabled = false;
            }
            // Capabilities come from the project's input device when there is one. With no
            // project, or a project without device info, the DeviceInfo-wide values decide
            // instead.
            InputDeviceInfo inputDeviceInfo = (project != null) ? project.InputDeviceInfo : null;
            bool grossEnabled;
            bool freeTaxRealTimeEnabled;
            if (inputDeviceInfo == null)
            {
                grossEnabled = DeviceInfo.IsAvailablePriceCalculationOfEnabledDevices;
                freeTaxRealTimeEnabled = DeviceInfo.IsAvailableRealTimePrintingOfEnabledDevices;
            }
            else
            {
                grossEnabled = inputDeviceInfo.IsAvailablePriceCalculation;
                freeTaxRealTimeEnabled = inputDeviceInfo.IsAvailableRealTimePrinting;
            }
            // Grid settings only need an open project; read-only and ownership do not matter here.
            bool gridEnabled = (project != null);
            // Stays true, so the settings item is enabled on every update.
            bool slEnabled = true;

            // This is the Convert menu's own item collection, so Add and Remove change the visible
            // menu directly.
            var copyDropDownItems = this.toolStripMenuItemConvert.DropDownItems;
            // 全レイアウト消費税率一括変更メニュー
            this.toolStripMenuItemChangeAllTaxRate.Enabled = editCmdEnabled && grossEnabled;
            if (grossEnabled)
            {
                // The Contains check keeps repeated updates from adding the item twice. Add
                // appends at the end, so if this item was removed and the real-time item is
                // already present, re-adding puts it after that item.
                if (!copyDropDownItems.Contains(this.toolStripMenuItemChangeAllTaxRate))
                {
                    copyDropDownItems.Add(this.toolStripMenuItemChangeAllTaxRate);
                }
            }
            else
            {
                copyDropDownItems.Remove(this.toolStripMenuItemChangeAllTaxRate);
            }
            // 全レイアウトリアルタイム印字一括変更メニュー
            this.toolStripMenuItemChangeAllRealTimePrinting.Enabled = changeEnabled && freeTaxRealTimeEnabled;
            if (freeTaxRealTimeEnabled)
            {
                if (!copyDropDownItems.Contains(this.toolStripMenuItemChangeAllRealTimePrinting))
                {
                    copyDropDownItems.Add(this.toolStripMenuItemChangeAllRealTimePrinting);
                }
            }
            else
            {
                copyDropDownItems.Remove(this.toolStripMenuItemChangeAllRealTimePrinting);
            }

            this.toolStripMenuItemGridSettings.Enabled = gridEnabled;
            this.toolStripMenuItemSettings.Enabled = slEnabled;

            // Must run after the adds and removes above, because visibility follows whatever the
            // Convert dropdown holds afterwards. If it ends up with no items at all, both the menu
            // and its separator are hidden.
            bool convertVisible = this.toolStripMenuItemConvert.HasDropDownItems;
            this.toolStripMenuItemConvert.Visible = convertVisible;
            this.toolStripSeparatorTool1.Visible = convertVisible;

        }

        /// <summary>
        /// ウィンドウメニューの更新を行う。
        /// </summary>
        private void UpdateWindowMenu()
        {
            // Cascade and tile only act on child windows, so all three are disabled while no MDI
            // child is active.
            bool choices = (this.ActiveMdiChild != null);

            this.toolStripMenuItemWindowCascade.Enabled = choices;
            this.toolStripMenuItemWindowTileVertically.Enabled = choices;
            this.toolStripMenuItemWindowTileHorizontally.Enabled = choices;
        }

        /// <summary>
        /// Enables the remote-support item only when the executable named by the constant sits in
        /// the application's startup folder. File.Exists gives false rather than throwing for a
        /// missing or unreadable path, and the check repeats on every call.
        /// </summary>
        private void UpdateHelpMenu()
        {
            // リモートサポートメニューは、TeamViewerQS.EXEが存在しない場合は使用不可とする。
            string path = Path.Combine(Application.StartupPath, mConstTeamViewerQsExeName);
            this.toolStripMenuItemRemoteSupport.Enabled = File.Exists(path);
        }

        /// <summary>
        /// ツールストランド配置を初期状態にする。
        /// </summary>
        /// <param name="reset">リセットするか</param>
        private void SetDefaultToolStrip(bool reset)
        {
            // With reset, every strip is removed from all four panels, so each containment check
            // below fails and every strip is rejoined and gets its default visibility. Without
            // reset, only strips found on no panel are placed, and strips the user moved stay
            // where they are.
            Properties.Settings defSettings = Properties.Settings.Default;
            if (reset)
            {
                // 配置のリセット
                this.toolStripPanelTop.Controls.Clear();
                this.toolStripPanelLeft.Controls.Clear();
                this.toolStripPanelRight.Controls.Clear();
                this.toolStripPanelBottom.Controls.Clear();
            }
            int x = 0;
            // Rows are stacked by hand. For example, with a top margin of 3, a vertical margin of
            // 6 and a 24-pixel menu, the menu goes at y=3 and the second row at y=3+24+6=33.
            int y = this.toolStripPanelTop.RowMargin.Top;
            if (!this.IsContainsInToolStripPanel(this.menuStripMain))
            {
                this.toolStripPanelTop.Join(this.menuStripMain, new Point(x, y));
            }
            // The menu strip is forced visible even when it was already joined. The other strips
            // get their default visibility only when this method joins them, so strips already
            // placed keep the user's visibility.
            this.menuStripMain.Visible = true;

            x = this.toolStripPanelTop.RowMargin.Left;
            y += this.menuStripMain.Height + this.toolStripPanelTop.RowMargin.Vertical;
            if (!this.IsContainsInToolStripPanel(this.toolStripStandard))
            {
                this.toolStripPanelTop.Join(this.toolStripStandard, new Point(x, y));
                this.toolStripStandard.Visible = defSettings.DefaultToolBarStandardVisible;
            }
            // x moves right by each strip's width whether or not that strip was joined just now,
            // so each target point lies to the right of where the previous strip would sit by
            // default.
            x += this.toolStripStandard.Width;
            if (!this.IsContainsInToolStripPanel(this.toolStripPosition))
            {
                this.toolStripPanelTop.Join(this.toolStripPosition, new Point(x, y));
                this.toolStripPosition.Visible = defSettings.DefaultToolBarAdjustmentVisible;
            }
            x += this.toolStripPosition.Width;
            if (!this.IsContainsInToolStripPanel(this.toolStripLayoutView))
            {
                this.toolStripPanelTop.Join(this.toolStripLayoutView, new Point(x, y));
                this.toolStripLayoutView.Visible = defSettings.DefaultToolBarLayoutViewVisible;
            }

            x = this.toolStripPanelTop.RowMargin.Left;
            // The third row starts below the tallest strip of the second row. For example, heights
            // 25, 25 and 27 move y down by 27 plus the vertical margin.
            int toolStripHeight = 0;
            toolStripHeight = Math.Max(toolStripHeight, this.toolStripStandard.Height);
            toolStripHeight = Math.Max(toolStripHeight, this.toolStripPosition.Height);
            toolStripHeight = Math.Max(toolStripHeight, this.toolStripLayoutView.Height);
            y += toolStripHeight + this.toolStripPanelTop.RowMargin.Vertical;

            if (!this.IsContainsInToolStripPanel(this.toolStripFont))
            {
                this.toolStripPanelTop.Join(this.toolStripFont, new Point(x, y));
                this.toolStripFont.Visible = defSettings.DefaultToolBarFontVisible;
            }
            x += this.toolStripFont.Width;
            if (!this.IsContainsInToolStripPanel(this.toolStripFaceAndJustification))
            {
                this.toolStripPanelTop.Join(this.toolStripFaceAndJustification, new Point(x, y));
                this.toolStripFaceAndJustification.Visible = defSettings.DefaultToolBarFaceAndAlignmentVisible;
            }

            // The left panel has its own coordinates, so x and y restart from its row margins
            // instead of carrying on from the top panel.
            x = this.toolStripPanelLeft.RowMargin.Left;
            y = this.toolStripPanelLeft.RowMargin.Top;
            if (!this.IsContainsInToolStripPanel(this.toolStripLayoutObject))
            {
                this.toolStripPanelLeft.Join(this.toolStripLayoutObject, new Point(x, y));
                this.toolStripLayoutObject.Visible = defSettings.DefaultToolBarLayoutObjectVisible;
            }

            // The status strip goes at the origin of the bottom panel.
            x = 0;
            y = 0;
            if (!this.IsContainsInToolStripPanel(this.statusStrip))
            {
                this.toolStripPanelBottom.Join(this.statusStrip, new Point(x, y));
                this.statusStrip.Visible = defSettings.DefaultStatusBarVisible;
            }
        }

        /// <summary>
        /// ツールストランドパネルに指定したコントロールが配置されているかどうかを確認します。
        /// </summary>
        /// <param name="control">対象コントロール</param>
        /// <returns>判定結果を返します。配置されている場合は true、配置されていない場合は false を返します。</returns>
        private bool IsContainsInToolStripPanel(Control control)
        {
            // Looks through the top, left, bottom and right panels in that order and stops at the
            // first panel whose Controls holds the control. A control outside all four panels
            // counts as not placed, which is what makes SetDefaultToolStrip join it.
            bool result = false;
            if (!result)
            {
                result = this.toolStripPanelTop.Controls.Contains(control);
            }
            if (!result)
            {
                result = this.toolStripPanelLeft.Controls.Contains(control);
            }
            if (!result)
            {
                result = this.toolStripPanelBottom.Controls.Contains(control);
            }
            if (!result)
            {
                result = this.toolStripPanelRight.Controls.Contains(control);
            }
            return result;
        }

        /// <summary>
        /// プロジェクトウィンドウを更新する
        /// </summary>
        private void UpdateProjectWindow(object selectedObject)
        {
            // The project window may not exist yet or may already be closed; in either case the
            // selection update is dropped without notice.
            if (this.mProjectWindow != null && !this.mProjectWindow.IsDisposed)
            {
                //選択オブジェクトが入力エレメントか
                if (selectedObject is LayoutItem
                    || selectedObject is ProjectBase
                    || selectedObject is List<ProjectInternal>
                    || selectedObject is LayoutGroup)
                {
                    //ツリービューを更新
                    this.mProjectWindow.UpdateProjectTreeView(selectedObject);
                }
                else
                {
                    //リストビューを更新
                    this.mProjectWindow.UpdateView();
                }

                // Wraps the single object so SelectedObjects gets the same list shape as in the
                // multi-select overload. A null selection fails every type test above, refreshes
                // the list view, and selects a one-element list holding null.
                var objects = new List<object>() { selectedObject };
                this.mProjectWindow.SelectedObjects = objects;
            }
        }

        /// <summary>
        /// プロジェクトウィンドウを更新する
        /// </summary>
        private void UpdateProjectWindow(IList<object> selectedObjects)
        {
            // The multi-select overload always refreshes the list view and never the tree, even
            // when the list holds tree-node types.
            if (this.mProjectWindow != null && !this.mProjectWindow.IsDisposed)
            {
                //リストビューを更新
                this.mProjectWindow.UpdateView();

                this.mProjectWindow.SelectedObjects = selectedObjects;
            }
        }

        /// <summary>
        /// 全レイアウト設計画面を再描画する
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト</param>
        private void LayoutDesignAllRefresh(object selectedObject)
        {
            // Wraps one object, or null, in a single-element list so both overloads share one
            // refresh path.
            var selectedObjects = new List<object>() { selectedObject };
            this.LayoutDesignAllRefresh(selectedObjects);
        }

        /// <summary>
        /// 全レイアウト設計画面を再描画する
        /// </summary>
        /// <param name="selectedObjects">選択オブジェクト(複数)</param>
        private void LayoutDesignAllRefresh(List<object> selectedObjects)
        {
            // Only MDI children that are LayoutDesignWindow instances are refreshed. Each gets
            // fresh event args wrapping the same list, with the frame as sender.
            foreach (Form form in this.MdiChildren)
            {
                var layoutForm = form as LayoutDesignWindow;
                if (layoutForm != null)
                {
                    layoutForm.PBXRefresh(this, new RefreshLayoutFormEventArgs(selectedObjects));
                }
            }
        }

        /// <summary>
        /// レイアウトエントリ数をチェックする。
        /// </summary>
        private void CheckLayoutEntryMax()
        {
            // Only warns and changes nothing. The limit comes from ActiveProject's input device,
            // while the counts are read from the mProject field.
            Project project = this.ActiveProject;
            ProjectItemFinder projectItemfinder = new ProjectItemFinder(project);
            if (!projectItemfinder.IsStandardProject)
            {
                return;
            }
            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            if (inputDeviceInfo == null)
            {
                return;
            }
            // A preset-table project checks its preset layouts against PresetFormatEntryMax, and
            // any other project checks its ordinary layouts against PrintFormatEntryMax. Templates
            // count toward neither limit.
            if (project.IsPresetTableProject)
            {
                // プリセットフォーマット
                int maxLayout = inputDeviceInfo.FormatInfo.PresetFormatEntryMax;
                // The test is strictly greater than. With a limit of 99, 99 layouts pass and 100
                // show a warning that contains 99.
                if (this.mProject.PresetLayouts.Count > maxLayout)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.RegisteredLayoutCountExceedsMax, maxLayout);
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // フォーマット
                int maxLayout = inputDeviceInfo.FormatInfo.PrintFormatEntryMax;
                if (this.mProject.Layouts.Count > maxLayout)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.RegisteredLayoutCountExceedsMax, maxLayout);
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 貼付け時の警告メッセージを表示する。
        /// </summary>
        /// <param name="projectLayout">レイアウトオブジェクト</param>
        /// <returns>処理結果</returns>
        private OperationMessageCollection CheckLayoutForPaste(ProjectLayout projectLayout)
        {
            // Gathers warnings instead of showing them and leaves display to the caller. The
            // result always carries the file kind and name, and holds no messages when there is no
            // layout reference or nothing to report.
            OperationMessageCollection collection = new OperationMessageCollection();

            MessageFileTypes messageFileType;
            // The more specific subclasses are tested first, and every other ProjectLayout is
            // reported as an ordinary layout.
            if (projectLayout is ProjectPresetLayout)
            {
                messageFileType = MessageFileTypes.PresetTable;
            }
            else if (projectLayout is ProjectTemplate)
            {
                messageFileType = MessageFileTypes.Template;
            }
            else
            {
                messageFileType = MessageFileTypes.Layout;
            }
            collection.SetFileInfo(messageFileType, projectLayout.ToString());

            Layout layout = projectLayout.LayoutReference;

            if (layout != null)
            {
                // A positive comparison adds a warning naming the creator's product version; zero
                // or a negative result adds nothing.
                int result = layout.CompareFileVersion(true);
                if (result > 0)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.FileNewVersionWarningToAdd, layout.CreatorProductVersion);
                    var op = new OperationMessage(MessageSeverity.Warning, string.Empty, string.Empty, message);
                    collection.Add(op);
                }

                // Checked on its own, so both warnings can appear together, with the version
                // warning first.
                bool errorCorrected = layout.GetErrorCorrected(true);
                if (errorCorrected)
                {
                    var msg = new OperationMessage(MessageSeverity.Warning, string.Empty, string.Empty, MessageString.FileErrorCorrectedWarningToAdd);
                    collection.Add(msg);
                }
            }

            return collection;
        }

        /// <summary>
        /// 貼付け時の警告メッセージを表示する。
        /// </summary>
        /// <param name="projectTable">テーブルオブジェクト</param>
        /// <returns>処理結果</returns>
        private OperationMessageCollection CheckTableForPaste(ProjectTable projectTable)
        {
            OperationMessageCollection collection = new OperationMessageCollection();

            collection.SetFileInfo(MessageFileTypes.Table, projectTable.ToString());

            // Only GraphicTable references are checked. Any other table type returns the file info
            // with no messages.
            GraphicTable table = projectTable.TableReference as GraphicTable;
            if (table != null)
            {
                int result = table.CompareFileVersion(true);
                if (result > 0)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.FileNewVersionWarningToAdd, table.CreatorProductVersion);
                    var op = new OperationMessage(MessageSeverity.Warning, string.Empty, string.Empty, message);
                    collection.Add(op);
                }

                bool errorCorrected = table.GetErrorCorrected(true);
                if (errorCorrected)
                {
                    var msg = new OperationMessage(MessageSeverity.Warning, string.Empty, string.Empty, MessageString.FileErrorCorrectedWarningToAdd);
                    collection.Add(msg);
                }
            }

            return collection;
        }

        /// <summary>
        /// ツールチップテキストを区切り文字列で一段ずつに分解する
        /// </summary>
        /// <param name="complexString">ツールチップテキスト</param>
        /// <returns>分解した文字列</returns>
        public static string[] DevideToolTipString(string complexString)
        {
            // Splits on CR LF, a dash, CR LF. For example, "Cut\r\n-\r\nCtrl+X" gives ["Cut",
            // "Ctrl+X"]. Empty pieces are kept, text without the separator gives one element, and
            // a null argument throws because Split is called on it.
            string[] separeter = new string[1] { "\r\n-\r\n" };
            string[] retStr = complexString.Split(separeter, System.StringSplitOptions.None);

            return retStr;
        }
        #region パラメータ処理

        /// <summary>
        /// Sets both startup fields for startShowDialogForOption to read later. The args array
        /// itself must not be null, since its Length is read first.
        /// </summary>
        private void setArgsPath(string[] args)
        {
            // Cleared first so an earlier call's import path cannot survive, and so an empty
            // argument list leaves it empty.
            mStartupOptionPresetTableImportFilePath = string.Empty;
            if (args.Length <= 0)
            {
                // パラメータ無し
                this.mStartupFilePath = string.Empty;
                return;
            }
            // The first argument is always taken as the startup file, so options are read only
            // from the second argument on. An option given alone as the first argument is
            // therefore treated as a file path. A name without a folder or a relative path is made
            // full from the current folder, as the project archive needs a rooted path.
            this.mStartupFilePath = Path.GetFullPath(args[0]);

            // Takes the first later argument that starts with the switch and keeps the rest of its
            // text as the import path. For example, "/pC:\in.csv" gives "C:\in.csv"; an argument
            // such as "/preset" also matches and gives "reset". Arguments after the match are not
            // read.
            for (int i = 1; i < args.Length; i++)
            {
                string each = args[i];

                // パラメータ 'プリセットテーブルインポート' では ['/p]の後にファイルパスを続ける
                if (each.StartsWith(Const.CmdParamPresetTable, StringComparison.CurrentCultureIgnoreCase))
                {
                    mStartupOptionPresetTableImportFilePath = each.Substring(Const.CmdParamPresetTable.Length);
                    // 実装時点ではこれ以外のオプションは無いので、決め打ちで取得した。
                    return;
                }
            }
        }


        /// <summary>
        /// 指定されたファイルの拡張子で分岐し、各々の共通ダイアログを起動します
        /// </summary>
        private void startShowDialogForOption() 
        {
            // Does anything only when the startup file has an extension that PathUtils accepts for
            // automatic preset import, a project is active, and an import path was given.
            bool validStartUp = false;

            if (!string.IsNullOrEmpty(this.mStartupFilePath))
            {
                string extension = Path.GetExtension(this.mStartupFilePath);
                if (!string.IsNullOrEmpty(extension))
                {
                    validStartUp = PathUtils.CheckCommandLineAutoPresetImport(extension);
                }
            }

            if (validStartUp == false)
            {
                return;
            }
            if (this.ActiveProject != null && !string.IsNullOrEmpty(this.mStartupOptionPresetTableImportFilePath)) 
            {
                string path = this.mStartupOptionPresetTableImportFilePath;
                try
                {
                    // A missing file is turned into a FileNotFoundException so the same catch
                    // shows its default message in an error box. Only that exception type is
                    // caught, so other failures from the import dialog propagate.
                    if (File.Exists(path))
                    {
                        // プロジェクトが開いていて、プリセットテーブルのインポートを指定されている場合
                        ShowPresetTableDataEntry(this.ActiveProject.PresetTable, this.mStartupOptionPresetTableImportFilePath);
                    }
                    else 
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (FileNotFoundException error)
                {
                    MessageBox.Show(error.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 最近使ったファイルを開いた際と、引数でプロジェクトファイルを
        /// 開いた際の拡張機能メニュー有効化のチェックを行います
        /// </summary>
        private void CheckUseExpandedFunctionMenu()
        {
            // Only acts while the peripheral-device menu setting is off. The first matching
            // project feature shows one notice and turns the setting on, and the early returns
            // mean at most one notice appears.
            Project project = this.ActiveProject;
            if (project == null)
            {
                return;
            }

            if (Properties.Settings.Default.UsePeripheralDeviceMenu == false)
            {
                if (project.ConnectionToPeripheralUse)
                {
                    MessageBox.Show(MessageString.OpenProjectConnectToPeripheralUse, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Properties.Settings.Default.UsePeripheralDeviceMenu = true;

                    return;
                }
                if (project.ExpandedParameterUse)
                {
                    MessageBox.Show(MessageString.OpenProjecExpandedParameterUse, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Properties.Settings.Default.UsePeripheralDeviceMenu = true;

                    return;
                }
            }
        }

        /// <summary>
        /// 最近使ったファイルを開いた際と、引数でプロジェクトファイルを
        /// を開いた際のメディア表示機能オプション# 有効化のチェックを行います
        /// </summary>
        private void CheckUseMediaDisplay()
        {
            Project project = this.ActiveProject;
            if (project == null)
            {
                return;
            }

            // Triggered by Internals being non-null, even if the collection is empty. The setting
            // is switched on before the user configuration is copied back into the project, so the
            // project receives the updated value; reversing the order would copy the old one.
            if (Properties.Settings.Default.UseMediaDisplay == false)
            {
                //内部機能関数の設定元プロジェクトテーブルが存在した場合
                if (project.Internals != null)
                {
                    MessageBox.Show(MessageString.OpenProjectUseMediaDisplay, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Properties.Settings.Default.UseMediaDisplay = true;

                    // プロジェクトのユーザー環境設定ファイルを設定に更新する
                    project.UserConfiguration = Properties.Settings.Default.GetProjectUserConfiguration();
                }
            }
        }

        /// <summary>
        /// 最近使ったファイルを開いた際と、引数でプロジェクトファイルを
        /// 開いた際の全プリンタ機能オプション# 有効化のチェックを行います
        /// </summary>
        private void CheckUseAllPrinter()
        {
            Project project = this.ActiveProject;
            if (project == null)
            {
                return;
            }

            // Both the project's tool type and the application's configured tool type must equal
            // the same value before the all-printer setting is turned on.
            if (Properties.Settings.Default.AllPrinter == false)
            {
                //プロジェクトのツール種別が ELabeDesigner ならば
                if(PathUtils.GetInstanceForProject(project).ToolType == ToolTypes.ELabeDesigner
                    && SylaRio.Properties.Settings.Default.ToolType == Properties.ToolTypes.ELabeDesigner)
                {
                    MessageBox.Show(MessageString.OpenProjectUseAllPrinter, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Properties.Settings.Default.AllPrinter = true;
                    // プリンタリストをリロード
                    string path = Path.Combine(Application.StartupPath, "PrinterFiles");
                    string pathPrinter = Path.Combine(path, "PrinterList.xml");
                    // The printer list is reloaded from PrinterFiles\PrinterList.xml under the
                    // startup folder after the setting changes, so the reload sees the new
                    // AllPrinter value.
                    DeviceInfo.Load(pathPrinter, LibraryConfiguration.Default.Edition, Properties.Settings.Default.AllPrinter);
                }
            }
        }

        #endregion

        #endregion

        #region 汎用プロパティ

        /// <summary>
        /// ポイント表示オン（jpn基準）オフ（eng基準）取得
        /// </summary>        
        public bool UsePt
        {
            // Worked out again on every read, so changing the setting or switching the active
            // project changes the result without any notification.
            get
            {
                bool picP = false;
                // An explicit Magnification or Point unit setting always wins. The active project's printer
                // decides only for any other setting, and with no project the result is false.
                if (Properties.Settings.Default.PrinterFontUnit == PrinterFontUnit.Magnification)
                {
                    picP = false;
                }
                else if (Properties.Settings.Default.PrinterFontUnit == PrinterFontUnit.Point)
                {
                    picP = true;
                }
                else if (this.ActiveProject != null)
                {
                    picP = this.ActiveProject.PrinterInfo.UsePt;
                }
                else
                {
                    picP = false;
                }
                return picP;
            }
        }
        #endregion
    }
}
