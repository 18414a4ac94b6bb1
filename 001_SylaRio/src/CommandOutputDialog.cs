/*
 * Lets the user choose which parts of a project to output, where to output them (output type) and
 * how to transfer them (transfer type), then packs those choices into a CommandOutputSettings. The
 * constructors fill the two combo boxes from the project's input device capabilities, the transfer
 * profile and any connected portable devices, and shift the tree view up when a combo stays
 * hidden. They then build a checkbox tree of layouts or preset layouts, tables and firmware. Check
 * changes spread down to children and back up to parents, and the firmware node is detached and
 * re-attached as the output type changes. Whether "change only" output is offered depends on
 * version and preset-table data read back from the previous output stored in the project archive.
 * On OK the selection is checked against entry limits and template timestamps before the chosen
 * types are saved to application settings.
 */
namespace SylaRio
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    using DalleTro;
    using DalleTro.CommandBuilder;
    using DalleTro.Elements;
    using DalleTro.Files;
    using DalleTro.Help;
    using DalleTro.PrinterInfos;
    using DalleTro.Projects;
    using DalleTro.Transfer;
    using DalleTro.Transfer.ProFiles;
    using DalleTro.Transfer.ProFiles.BaseData;
    using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
    using DalleTro.Transfer.ProFiles.FtpData;
    using DalleTro.Transfer.ProFiles.SasData;
    using DalleTro.Transfer.Mtp;

    using SylaRio.Language;

    /// <summary>
    /// 出力コマンド用ダイアログ
    /// </summary>
    public class CommandOutputDialog : Form
    {
        /// <summary>
        /// 項目に対するアイコンのインデックス値
        /// </summary>
        protected enum ItemImageIndex
        {
            /// <summary>
            /// １つのプロジェクトを意味する
            /// </summary>
            Project,
            /// <summary>
            /// レイアウトフォルダ
            /// </summary>
            LayoutFolder,
            /// <summary>
            /// レイアウトグループ
            /// </summary>
            Group,
            /// <summary>
            /// レイアウト
            /// </summary>
            Layout,
            /// <summary>
            /// テーブルフォルダ
            /// </summary>
            TableFolder,
            /// <summary>
            /// テーブル
            /// </summary>
            Table,
            /// <summary>
            /// グラフィックテーブル
            /// </summary>
            GraphicTable,
            /// <summary>
            /// プリセットレイアウトフォルダ
            /// </summary>
            PresetLayoutFolder,
            /// <summary>
            /// プリセットレイアウト
            /// </summary>
            PresetLayout,
            /// <summary>
            /// ファームウェア
            /// </summary>
            Firmware,
        }


        /// <summary>
        /// レイアウトフォルダキー
        /// </summary>
        private const string LayoutFolderKey = "LAYOUTFOLDER";
        /// <summary>
        /// プリセットレイアウトフォルダキー
        /// </summary>
        private const string PresetLayoutFolderKey = "PRESETLAYOUTFOLDER";
        /// <summary>
        /// テーブルフォルダキー
        /// </summary>
        private const string TableFolderKey = "TABLEFOLDER";
        /// <summary>
        /// ファームウェアキー
        /// </summary>
        private const string FirmwareKey = "FIRMWARE";

        /// <summary>
        /// ウインドウクラスのスタイルを意味する
        /// </summary>
        private const int GCL_STYLE = -26;
        /// <summary>
        /// ダブルクリックイベントの送信を意味する
        /// </summary>
        private const uint CS_DBLCLKS = 0x0008;

        #region デバイスの追加または削除を通知する Windows メッセージ
        /// <summary>
        /// デバイスの追加または削除を通知する Windows メッセージ
        /// </summary>
        public const int WM_DEVICECHANGE = 0x0219;
        #endregion // デバイスの追加または削除を通知する Windows メッセージ

        /// <summary>
        /// プロジェクト
        /// </summary>
        private Project mProject;
        /// <summary>
        /// 転送プロファイル
        /// </summary>
        private TransferProFile mTransferProFile;
        /// <summary>
        /// 出力タイプが表示中かどうか
        /// </summary>
        private readonly bool mIsVisibleOutputType;
        /// <summary>
        /// 転送タイプが表示中かどうか
        /// </summary>
        private readonly bool mIsVisibleTransferType;
        /// <summary>
        /// 差分出力が有効または無効
        /// </summary>
        private bool mEnabledChangeOnly;
        /// <summary>
        /// ファームウェアノード
        /// </summary>
        private TreeNode mFirmwareNode;
        /// <summary>
        /// 警告メッセージ（差分出力のみ）
        /// </summary>
        private string mWarningMessageDifferenceOnly;
        /// <summary>
        /// 警告メッセージ（プリセット表のコンソールで直接編集対象外の出力先に対する出力）
        /// </summary>
        private string mWarningMessageEditableOnConsole;
        /// <summary>
        /// ユーザが差分出力チェックボックスに設定した値を保持する
        /// </summary>
        private bool mChangeOnlyUserState;

        /// <summary>
        /// Container owning the image list, so Dispose releases it along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonAllSelect;
        private CheckBox checkBoxChangeOnly;
        private TreeView treeViewProject;
        private ImageList imageList;
        /// <summary>
        /// Either warning message can appear here: UpdateWarning always fills this first row before
        /// the second, so its designer text is saved in a field before any update replaces it.
        /// </summary>
        private Label labelWarning1;
        private PictureBox pictureBoxWarning1;
        private Label labelOutputType;
        private ComboBox comboBoxOutputType;
        /// <summary>
        /// Only used when two warnings are active at once; its designer text is captured in the
        /// constructor like the first row's.
        /// </summary>
        private Label labelWarning2;
        private PictureBox pictureBoxWarning2;
        private Label labelTransferType;
        private ComboBox comboBoxTransferType;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="transferProFile">転送プロファイル</param>
        /// <param name="processTitle">
        /// <para>処理名</para>
        /// <para>Title 属性に使用される文字列の書式で、「{0}」の箇所に置き換えられます。</para>
        /// </param>
        /// <param name="enabledChangeOnly">
        /// <para>差分出力が有効または無効</para>
        /// </param>
        public CommandOutputDialog(Project project, TransferProFile transferProFile, string processTitle, bool enabledChangeOnly)
        {
            // Must run first: every later step reads the controls it creates, including the
            // resource texts of the warning labels and of the title format.
            InitializeComponent();
            // ウインドウサイズの最小値を設定する
            this.MinimumSize = this.Size;
            // パラメータを取得する
            this.mProject = project;
            // Kept for the whole dialog life; the transfer-type combo and the profile lookup
            // properties all enumerate this profile, and a null profile simply adds no profile
            // items.
            this.mTransferProFile = transferProFile;
            // When false, the change-only checkbox is hidden on load and UpdateChangeOnly always
            // leaves it unchecked.
            this.mEnabledChangeOnly = enabledChangeOnly;
            // フィールドを初期化する
            this.mFirmwareNode = null;
            // Saved before UpdateWarning rewrites the label text, because either label may later
            // show either message.
            this.mWarningMessageDifferenceOnly = this.labelWarning1.Text;
            this.mWarningMessageEditableOnConsole = this.labelWarning2.Text;
            // 出力タイプを初期化し、表示中かどうかを保存する（InitializeFormからInitializeOutputTypeを呼び出さない）
            bool isVisibleOutputType = this.InitializeOutputType(SylaRio.Properties.Settings.Default.CommandOutputType);
            // The readonly flag is set only here; AdjustTreeViewPosition reads it, so both
            // Initialize calls must come before that adjustment.
            this.mIsVisibleOutputType = isVisibleOutputType;
            // 転送タイプを初期化し、表示中かどうかを保存する
            bool isVisibleTransferType = this.InitializeTransferType(SylaRio.Properties.Settings.Default.TransferType, SylaRio.Properties.Settings.Default.TransferProFileName);
            // Rebuilt later on device change, but this stored flag and the tree position computed
            // from it are not recomputed then.
            this.mIsVisibleTransferType = isVisibleTransferType;
            // ツリービューの位置を調整する
            this.AdjustTreeViewPosition();
            // タイトルに処理名を埋め込む
            this.Text = string.Format(CultureInfo.InvariantCulture, this.Text, processTitle);
            // 画面の表示を初期化する
            this.InitializeForm();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="transferProFile">転送プロファイル</param>
        /// <param name="commandOutputType">出力先</param>
        /// <param name="processTitle">
        /// <para>処理名</para>
        /// <para>Title 属性に使用される文字列の書式で、「{0}」の箇所に置き換えられます。</para>
        /// </param>
        /// <param name="enabledChangeOnly">
        /// <para>差分出力が有効または無効</para>
        /// </param>
        public CommandOutputDialog(Project project, TransferProFile transferProFile, CommandOutputTypes commandOutputType, string processTitle, bool enabledChangeOnly)
        {
            // Same sequence as the other constructor; the only difference is that the initial
            // output type comes from the argument instead of the saved setting.
            InitializeComponent();
            // ウインドウサイズの最小値を設定する
            this.MinimumSize = this.Size;
            // パラメータを取得する
            this.mProject = project;
            this.mTransferProFile = transferProFile;
            this.mEnabledChangeOnly = enabledChangeOnly;
            // フィールドを初期化する
            this.mFirmwareNode = null;
            // Captured before any UpdateWarning call, which overwrites the label text with
            // whichever message lands in row one.
            this.mWarningMessageDifferenceOnly = this.labelWarning1.Text;
            this.mWarningMessageEditableOnConsole = this.labelWarning2.Text;
            // 出力タイプを初期化し、表示中かどうかを保存する（InitializeFormからInitializeOutputTypeを呼び出さない）
            bool isVisibleOutputType = this.InitializeOutputType(commandOutputType);
            // InitializeForm reads the selected output type (through UpdateOutputTarget and
            // UpdateChangeOnly), so the combo must already hold a selection at this point.
            this.mIsVisibleOutputType = isVisibleOutputType;
            // 転送タイプを初期化し、表示中かどうかを保存する
            bool isVisibleTransferType = this.InitializeTransferType(SylaRio.Properties.Settings.Default.TransferType, SylaRio.Properties.Settings.Default.TransferProFileName);
            // Transfer type is always seeded from saved settings here, whatever output type was
            // passed in.
            this.mIsVisibleTransferType = isVisibleTransferType;
            // ツリービューの位置を調整する
            this.AdjustTreeViewPosition();
            // タイトルに処理名を埋め込む
            this.Text = string.Format(CultureInfo.InvariantCulture, this.Text, processTitle);
            // 画面の表示を初期化する
            this.InitializeForm();
        }
        #endregion // コンストラクタ

        #region Windowsプロシージャ
        /// <summary>
        /// Windows メッセージをフォームで監視する Windows プロシージャ
        /// </summary>
        /// <param name="m">Windows メッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // 継承元のメソッドを呼び出す（処理の適切な段階でこのメソッドを呼び出すこと）
            base.WndProc(ref m);

            // The base procedure runs first, so the message is handled normally and this only adds
            // a reaction after it.
            switch (m.Msg)
            {
                #region デバイスの追加または削除を通知する Windows メッセージ
                // A device was plugged in or removed: the transfer list is rebuilt so the
                // portable-device entry appears or disappears.
                case WM_DEVICECHANGE:
                    // Reselects from saved settings, not from the user's current choice in the
                    // open dialog, so an unsaved selection can be replaced.
                    this.InitializeTransferType(SylaRio.Properties.Settings.Default.TransferType, SylaRio.Properties.Settings.Default.TransferProFileName);
                    // Repaints so the rebuilt combo and its visibility show at once.
                    this.Refresh();
                    break;
                #endregion // デバイスの追加または削除を通知する Windows メッセージ

                default:
                    break;
            }
        }
        #endregion // Windowsプロシージャ

        #region プロパティ
        /// <summary>
        /// プリセット表の場合、出力先がコンソールで直接プリセット表を編集可能なのか、そうでないのかを判定する
        /// </summary>
        private bool IsEditableOnConsoleForOutput
        {
            get
            {
                // With no input device info or no preset table info the property yields false, so
                // no output counts as console-editable.
                InputDevicePresetTableInfo presetTableInfo = this.mProject.InputDeviceInfo?.PresetTableInfo;
                // Only SD card, USB download and FTP upload have a per-target flag; Archive and
                // any other type give false.
                return presetTableInfo != null
                    ? this.CommandOutputType switch
                    {
                        CommandOutputTypes.SdCard => presetTableInfo.IsEditableOnConsoleThroughSDCard,
                        CommandOutputTypes.UsbDownload => presetTableInfo.IsEditableOnConsoleThroughUsb,
                        CommandOutputTypes.FtpUpload => presetTableInfo.IsEditableOnConsoleThroughFtp,
                        _ => false,
                    }
                    : false;
            }
        }
        #endregion // プロパティ

        #region メソッド
        #region GetCommandOutputTypes
        /// <summary>
        /// 追加可能な出力先を取得する
        /// </summary>
        /// <returns>出力先のコレクション</returns>
        public IList<CommandOutputTypes> GetCommandOutputTypes()
        {
            // Order of the list sets the order of the combo items: SD card, FTP upload, archive,
            // USB download.
            List<CommandOutputTypes> list = new List<CommandOutputTypes>();
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            // Without input device info the list stays empty, which leaves the output combo empty
            // and hidden and the transfer combo unfilled.
            if (inputDeviceInfo != null)
            {
                InputDeviceFunctionInfo functionInfo = inputDeviceInfo.FunctionInfo;
                bool isAvailableSDCard = functionInfo.IsAvailableSDCardOutput;
                if (isAvailableSDCard)
                {
                    list.Add(CommandOutputTypes.SdCard);
                }
                // FTP upload is offered only when SD card output is available and the project is a
                // preset-table project.
                if (isAvailableSDCard && this.mProject.IsPresetTableProject)
                {
                    list.Add(CommandOutputTypes.FtpUpload);
                }
                if (functionInfo.IsAvailableArchiveOutput)
                {
                    list.Add(CommandOutputTypes.Archive);
                }
                // USB download depends only on the device having a non-empty USB id.
                if (!string.IsNullOrEmpty(functionInfo.UsbId))
                {
                    list.Add(CommandOutputTypes.UsbDownload);
                }
            }
            return list;
        }
        #endregion // GetCommandOutputTypes

        #region プロパティ
        /// <summary>
        /// 選択されている出力タイプを返す
        /// </summary>
        private CommandOutputTypes CommandOutputType => comboBoxOutputType.SelectedItem is string selectedStr
                    ? selectedStr == Strings.SDCardOutput ? CommandOutputTypes.SdCard
                    : selectedStr == Strings.FtpUpload ? CommandOutputTypes.FtpUpload
                    : selectedStr == Strings.ArchiveOutput ? CommandOutputTypes.Archive
                    : selectedStr == Strings.UsbDownload ? CommandOutputTypes.UsbDownload
                    : CommandOutputTypes.SdCard
                    : CommandOutputTypes.SdCard;
        #endregion // プロパティ

        #region プロパティ
        /// <summary>
        /// 選択されている転送タイプを返す
        /// </summary>
        private TransferTypes TransferType
        {
            get
            {
                // Named transfer types are tested first; if a profile's display name equalled one
                // of these strings it would be read as that named type.
                string selectedStr = comboBoxTransferType.SelectedItem as string;
                if (selectedStr == Strings.TransferTypeDeviceAndDrive) { return TransferTypes.DeviceAndDrive; }
                if (selectedStr == Strings.TransferTypeSas) { return TransferTypes.Sas; }
                if (selectedStr == Strings.TransferTypeFtp) { return TransferTypes.Ftp; }

                // Profile names are searched in SAS, FTP, then device-and-drive order; the first
                // match of any kind yields ProFile.
                SasDataFile[] sasDataFiles;
                FtpDataFile[] ftpDataFiles;
                DeviceAndDriveDataFile[] deviceAndDriveDataFiles;
                if (this.mTransferProFile != null)
                {
                    sasDataFiles = this.mTransferProFile.SasDataFiles();
                    if (sasDataFiles != null)
                    {
                        foreach (SasDataFile sasDataFile in sasDataFiles)
                        {
                            if (string.Equals(selectedStr, sasDataFile.ToString()))
                            {
                                // ProFile here means "a transfer profile is selected". The
                                // property getters below and GetCommandOutputSettings resolve it
                                // to the profile's own type.
                                return TransferTypes.ProFile;
                            }
                        }
                    }
                    ftpDataFiles = this.mTransferProFile.FtpDataFiles();
                    if (ftpDataFiles != null)
                    {
                        foreach (FtpDataFile ftpDataFile in ftpDataFiles)
                        {
                            if (string.Equals(selectedStr, ftpDataFile.ToString()))
                            {
                                return TransferTypes.ProFile;
                            }
                        }
                    }
                    deviceAndDriveDataFiles = this.mTransferProFile.DeviceAndDriveDataFiles();
                    if (deviceAndDriveDataFiles != null)
                    {
                        foreach (DeviceAndDriveDataFile deviceAndDriveDataFile in deviceAndDriveDataFiles)
                        {
                            if (string.Equals(selectedStr, deviceAndDriveDataFile.ToString()))
                            {
                                return TransferTypes.ProFile;
                            }
                        }
                    }
                }
                // The portable-device entry is matched by containment because its text is the
                // device name followed by the marker in parentheses.
                if (selectedStr != null && selectedStr.Contains(Strings.TransferTypeMTP))
                {
                    return TransferTypes.Mtp;
                }
                // Anything else, including the separator row and a null selection, reads as
                // DeviceAndDrive.
                return TransferTypes.DeviceAndDrive;
            }
        }
        #endregion // プロパティ

        #region プロパティ
        /// <summary>
        /// 選択されている転送プロファイル名を返す
        /// </summary>
        private string TransferProFileName => this.comboBoxTransferType.SelectedItem as string;
        #endregion // プロパティ

        #region プロパティ
        /// <summary>
        /// 選択されている転送プロファイル（SAS 設定）を返す
        /// </summary>
        private SasDataFile TransferProFileSasDataFile
        {
            // Returns the SAS file whose display name equals the selection, or null when the
            // selection is not a profile or is a profile of another kind.
            get
            {
                SasDataFile selectedFile = null;
                // TransferType itself scans the profile lists, so each read of this property runs
                // that scan before the one below.
                if (this.TransferType == TransferTypes.ProFile && this.mTransferProFile != null)
                {
                    SasDataFile[] sasDataFiles = this.mTransferProFile.SasDataFiles();
                    if (sasDataFiles != null)
                    {
                        foreach (SasDataFile sasDataFile in sasDataFiles)
                        {
                            if (string.Equals(sasDataFile.ToString(), this.TransferProFileName))
                            {
                                selectedFile = sasDataFile;
                                break;
                            }
                        }
                    }
                }
                return selectedFile;
            }
        }
        #endregion // プロパティ

        #region プロパティ
        /// <summary>
        /// 選択されている転送プロファイル（FTP 設定）を返す
        /// </summary>
        private FtpDataFile TransferProFileFtpDataFile
        {
            // Same lookup as the SAS property but over the FTP files; a name shared with a SAS
            // file would match both.
            get
            {
                FtpDataFile selectedFile = null;
                if (this.TransferType == TransferTypes.ProFile && this.mTransferProFile != null)
                {
                    FtpDataFile[] ftpDataFiles = this.mTransferProFile.FtpDataFiles();
                    if (ftpDataFiles != null)
                    {
                        foreach (FtpDataFile ftpDataFile in ftpDataFiles)
                        {
                            if (string.Equals(ftpDataFile.ToString(), this.TransferProFileName))
                            {
                                selectedFile = ftpDataFile;
                                break;
                            }
                        }
                    }
                }
                return selectedFile;
            }
        }
        #endregion // プロパティ

        #region プロパティ
        /// <summary>
        /// 選択されている転送プロファイル（デバイスとドライブ設定）を返す
        /// </summary>
        private DeviceAndDriveDataFile TransferProFileDeviceAndDriveDataFile
        {
            // Same lookup over the device-and-drive files; the first name match wins.
            get
            {
                DeviceAndDriveDataFile selectedFile = null;
                if (this.TransferType == TransferTypes.ProFile && this.mTransferProFile != null)
                {
                    DeviceAndDriveDataFile[] deviceAndDriveDataFiles = this.mTransferProFile.DeviceAndDriveDataFiles();
                    if (deviceAndDriveDataFiles != null)
                    {
                        foreach (DeviceAndDriveDataFile deviceAndDriveDataFile in deviceAndDriveDataFiles)
                        {
                            if (string.Equals(deviceAndDriveDataFile.ToString(), this.TransferProFileName))
                            {
                                selectedFile = deviceAndDriveDataFile;
                                break;
                            }
                        }
                    }
                }
                return selectedFile;
            }
        }
        #endregion // プロパティ

        #region コントロールイベントハンドラ
        /// <summary>
        /// Load-time setup that needs real window handles: class style, picture images and the
        /// first warning update.
        /// </summary>
        private void CommandOutputDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // ツリービューのダブルクリックを無効にする
                nint handle = this.treeViewProject.Handle;
                // Reading the handle creates the tree view's window if needed, so the class style
                // can be read here.
                uint wndClassStyle = CommandOutputDialog.GetClassLong(handle, GCL_STYLE);                       // 指定ウインドウのクラススタイル取得
                // Clears only the double-click bit, so the tree view's window class stops
                // receiving double-click messages while the dialog is open.
                CommandOutputDialog.SetClassLong(handle, GCL_STYLE, wndClassStyle & ~CommandOutputDialog.CS_DBLCLKS); // 指定ウインドウのクラススタイル変更

                // 差分出力のみのチェックボックスを非表示にするかどうかを判定する
                if (!this.mEnabledChangeOnly)
                {
                    // Only hidden here; UpdateChangeOnly has already forced it unchecked when
                    // change-only output is disabled.
                    this.checkBoxChangeOnly.Visible = false;
                }

                // 警告アイコン画像を用意する
                Icon icon = new Icon(SystemIcons.Exclamation, this.pictureBoxWarning1.Size);
                // A single bitmap is shared by both warning pictures, sized to the first box.
                Bitmap map = icon.ToBitmap();
                this.pictureBoxWarning1.Image = map;
                this.pictureBoxWarning2.Image = map;

                // 警告表示を更新する
                this.UpdateWarning();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Class styles belong to the window class, not one window, so the double-click bit removed
        /// on load is put back here for other tree views.
        /// </summary>
        private void CommandOutputDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // ツリービューのダブルクリックを元に戻す
                nint handle = this.treeViewProject.Handle;
                uint wndClassStyle = CommandOutputDialog.GetClassLong(handle, GCL_STYLE);                       // 指定ウインドウのクラススタイル取得
                // Sets the bit unconditionally, so it ends up on even if it was off before the
                // dialog opened.
                CommandOutputDialog.SetClassLong(handle, GCL_STYLE, wndClassStyle | CommandOutputDialog.CS_DBLCLKS); // 指定ウインドウのクラススタイル変更
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CommandOutputDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the default behaviour of the title-bar help button, so only the
                // help topic opens.
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CommandOutputDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking it handled keeps the request from going on to parent controls.
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs only on user changes; the order matters because UpdateChangeOnly reads the new
        /// output type and UpdateWarning reads the checkbox state it leaves behind.
        /// </summary>
        private void comboBoxOutputType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                this.UpdateOutputTarget();
                // false keeps the user's last change-only choice instead of forcing the box on
                // again.
                this.UpdateChangeOnly(false);
                this.UpdateWarning();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxTransferType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // The separator row cannot be a real choice: picking it rebuilds the list, which
                // reselects the saved transfer type.
                if (this.TransferProFileName.Equals("－－－－－－－－－－－－－"))
                {
                    InitializeTransferType(SylaRio.Properties.Settings.Default.TransferType, SylaRio.Properties.Settings.Default.TransferProFileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// TreeView raises this for programmatic Checked changes too, so cascades from
        /// CheckedChildNodes also skip graphic-table nodes while graphic tables are disabled.
        /// </summary>
        private void treeViewProject_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // グラフィックテーブルの使用可否を取得する
                bool graphicTableEnabled = this.mProject.IsGraphicTableEnabled;
                // グラフィックテーブルがディセーブル状態でグラフィックテーブルのノードをクリックした場合はチェックボックスをキャンセルする
                ProjectTable projectTable = e.Node.Tag as ProjectTable;
                // Cancels both checking and unchecking, so such a node keeps its state; for
                // example, select-all leaves a disabled graphic table unchecked.
                if (!graphicTableEnabled && projectTable != null && projectTable.TableType == TableTypes.Graphic)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void treeViewProject_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Programmatic changes made by the cascades below arrive with another action value
                // and return here, which stops the handlers from recursing into each other.
                if (e.Action != TreeViewAction.ByKeyboard && e.Action != TreeViewAction.ByMouse)
                {
                    return;
                }

                // チェック状態を、すべての子ノードに再帰的に伝播させる
                this.CheckedChildNodes(e.Node, e.Node.Checked);
                // チェック状態を、親ノードにフィードバックさせる（再帰処理）
                this.CheckedParentNodes(e.Node);
                // クリック時にステータスが切り替わったトコロにフォーカスを移動する
                this.treeViewProject.SelectedNode = e.Node;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Assumes the project root exists, which InitializeForm always creates; only nodes
        /// currently in the tree are checked, so a detached firmware node is untouched.
        /// </summary>
        private void buttonAllSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // プロジェクト配下のすべてのチェックボックスにチェックを付ける
                this.treeViewProject.Nodes[0].Checked = true;
                this.CheckedChildNodes(this.treeViewProject.Nodes[0], true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void checkBoxChangeOnly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Every change, including ones made in code by UpdateChangeOnly, lands here, which
                // is why that method saves and restores this field itself.
                this.mChangeOnlyUserState = checkBoxChangeOnly.Checked;
                this.UpdateWarning();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any early return below leaves DialogResult unset, so the dialog stays open for the user
        /// to fix the selection.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts as OK; the preset-data prompt and the template prompts below can
                // overwrite it.
                DialogResult result = DialogResult.OK;

                // 出力設定インスタンスを取得する
                CommandOutputSettings outputSettings = this.GetCommandOutputSettings();
                // 出力対象を取得する
                IList<ProjectLayout> outputLayouts = outputSettings.GetOutputLayouts();
                IList<ProjectPresetLayout> outputPresetLayouts = outputSettings.GetOutputPresetLayouts();
                IList<ProjectTable> outputTables = outputSettings.GetOutputTables();
                int printFormatEntryMax;
                int presetFormatEntryMax;
                // Without device info both limits are 0, which disables the count checks below.
                if (this.mProject.InputDeviceInfo == null)
                {
                    printFormatEntryMax = 0;
                    presetFormatEntryMax = 0;
                }
                else
                {
                    printFormatEntryMax = this.mProject.InputDeviceInfo.FormatInfo.PrintFormatEntryMax;
                    presetFormatEntryMax = this.mProject.InputDeviceInfo.FormatInfo.PresetFormatEntryMax;
                }
                // 最大値が 0 以下の場合は、上限を判定しない
                if ((0 < printFormatEntryMax) && (printFormatEntryMax < outputLayouts.Count))
                {
                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.SelectedLayoutCountExceedsMax, printFormatEntryMax);
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // 最大値が 0 以下の場合は、上限を判定しない
                if ((0 < presetFormatEntryMax) && (presetFormatEntryMax < outputPresetLayouts.Count))
                {
                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.SelectedLayoutCountExceedsMax, presetFormatEntryMax);
                    MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // プリセット表プロジェクト以外で、出力対象が選択されていない場合は、メッセージを表示する
                bool presetTableProject = this.mProject.IsPresetTableProject;
                // A preset-table project may proceed with nothing selected; other projects need at
                // least one layout, preset layout, table or firmware.
                if ((!presetTableProject) && (outputPresetLayouts.Count <= 0) && (outputLayouts.Count <= 0) && (outputTables.Count <= 0) && (!outputSettings.IsFirmware))
                {
                    MessageBox.Show(ErrorMessage.CommandNoTarget, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // プリセット表プロジェクトで、プリセット表のデータが存在しない場合は、続行するかどうかを確認する
                if (presetTableProject)
                {
                    ProjectPresetTable projectPresetTable = this.mProject.PresetTable;
                    // The current reference is kept so that, when it was null before the load, it
                    // can be put back to null afterwards.
                    PresetTable presetTableReference = projectPresetTable.PresetTableReference;
                    try
                    {
                        PresetTable presetTable = projectPresetTable.GetPresetTable();
                        // An empty table asks for confirmation; choosing Cancel makes the result
                        // Cancel.
                        if (presetTable.Data.Rows.Count <= 0)
                        {
                            result = MessageBox.Show(MessageString.NoPresetTableData, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                        }
                    }
                    finally
                    {
                        // Runs even when loading fails, so the reference is restored before the
                        // exception reaches the outer handler.
                        if (presetTableReference == null)
                        {
                            projectPresetTable.PresetTableReference = null;
                        }
                    }
                }
                // プロジェクトに属するテンプレートごとに、テンプレートファイルの更新日時とプリセットレイアウトファイルの更新日時の関係を判定する
                foreach (ProjectTemplate projectTemplate in this.mProject.Templates)
                {
                    // レイアウトフォルダのレイアウトグループに紐付いているテンプレートを検索する
                    TreeNode targetGroupNode = null;
                    // Looked up inside the loop, once for each template, and searched for the
                    // group whose Tag points at this template.
                    TreeNode layoutFolderNode = this.GetLayoutFolderNode();
                    foreach (TreeNode groupNode in layoutFolderNode.Nodes)
                    {
                        ProjectGroup projectGroup = groupNode.Tag as ProjectGroup;
                        if (projectGroup != null && projectGroup.Template == projectTemplate)
                        {
                            targetGroupNode = groupNode;
                            break;
                        }
                    }
                    // テンプレートが紐付いているレイアウトグループの出力対象の設定を取得する
                    bool checkedOnGroup;
                    if (targetGroupNode == null)
                    {
                        // テンプレートが紐付いているレイアウトグループが見つからない場合は、未チェックとする
                        checkedOnGroup = false;
                    }
                    else
                    {
                        // 自身または子孫ノードのチェック状態を確認する
                        checkedOnGroup = this.IsCheckedIncludeChild(targetGroupNode);
                    }
                    // 前回出力済みのプリセットを取得する
                    List<ProjectPreset> presetList = new List<ProjectPreset>();
                    foreach (ProjectPreset preset in projectTemplate.Presets)
                    {
                        // 前回のプリセットレイアウトファイル出力日が初期値か、前回のプリセットレイアウトファイルサイズが 0 のプリセットレイアウトは、判定対象外とする
                        if (preset.LastLayoutFileModifiedTimeUtc > DateTime.MinValue || preset.LastLayoutFileSize > 0)
                        {
                            presetList.Add(preset);
                        }
                    }
                    bool needConfirmation;
                    // Prompts only when the template's group or any descendant is checked and at
                    // least one preset has been output before.
                    if (checkedOnGroup && presetList.Count > 0)
                    {
                        // テンプレートの内容が変更されているかどうかを判定する
                        if (projectTemplate.IsContentsChanged)
                        {
                            needConfirmation = true;
                        }
                        else
                        {
                            // Starts by assuming a prompt is needed; any single preset whose
                            // recorded time and size still match the template file in the archive
                            // clears it.
                            needConfirmation = true;
                            foreach (ProjectPreset preset in presetList)
                            {
                                ProjectArchive archive = this.mProject.ProjectArchive;
                                ProjectArchiveFileInfo fileInfo = archive.GetFileInfo(projectTemplate.RelativePath);
                                // The template's archive file info is compared with this preset's
                                // recorded modification time and file size.
                                bool isTheSame = fileInfo.IsTheSame(preset.LastLayoutFileModifiedTimeUtc, 2d, preset.LastLayoutFileSize);
                                if (isTheSame)
                                {
                                    needConfirmation = false;
                                    break;
                                }
                            }
                        }
                        // プリセットレイアウトファイルを出力した後にテンプレートが変更されている場合は、処理を続行して良いかどうかの確認メッセージを表示する
                        if (needConfirmation)
                        {
                            string message = string.Format(MessageString.TemplateIsChangedAfterLayoutGeneration, projectTemplate.Name);
                            // Cancel is the default button, so pressing Enter does not continue by
                            // accident.
                            result = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result != DialogResult.OK)
                            {
                                // Stops at the first declined prompt; later templates are not
                                // asked about.
                                break;
                            }
                        }
                    }
                }
                if (result == DialogResult.OK)
                {
                    // Hidden combos are not saved, so a choice made while only one option existed
                    // does not replace the stored setting.
                    if (comboBoxOutputType.Visible)
                    {
                        SylaRio.Properties.Settings.Default.CommandOutputType = this.CommandOutputType;
                    }
                    if (comboBoxTransferType.Visible)
                    {
                        SylaRio.Properties.Settings.Default.TransferType = this.TransferType;
                        SylaRio.Properties.Settings.Default.TransferProFileName = this.TransferProFileName;
                    }
                }
                // Assigning a result closes the modal dialog, whether it is OK or Cancel.
                this.DialogResult = result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button also has DialogResult set in the designer, so this assignment
            // gives the same result.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion // コントロールイベントハンドラ

        #region GetCommandOutputSettings
        /// <summary>
        /// 出力設定インスタンスを取得する
        /// </summary>
        /// <returns>出力設定インスタンス</returns>
        public CommandOutputSettings GetCommandOutputSettings()
        {
            TreeNode projectPresetLayoutFolder;
            // Preset-table projects pass the preset layout folder and other projects the layout
            // folder, through the same constructor argument.
            bool presetTableProject = this.mProject.IsPresetTableProject;
            if (presetTableProject)
            {
                projectPresetLayoutFolder = this.GetPresetLayoutFolderNode();
            }
            else
            {
                projectPresetLayoutFolder = this.GetLayoutFolderNode();
            }
            TreeNode projectTableFolder = this.GetTableFolderNode();
            TreeNode projectFirmware = this.GetFirmwareNode();
            // Change-only output needs both the constructor flag and the box checked; the box can
            // be checked while hidden, so the flag is tested too.
            bool changeOnly = this.mEnabledChangeOnly && this.checkBoxChangeOnly.Checked;

            // The three profile lookups are all read up front; at most one of them is normally
            // non-null because they compare against the one selected name.
            TransferTypes transferType = this.TransferType;
            SasDataFile sasDataFile = this.TransferProFileSasDataFile;
            FtpDataFile ftpDataFile = this.TransferProFileFtpDataFile;
            DeviceAndDriveDataFile deviceAndDriveDataFile = this.TransferProFileDeviceAndDriveDataFile;
            // A selected profile is turned into a concrete type: SAS if it matched a SAS file, FTP
            // if it matched an FTP file, and DeviceAndDrive otherwise.
            if (transferType == TransferTypes.ProFile)
            {
                // 選択された転送プロファイルの種類から転送タイプを決定する
                if (sasDataFile != null)
                {
                    transferType = TransferTypes.Sas;
                }
                else if (ftpDataFile != null)
                {
                    transferType = TransferTypes.Ftp;
                }
                else
                {
                    transferType = TransferTypes.DeviceAndDrive;
                }
            }
            CommandOutputSettings outputSettings = new CommandOutputSettings(this.CommandOutputType,
                                                                             transferType,
                                                                             sasDataFile,
                                                                             ftpDataFile,
                                                                             deviceAndDriveDataFile,
                                                                             this.mProject,
                                                                             projectPresetLayoutFolder,
                                                                             projectTableFolder,
                                                                             projectFirmware,
                                                                             changeOnly);
            return outputSettings;
        }
        #endregion // GetCommandOutputSettings

        #region GetPreviousSkplVersion
        /// <summary>
        /// 前回の出力時の出力コマンド SKPL バージョンを取得する
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <returns>前回の出力時の出力コマンド SKPL バージョン</returns>
        private static string GetPreviousSkplVersion(Project project)
        {
            // Any failure in reading gives an empty string; UpdateChangeOnly then sees it differ
            // from the current version and disables change-only output.
            string skplVersion;
            try
            {
                InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    skplVersion = string.Empty;
                }
                else
                {
                    // プロジェクトからコマンドフォルダ配下の状態定義ファイルを一時ファイルに取り出して SKPLバージョンを取得する
                    string tempStatusFile = Path.GetTempFileName();
                    try
                    {
                        string projectName = Project.GetProjectFolderName(project.Name);
                        string projectCommandFolder = Path.Combine(projectName, DalleTro.PathUtils.CommandFolder);
                        // XML output keeps the version in the root element's version attribute;
                        // other formats keep it in an INI-style meta file.
                        if (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml)
                        {
                            string commandIndexPath = Path.Combine(projectCommandFolder, inputDeviceInfo.CommandXmlIndexPath);
                            // プロジェクトからファイルを取得する
                            project.ProjectArchive.CopyFileTo(commandIndexPath, tempStatusFile);
                            XmlDocument doc = new XmlDocument();
                            // With no resolver, loading does not fetch external DTDs or entities.
                            doc.XmlResolver = null;
                            // XML ファイルを読み込む
                            doc.Load(tempStatusFile);
                            // XML ファイルから出力コマンドの SKPL のバージョン情報を取得する
                            skplVersion = doc.DocumentElement.Attributes["version"].Value;
                        }
                        else
                        {
                            string commandIndexPath = Path.Combine(projectCommandFolder, inputDeviceInfo.CommandMetaInfoPath);
                            // プロジェクトからファイルを取得する
                            project.ProjectArchive.CopyFileTo(commandIndexPath, tempStatusFile);
                            string currentVersion = project.SkplVersion;
                            // Capacity is the current version length plus 2. Example: current
                            // 1.2.3 gives room for 6 characters, so a longer previous value is cut
                            // to 6 and still cannot equal the 5-character current one.
                            StringBuilder previousVersion = new StringBuilder(currentVersion.Length + 2);

                            // 前回の SKPL バージョンを読み込む
                            GetPrivateProfileString("CommandInfo", "SKPLVer", string.Empty, previousVersion, previousVersion.Capacity, tempStatusFile);
                            // 読み込んだ SKPL のバージョン情報を取得する
                            skplVersion = previousVersion.ToString();
                        }
                    }
                    finally
                    {
                        // 一時ファイルを削除する
                        File.Delete(tempStatusFile);
                    }
                }
            }
            catch
            {
                skplVersion = string.Empty;
            }
            return skplVersion;
        }
        #endregion // GetPreviousSkplVersion

        #region GetPreviousDesignerVersion

        /// <summary>
        /// 前回の出力時の出力コマンドの単体ファイルが作成されたデザイナーのバージョンを取得する
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <returns>前回の出力時の出力コマンドの単体ファイルが作成されたデザイナーのバージョン</returns>
        private static string GetPreviousDesignerVersion(Project project)
        {
            // Non-XML formats never set this, so they return empty, which UpdateChangeOnly treats
            // as passing the designer check.
            string designerVersion = string.Empty;
            try
            {
                InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
                if (inputDeviceInfo != null)
                {
                    // プロジェクトからコマンドフォルダ配下の状態定義ファイルを一時ファイルに取り出してデザイナーのバージョンを取得する
                    string tempStatusFile = Path.GetTempFileName();
                    try
                    {
                        string projectName = Project.GetProjectFolderName(project.Name);
                        string projectCommandFolder = Path.Combine(projectName, DalleTro.PathUtils.CommandFolder);
                        // プロジェクトからファイルを取得する
                        if (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml)
                        {
                            string commandIndexPath = Path.Combine(projectCommandFolder, inputDeviceInfo.CommandXmlIndexPath);
                            // Reads the same index file as the SKPL lookup, but takes the root's
                            // productVersion attribute.
                            project.ProjectArchive.CopyFileTo(commandIndexPath, tempStatusFile);
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            // XML ファイルを読み込む
                            doc.Load(tempStatusFile);
                            // XML ファイルから出力コマンドを作成したデザイナーのバージョン情報を取得する
                            designerVersion = doc.DocumentElement.Attributes["productVersion"].Value;
                        }
                    }
                    finally
                    {
                        // 一時ファイルを削除する
                        File.Delete(tempStatusFile);
                    }
                }
            }
            catch
            {
                designerVersion = string.Empty;
            }
            return designerVersion;
        }
        #endregion // GetPreviousDesignerVersion

        #region GetPreviousInputDeviceVersion
        /// <summary>
        /// 前回の出力時の出力コマンドに対応する入力機種のバージョンを取得する
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <returns>前回の出力時の出力コマンドに対応する入力機種のバージョン</returns>
        private static string GetPreviousInputDeviceVersion(Project project)
        {
            // Empty for non-XML formats or on any error; an empty value skips the input-device
            // version comparison.
            string inputDeviceVersion = string.Empty;
            try
            {
                InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
                if (inputDeviceInfo != null)
                {
                    // プロジェクトからコマンドフォルダ配下の状態定義ファイルを一時ファイルに取り出して入力機種のバージョンを取得する
                    string tempStatusFile = Path.GetTempFileName();
                    try
                    {
                        string projectName = Project.GetProjectFolderName(project.Name);
                        string projectCommandFolder = Path.Combine(projectName, DalleTro.PathUtils.CommandFolder);
                        // プロジェクトからファイルを取得する
                        if (inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml)
                        {
                            string commandIndexPath = Path.Combine(projectCommandFolder, inputDeviceInfo.CommandXmlIndexPath);
                            project.ProjectArchive.CopyFileTo(commandIndexPath, tempStatusFile);
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            // XML ファイルを読み込む
                            doc.Load(tempStatusFile);
                            // XML ファイルから出力コマンドに対応する入力機種のバージョン情報を取得する
                            inputDeviceVersion = doc.DocumentElement["inputDevice"].Attributes["version"].Value;
                        }
                    }
                    finally
                    {
                        // 一時ファイルを削除する
                        File.Delete(tempStatusFile);
                    }
                }
            }
            catch
            {
                inputDeviceVersion = string.Empty;
            }
            return inputDeviceVersion;
        }
        #endregion // GetPreviousInputDeviceVersion

        /// <summary>
        /// 前回の出力時の出力先に応じたプリセット表定義名のファイルが存在するかどうかを判定する
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <returns>存在する場合は true、存在しない場合は、false</returns>
        private bool IsPreviousPresetTableDefinitionExists(Project project)
        {
            // Exceptions from the archive are not caught here; UpdateChangeOnly catches them and
            // disables change-only output.
            string commandDataDirectory;
            string commandFolder = Path.Combine(Project.GetProjectFolderName(project.Name), DalleTro.PathUtils.CommandFolder);
            InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
            if (inputDeviceInfo == null)
            {
                commandDataDirectory = string.Empty;
            }
            else
            {
                commandDataDirectory = inputDeviceInfo.CommandDataDirectory;
            }
            ProjectArchive projectArchive = project.ProjectArchive;

            // The path's directory is listed from the archive, and the listed names are compared
            // with the full expected path without regard to case.
            string outputPresetTableDefinition1File = CommandOutputPresetTable.GetOutputPresetTableDefinition1File(commandFolder, commandDataDirectory);
            string folderName1 = Path.GetDirectoryName(outputPresetTableDefinition1File);
            string[] fileNames = projectArchive.GetFiles(folderName1, SearchOption.TopDirectoryOnly);
            bool isExists = false;
            int compVar;
            foreach (string fileName in fileNames)
            {
                compVar = string.Compare(fileName, outputPresetTableDefinition1File, StringComparison.OrdinalIgnoreCase);
                if (compVar == 0)
                {
                    isExists = true;
                    break;
                }
            }
            string outputPresetTableDefinition2File = CommandOutputPresetTable.GetOutputPresetTableDefinition2File(commandFolder, commandDataDirectory);
            string folderName2 = Path.GetDirectoryName(outputPresetTableDefinition2File);
            // When both definition files share a folder, the first listing is reused instead of
            // reading the archive again.
            if (string.Compare(folderName1, folderName2, StringComparison.OrdinalIgnoreCase) != 0)
            {
                fileNames = projectArchive.GetFiles(folderName2, SearchOption.TopDirectoryOnly);
            }
            bool isExists2 = false;
            foreach (string fileName in fileNames)
            {
                compVar = string.Compare(fileName, outputPresetTableDefinition2File, StringComparison.OrdinalIgnoreCase);
                if (compVar == 0)
                {
                    isExists2 = true;
                    break;
                }
            }
            // True if either definition file exists; UpdateChangeOnly compares this with whether
            // the chosen output target is console-editable.
            return isExists || isExists2;
        }
        #endregion // メソッド

        #region privateメソッド
        #region InitializeOutputType
        /// <summary>
        /// 出力タイプの表示を初期化して、表示中かどうかを返す
        /// </summary>
        /// <param name="commandOutputType">出力先</param>
        /// <returns>表示中かどうか</returns>
        private bool InitializeOutputType(CommandOutputTypes commandOutputType)
        {
            // Items are only added, never cleared, so this is meant to run once per dialog; each
            // constructor calls it a single time.
            IList<CommandOutputTypes> list = this.GetCommandOutputTypes();
            ComboBox.ObjectCollection items = this.comboBoxOutputType.Items;
            foreach (CommandOutputTypes item in list)
            {
                switch (item)
                {
                    case CommandOutputTypes.SdCard:
                        items.Add(Strings.SDCardOutput);
                        if (commandOutputType == CommandOutputTypes.SdCard)
                        {
                            // The item just added is at the last index, so the requested type is
                            // selected as it is appended.
                            this.comboBoxOutputType.SelectedIndex = items.Count - 1;
                        }
                        break;
                    case CommandOutputTypes.FtpUpload:
                        items.Add(Strings.FtpUpload);
                        if (commandOutputType == CommandOutputTypes.FtpUpload)
                        {
                            this.comboBoxOutputType.SelectedIndex = items.Count - 1;
                        }
                        break;
                    case CommandOutputTypes.Archive:
                        items.Add(Strings.ArchiveOutput);
                        if (commandOutputType == CommandOutputTypes.Archive)
                        {
                            this.comboBoxOutputType.SelectedIndex = items.Count - 1;
                        }
                        break;
                    case CommandOutputTypes.UsbDownload:
                        items.Add(Strings.UsbDownload);
                        if (commandOutputType == CommandOutputTypes.UsbDownload)
                        {
                            this.comboBoxOutputType.SelectedIndex = items.Count - 1;
                        }
                        break;
                    default:
                        break;
                }
            }
            // If the requested type is not offered, the first available item is selected, so
            // CommandOutputType then reflects that item.
            if (this.comboBoxOutputType.SelectedIndex < 0 && items.Count > 0)
            {
                this.comboBoxOutputType.SelectedIndex = 0;
            }
            // Shown only when there is a real choice. Example: a device offering only SD card gets
            // one item, so the label and combo are hidden.
            bool isVisible = 1 < this.comboBoxOutputType.Items.Count;
            this.labelOutputType.Visible = isVisible;
            this.comboBoxOutputType.Visible = isVisible;
            return isVisible;
        }
        #endregion // InitializeOutputType

        #region InitializeTransferType
        /// <summary>
        /// 転送タイプの表示を初期化して、表示中かどうかを返す
        /// </summary>
        /// <param name="defaultTransferType">転送タイプ</param>
        /// <param name="transferProFileName">転送プロファイル名</param>
        /// <returns>表示中かどうか</returns>
        private bool InitializeTransferType(TransferTypes defaultTransferType, string transferProFileName)
        {
            // The transfer list is built only when archive output is offered; otherwise the combo
            // stays as it was, which on first call is empty and hidden.
            IList<CommandOutputTypes> list = this.GetCommandOutputTypes();
            if (list.Contains(CommandOutputTypes.Archive))
            {
                // Cleared because WndProc calls this again on device changes.
                this.comboBoxTransferType.Items.Clear();
                ComboBox.ObjectCollection items = this.comboBoxTransferType.Items;
                if (this.mTransferProFile != null)
                {
                    ProFileBaseDataFile[] dataFiles = this.mTransferProFile.DataFiles();
                    if (dataFiles != null)
                    {
                        foreach (ProFileBaseDataFile dataFile in dataFiles)
                        {

                            items.Add(dataFile.ToString());
                            // ProFile as the saved type means a transfer profile was chosen last
                            // time. It is matched again by its display name.
                            if (defaultTransferType == TransferTypes.ProFile && string.Equals(dataFile.ToString(), transferProFileName))
                            {
                                this.comboBoxTransferType.SelectedIndex = items.Count - 1;
                            }
                        }
                        // A separator follows the profile names only when there is at least one
                        // profile.
                        if (dataFiles.Length > 0)
                        {
                            items.Add("－－－－－－－－－－－－－");
                        }
                    }
                }
                // Built-in transfer types are added in the enum's declaration order, after any
                // profiles.
                foreach (TransferTypes value in Enum.GetValues(typeof(TransferTypes)))
                {
                    switch (value)
                    {
                        case TransferTypes.DeviceAndDrive:
                            items.Add(Strings.TransferTypeDeviceAndDrive);
                            break;
                        case TransferTypes.Mtp:
                            {
                                int portableDeviceCount = 0;
                                string deviceName = "";
                                // Each portable device is connected briefly to read its name;
                                // devices whose name is empty are not counted.
                                PortableDeviceCollection deviceCollection = new PortableDeviceCollection();
                                deviceCollection.Refresh();
                                foreach (PortableDevice device in deviceCollection)
                                {
                                    try
                                    {
                                        device.Connect();
                                        try
                                        {
                                            string name = device.Name;
                                            if (!string.IsNullOrEmpty(name))
                                            {
                                                portableDeviceCount++;
                                                deviceName = name;
                                            }
                                            device.Disconnect();
                                        }
                                        catch (System.Runtime.InteropServices.COMException)
                                        {
                                            // 名前の取得に失敗した場合も切断する
                                            device.Disconnect();
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // 接続できないデバイスは無視する
                                    }
                                }
                                if (1 <= portableDeviceCount)
                                {
                                    // One entry at most, named after the last device that had a
                                    // name. Example: devices named A and B produce B followed by
                                    // the marker in parentheses.
                                    items.Add(deviceName + "(" + Strings.TransferTypeMTP + ")");
                                }
                                break;
                            }
                        case TransferTypes.Sas:
                            items.Add(Strings.TransferTypeSas);
                            break;
                        case TransferTypes.Ftp:
                            items.Add(Strings.TransferTypeFtp);
                            break;
                        default:
                            break;
                    }
                    // ProFile is skipped, so a saved profile selection made above is not
                    // replaced by an enum item.
                    if (defaultTransferType == value && value != TransferTypes.ProFile)
                    {
                        this.comboBoxTransferType.SelectedIndex = items.Count - 1;
                    }
                }
                // Falls back to the first item, which is the first profile when profiles exist,
                // otherwise the device-and-drive entry.
                if (this.comboBoxTransferType.SelectedIndex < 0 && items.Count > 0)
                {
                    this.comboBoxTransferType.SelectedIndex = 0;
                }
            }
            // Visible only with two or more items, which in practice holds whenever the list above
            // was built.
            bool isVisible = 1 < this.comboBoxTransferType.Items.Count;
            this.labelTransferType.Visible = isVisible;
            this.comboBoxTransferType.Visible = isVisible;
            return isVisible;
        }
        #endregion // InitializeTransferType

        #region AdjustTreeViewPosition
        /// <summary>
        /// ツリービューの位置を調整する
        /// </summary>
        private void AdjustTreeViewPosition()
        {
            // Relies on the designer layout: output combo above transfer combo above the tree
            // view.
            if (!this.mIsVisibleTransferType)
            {
                // Example with output top 10, transfer top 40, tree top 70 and height 200: the
                // tree grows by 30 to 230 and moves to top 40.
                this.treeViewProject.Height += this.treeViewProject.Top - this.comboBoxTransferType.Top;
                this.treeViewProject.Top = this.comboBoxTransferType.Top;
            }
            if (!this.mIsVisibleOutputType)
            {
                // Continuing the example: diff is 30, so the transfer combo moves to 10 and the
                // tree ends at top 10 with height 260.
                int diffY = this.comboBoxTransferType.Top - this.comboBoxOutputType.Top;
                this.comboBoxTransferType.Top -= diffY;
                this.labelTransferType.Top -= diffY;
                this.treeViewProject.Height += diffY;
                this.treeViewProject.Top -= diffY;
            }
        }
        #endregion // AdjustTreeViewPosition

        #region InitializeForm
        /// <summary>
        /// 画面の表示を初期化する
        /// </summary>
        private void InitializeForm()
        {
            // アイコン用の画像を登録する
            ImageList.ImageCollection images = this.imageList.Images;
            // The add order must match the ItemImageIndex order, because nodes pick their images
            // by that enum's integer value.
            images.Add(Properties.Resources.Project16);
            images.Add(Properties.Resources.LayoutFolder16);
            images.Add(Properties.Resources.LayoutGroup16);
            images.Add(Properties.Resources.Layout16);
            images.Add(Properties.Resources.TableFolder16);
            images.Add(Properties.Resources.Table16);
            images.Add(Properties.Resources.GraphicTable16);
            images.Add(Properties.Resources.TemplateFolder16);
            images.Add(Properties.Resources.Template16);
            images.Add(Properties.Resources.Ram);
            this.treeViewProject.BeginUpdate();
            try
            {
                // ツリービューのノードをクリアする
                this.treeViewProject.Nodes.Clear();
                // Cleared together with the nodes so a firmware node from an earlier build cannot
                // be re-attached by UpdateOutputTarget.
                this.mFirmwareNode = null;
                // ノードの Tag に、レイアウト等の情報を記憶させる
                // １つのプロジェクトを意味するルートノード
                TreeNode projectNode = this.treeViewProject.Nodes.Add(ObjectStrings.Project);
                projectNode.ImageIndex = (int)ItemImageIndex.Project;
                projectNode.SelectedImageIndex = (int)ItemImageIndex.Project;

                // プリセット表プロジェクト
                if (this.mProject.IsPresetTableProject)
                {
                    // 取得対象のフォルダーを追加する
                    TreeNode presetLayoutFolder = projectNode.Nodes.Add(PresetLayoutFolderKey, ObjectStrings.PresetLayout);
                    presetLayoutFolder.ImageIndex = (int)ItemImageIndex.PresetLayoutFolder;
                    presetLayoutFolder.SelectedImageIndex = (int)ItemImageIndex.PresetLayoutFolder;
                    // プリセットレイアウト（ソートしたもの）
                    List<ProjectPresetLayout> projectPresetLayouts = new List<ProjectPresetLayout>(this.mProject.PresetLayouts);
                    projectPresetLayouts.Sort();
                    foreach (ProjectPresetLayout presetLayout in projectPresetLayouts)
                    {
                        // 子ノードを登録する
                        string presetLayoutNodeKey = presetLayout.No.ToString(CultureInfo.InvariantCulture);
                        TreeNode layoutNode = presetLayoutFolder.Nodes.Add(presetLayoutNodeKey, presetLayout.ToString());
                        layoutNode.ImageIndex = (int)ItemImageIndex.PresetLayout;
                        layoutNode.SelectedImageIndex = (int)ItemImageIndex.PresetLayout;
                        layoutNode.Tag = presetLayout;
                    }
                }
                // それ以外のプロジェクト
                else
                {
                    // レイアウトフォルダ
                    TreeNode layoutFolder = projectNode.Nodes.Add(LayoutFolderKey, ObjectStrings.Layout);
                    layoutFolder.ImageIndex = (int)ItemImageIndex.LayoutFolder;
                    layoutFolder.SelectedImageIndex = (int)ItemImageIndex.LayoutFolder;
                    // プロジェクトに属するレイアウトグループを取得する
                    List<ProjectGroup> projectGroups = new List<ProjectGroup>(this.mProject.Groups);
                    projectGroups.Sort();
                    foreach (ProjectGroup group in projectGroups)
                    {
                        // 取得対象のレイアウトグループを追加する
                        TreeNode groupNode = layoutFolder.Nodes.Add(group.ToString(), group.ToString());
                        groupNode.ImageIndex = (int)ItemImageIndex.Group;
                        groupNode.SelectedImageIndex = (int)ItemImageIndex.Group;
                        groupNode.Tag = group;
                        // レイアウトグループに属するレイアウトを取得する
                        List<ProjectLayout> layouts = new List<ProjectLayout>(group.Layouts);
                        layouts.Sort();
                        foreach (ProjectLayout layout in layouts)
                        {
                            // 取得対象のレイアウトを追加する
                            string layoutNodeKey = layout.No.ToString(CultureInfo.InvariantCulture);
                            TreeNode layoutNode = groupNode.Nodes.Add(layoutNodeKey, layout.ToString());
                            layoutNode.ImageIndex = (int)ItemImageIndex.Layout;
                            layoutNode.SelectedImageIndex = (int)ItemImageIndex.Layout;
                            layoutNode.Tag = layout;
                        }
                    }
                    // Only the layout folder is expanded; the preset layout folder is left
                    // collapsed.
                    layoutFolder.Expand();
                }

                // システムテーブルのみが存在する場合を除き、テーブルのフォルダを作る
                List<ProjectTable> tables = new List<ProjectTable>();
                // System tables are never shown as nodes; only entry, user and graphic tables are
                // listed.
                tables.AddRange(this.mProject.EntryTables);
                tables.AddRange(this.mProject.UserTables);
                tables.AddRange(this.mProject.GraphicTables);

                // The table folder is left out only when system tables exist and there are no
                // other tables; with no tables at all an empty folder is still shown.
                if ((this.mProject.SystemTables.Count <= 0) || (tables.Count > 0))
                {
                    TreeNode tableFolder = projectNode.Nodes.Add(TableFolderKey, ObjectStrings.Table);
                    tableFolder.ImageIndex = (int)ItemImageIndex.TableFolder;
                    tableFolder.SelectedImageIndex = (int)ItemImageIndex.TableFolder;
                    // プロジェクトに属するテーブルを取得する
                    tables.Sort();
                    foreach (ProjectTable table in tables)
                    {
                        string tableNodeKey = table.No.ToString(CultureInfo.InvariantCulture);
                        TreeNode tableNode = tableFolder.Nodes.Add(tableNodeKey, table.ToString());
                        switch (table.TableType)
                        {
                            case TableTypes.Graphic:
                                tableNode.ImageIndex = (int)ItemImageIndex.GraphicTable;
                                tableNode.SelectedImageIndex = (int)ItemImageIndex.GraphicTable;
                                break;
                            case TableTypes.System:
                            case TableTypes.User:
                            case TableTypes.Entry:
                            default:
                                tableNode.ImageIndex = (int)ItemImageIndex.Table;
                                tableNode.SelectedImageIndex = (int)ItemImageIndex.Table;
                                break;
                        }
                        tableNode.Tag = table;
                    }
                }
                // プロジェクトにファームウェアが存在する場合、ファームウェアを追加する
                ProjectFirmware firmware = this.mProject.Firmware;
                if (firmware != null)
                {
                    // Kept in a field so that UpdateOutputTarget can remove the node and add the
                    // same node back later.
                    this.mFirmwareNode = projectNode.Nodes.Add(FirmwareKey, firmware.ToString());
                    this.mFirmwareNode.ImageIndex = (int)ItemImageIndex.Firmware;
                    this.mFirmwareNode.SelectedImageIndex = (int)ItemImageIndex.Firmware;
                    this.mFirmwareNode.Tag = firmware;
                }

                // ツリービューを展開する
                projectNode.Expand();
                // 初期状態を全選択状態にするため、プロジェクト配下のすべてのチェックボックスにチェックを付ける
                projectNode.Checked = true;
                this.CheckedChildNodes(projectNode, true);
                // 初期状態では、ファームウェアを除外した状態にする
                if (this.mFirmwareNode != null)
                {
                    // After select-all the firmware is unchecked, and the parent update then
                    // leaves the root unchecked because one child is not checked.
                    this.mFirmwareNode.Checked = false;
                    this.CheckedChildNodes(this.mFirmwareNode, false);
                    this.CheckedParentNodes(this.mFirmwareNode);
                }

                // 出力タイプに応じて、ファームウェアノードの有無を更新する
                this.UpdateOutputTarget();
                // 差分出力の設定を初期化する
                this.UpdateChangeOnly(true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // ツリービューの描画の再開
                this.treeViewProject.EndUpdate();
            }
        }
        #endregion // InitializeForm

        #region CheckedChildNodes
        /// <summary>
        /// チェック状態を、すべての子ノードに再帰的に伝播させる
        /// </summary>
        /// <param name="node">開始ノード</param>
        /// <param name="check">チェック状態</param>
        private void CheckedChildNodes(TreeNode node, bool check)
        {
            // Depth-first; each assignment passes through BeforeCheck, so disabled graphic-table
            // nodes keep their state.
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = check;  // 対象のチェック状態をすべて揃える。
                this.CheckedChildNodes(childNode, check);
            }
        }
        #endregion // CheckedChildNodes

        #region CheckedParentNodes
        /// <summary>
        /// チェック状態を、親ノードにフィードバックさせる（再帰処理）
        /// </summary>
        /// <param name="childNode">終了ノード</param>
        private void CheckedParentNodes(TreeNode childNode)
        {
            TreeNode parent = childNode.Parent;
            if (parent == null)
            {
                return;
            }

            // グラフィックテーブルの使用可否を取得する
            bool graphicEnabled = this.mProject.IsGraphicTableEnabled;

            // すべての兄弟ノードを対象に、判定を確認する
            bool isAllChildChecked = true;
            // A parent ends up checked only when every sibling that counts is checked, and the
            // result is then pushed up to the root.
            foreach (TreeNode brotherNode in parent.Nodes)
            {
                // グラフィックテーブルが使用不可の場合、グラフィックテーブルのノードは判定対象外とする
                bool isValidCheckedState = false;
                ProjectTable table = brotherNode.Tag as ProjectTable;
                if (!graphicEnabled && table != null)
                {
                    // Example: with graphic tables disabled, a folder with two checked user tables
                    // and one unchecked graphic table becomes checked.
                    isValidCheckedState = table.TableType != TableTypes.Graphic;
                }
                else
                {
                    isValidCheckedState = true;
                }
                // 判定対象の兄弟ノードが未チェックならば、親ノードは未チェックとする
                if (isValidCheckedState && !brotherNode.Checked)
                {
                    isAllChildChecked = false;
                }
            }
            // This programmatic change also fires AfterCheck, which ignores it, so only this
            // explicit recursion moves upward.
            parent.Checked = isAllChildChecked;

            // 親ノードについても再帰的に反映する
            this.CheckedParentNodes(parent);
        }
        #endregion // CheckedParentNodes

        #region GetProjectNode
        /// <summary>
        /// 変更対象のプロジェクトノードを取得する
        /// </summary>
        /// <returns>プロジェクトノード</returns>
        private TreeNode GetProjectNode()
        {
            // The root is always the first top-level node; null only before the tree is built.
            return this.treeViewProject.Nodes.Count <= 0 ? null : this.treeViewProject.Nodes[0];
        }
        #endregion // GetProjectNode

        #region GetPresetLayoutFolderNode
        /// <summary>
        /// プリセットレイアウトフォルダーノードを取得する
        /// </summary>
        /// <returns>フォルダーノード</returns>
        private TreeNode GetPresetLayoutFolderNode()
        {
            TreeNode projectNode = this.GetProjectNode();
            if (projectNode == null)
            {
                return null;
            }
            // Searches only the root's direct children and accepts exactly one match; none or
            // duplicates give null.
            TreeNode[] folderNodes = projectNode.Nodes.Find(PresetLayoutFolderKey, false);
            return 1 == folderNodes.Length ? folderNodes[0] : null;
        }
        #endregion // GetPresetLayoutFolderNode

        #region GetLayoutFolderNode
        /// <summary>
        /// レイアウトフォルダーノードを取得する
        /// </summary>
        /// <returns>フォルダーノード</returns>
        private TreeNode GetLayoutFolderNode()
        {
            TreeNode projectNode = this.GetProjectNode();
            if (projectNode == null)
            {
                return null;
            }
            // Null in preset-table projects, which have no layout folder node.
            TreeNode[] folderNodes = projectNode.Nodes.Find(LayoutFolderKey, false);
            return 1 == folderNodes.Length ? folderNodes[0] : null;
        }
        #endregion // GetLayoutFolderNode

        #region GetTableFolderNode
        /// <summary>
        /// テーブルフォルダーノード
        /// </summary>
        /// <returns>フォルダーノード</returns>
        private TreeNode GetTableFolderNode()
        {
            TreeNode projectNode = this.GetProjectNode();
            if (projectNode == null)
            {
                return null;
            }
            // Null when InitializeForm left out the table folder.
            TreeNode[] folderNodes = projectNode.Nodes.Find(TableFolderKey, false);
            return 1 == folderNodes.Length ? folderNodes[0] : null;
        }
        #endregion // GetTableFolderNode

        #region GetFirmwareNode
        /// <summary>
        /// ファームウェアノードを取得する
        /// </summary>
        /// <returns>ファームウェアノード</returns>
        private TreeNode GetFirmwareNode()
        {
            TreeNode projectNode = this.GetProjectNode();
            if (projectNode == null)
            {
                return null;
            }
            // Null while the firmware node is detached or when the project has no firmware.
            TreeNode[] folderNodes = projectNode.Nodes.Find(FirmwareKey, false);
            return 1 == folderNodes.Length ? folderNodes[0] : null;
        }
        #endregion // GetFirmwareNode

        #region IsCheckedIncludeChild
        /// <summary>
        /// ノード自身または子孫ノードのいずれかがチェックされているかどうかを判定する
        /// </summary>
        /// <param name="node">ノード</param>
        /// <returns>いずれかがチェックされている場合は true</returns>
        private bool IsCheckedIncludeChild(TreeNode node)
        {
            bool result;
            // A checked node answers true at once without visiting its children.
            if (node.Checked)
            {
                result = true;
            }
            else
            {
                result = false;
                // The loop body is empty: each step stores a child's result and advances, and the
                // condition stops at the first true. Example: children unchecked then checked
                // gives false, then true, then ends.
                for (int i = 0; (i < node.Nodes.Count) && !result; result = this.IsCheckedIncludeChild(node.Nodes[i]), i++);
            }
            return result;
        }
        #endregion // IsCheckedIncludeChild

        #region UpdateOutputTarget
        /// <summary>
        /// 出力タイプに応じて、ファームウェアノードを出力対象に追加または削除する
        /// </summary>
        private void UpdateOutputTarget()
        {
            // ファームウェアノードを取得する
            TreeNode tmpFirmware = this.GetFirmwareNode();
            // ファームウェアを出力できるかどうかを判定する
            bool firmwareOutput = CommandOutputSettings.IsFirmwareOutput(this.CommandOutputType);

            // Firmware stays in the tree only for output types that IsFirmwareOutput allows.
            if (firmwareOutput)
            {
                // 出力できる場合は、ファームウェアノードを出力対象に復帰する
                if (tmpFirmware == null)
                {
                    TreeNode projectNode = this.GetProjectNode();
                    // Re-attached as the last child with the check state it had when it was
                    // removed.
                    if (this.mFirmwareNode != null && projectNode != null)
                    {
                        // 出力の対象を更新する
                        projectNode.Nodes.Add(this.mFirmwareNode);
                        // 親ノードの表示に反映させる
                        this.CheckedParentNodes(this.mFirmwareNode);
                    }
                }
            }
            else
            {
                // 出力できない場合は、ファームウェアノードを出力対象から削除する
                if (tmpFirmware != null)
                {
                    // 出力対象から削除する
                    tmpFirmware.Remove();
                    // 残りのノードが存在する場合は親ノードの表示に反映させ、存在しない場合はチェックを外す
                    TreeNode projectNode = this.GetProjectNode();
                    if (projectNode != null)
                    {
                        if (projectNode.Nodes.Count > 0)
                        {
                            // Any remaining child works here, because CheckedParentNodes looks at
                            // all siblings to recompute the root.
                            this.CheckedParentNodes(projectNode.Nodes[0]);
                        }
                        else
                        {
                            // With nothing left under the root there is nothing to output, so the
                            // root is unchecked.
                            projectNode.Checked = false;
                        }
                    }
                }
            }
        }
        #endregion // UpdateOutputTarget

        #region UpdateChangeOnly
        /// <summary>
        /// 差分出力の設定を有効/無効を更新する
        /// </summary>
        /// <param name="initializeCheck">チェックボックスを初期化する場合は true</param>
        private void UpdateChangeOnly(bool initializeCheck)
        {
            // 差分出力が無効な場合は、チェックを外す
            if (!this.mEnabledChangeOnly)
            {
                // This fires the CheckedChanged handler, which also sets the stored user state to
                // false.
                this.checkBoxChangeOnly.Checked = false;
                return;
            }

            #region 条件
            string previousSkplVersion = GetPreviousSkplVersion(this.mProject);
            string currentSkplVersion = this.mProject.SkplVersion;
            // Ordinal equality only; an empty previous version from a failed read never matches.
            int skplVersionComparisonResult = string.CompareOrdinal(previousSkplVersion, currentSkplVersion);
            // 前回と SKPL バージョンが一致すること
            bool previousSkplVersionValid = (skplVersionComparisonResult == 0);

            string previousInputDeviceVersion = GetPreviousInputDeviceVersion(this.mProject);
            string currentInputDeviceVersion = this.mProject.LayoutSettings.InputDeviceVersion;
            // 入力機種のバージョンが前回より古くないこと
            bool previousInputDeviceVevsionValid = true;
            // Compared only when both values are present; a missing value counts as passing.
            // Strings that Version cannot parse throw out of this method.
            if (!string.IsNullOrEmpty(previousInputDeviceVersion) && !string.IsNullOrEmpty(currentInputDeviceVersion))
            {
                // Example: previous 1.2 and current 1.10 compare as 1.10 being newer, which
                // passes; an older current version fails.
                Version previousVersion = new Version(previousInputDeviceVersion);
                Version currentVersion = new Version(currentInputDeviceVersion);
                int inputDeviceVersionComparisonResult = currentVersion.CompareTo(previousVersion);
                previousInputDeviceVevsionValid = (inputDeviceVersionComparisonResult >= 0);
            }
            // デザイナーのバージョンが前回より古くないこと
            string previousDesignerVersion = GetPreviousDesignerVersion(this.mProject);
            // The running application's version is used as the current designer version.
            string currentDesignerVersion = Application.ProductVersion;
            bool previousDesignerVersionValid = true;
            if (!string.IsNullOrEmpty(previousDesignerVersion) && !string.IsNullOrEmpty(currentDesignerVersion))
            {
                Version previousVersion = new Version(previousDesignerVersion);
                Version currentVersion = new Version(currentDesignerVersion);
                int designerVersionComparisonResult = currentVersion.CompareTo(previousVersion);
                previousDesignerVersionValid = (designerVersionComparisonResult >= 0);
            }

            // プリセット表定義ファイル名のファイル有無、および、プリセット表の出力先による判定
            // プリセット表プロジェクト以外は常に true、プリセット表プロジェクトは前回の定義ファイルの有無と出力先の直接編集可否が一致する場合に true
            bool presetTableValid;
            if (this.mProject.IsPresetTableProject)
            {
                try
                {
                    bool previousEditMode = this.IsPreviousPresetTableDefinitionExists(this.mProject);
                    // Valid when whether a definition file existed last time matches whether the
                    // chosen target can be edited on the console, so change-only output is blocked
                    // after switching between these kinds of target.
                    presetTableValid = previousEditMode == this.IsEditableOnConsoleForOutput;
                }
                catch
                {
                    // 判定に失敗した場合は、差分出力を無効とする
                    presetTableValid = false;
                }
            }
            else
            {
                presetTableValid = true;
            }

            // ユーザが設定した差分出力値
            bool changeOnlyUserState = this.mChangeOnlyUserState;
            #endregion

            // 差分出力のチェックボックスを制御する
            this.checkBoxChangeOnly.Enabled = previousSkplVersionValid && (previousInputDeviceVevsionValid && presetTableValid && previousDesignerVersionValid);
            if (this.checkBoxChangeOnly.Enabled)
            {
                // At start-up the box is checked whenever it is enabled; later the user's last
                // choice is restored.
                this.checkBoxChangeOnly.Checked = initializeCheck ? true : changeOnlyUserState;
            }
            else
            {
                // A disabled box is always unchecked, so GetCommandOutputSettings cannot report
                // change-only output for it.
                this.checkBoxChangeOnly.Checked = false;
            }

            // 内部で持っている差分出力のユーザ入力値を更新する
            if (initializeCheck)
            {
                // 初期化時の初期入力値に設定する
                this.mChangeOnlyUserState = true;
            }
            else
            {
                // 復元する
                this.mChangeOnlyUserState = changeOnlyUserState;
            }
        }
        #endregion // UpdateChangeOnly

        #region UpdateWarning
        /// <summary>
        /// 警告表示を更新する
        /// </summary>
        private void UpdateWarning()
        {
            // Messages are gathered in a fixed order and then placed into the two rows from the
            // top.
            List<string> messages = new List<string>(2);

            // Shown whenever change-only output is on, whether the user or the initialization
            // checked it.
            if (this.mEnabledChangeOnly && this.checkBoxChangeOnly.Checked)
            {
                messages.Add(this.mWarningMessageDifferenceOnly);
            }

            // Warns when the project is console-editable but the selected output target is not.
            if (this.mProject.IsPresetTableProject && this.mProject.IsEditableOnConsole && !this.IsEditableOnConsoleForOutput)
            {
                messages.Add(this.mWarningMessageEditableOnConsole);
            }

            // 警告表示欄が 1 行目
            if (1 <= messages.Count)
            {
                this.pictureBoxWarning1.Visible = true;
                // Example: with only the console warning active, it is shown in row one with the
                // first row's label and icon, and row two is hidden.
                this.labelWarning1.Text = messages[0];
                this.labelWarning1.Visible = true;
            }
            else
            {
                this.pictureBoxWarning1.Visible = false;
                this.labelWarning1.Visible = false;
            }

            // 警告表示欄が 2 行目
            if (2 <= messages.Count)
            {
                this.pictureBoxWarning2.Visible = true;
                this.labelWarning2.Text = messages[1];
                this.labelWarning2.Visible = true;
            }
            else
            {
                this.pictureBoxWarning2.Visible = false;
                this.labelWarning2.Visible = false;
            }
        }
        #endregion // UpdateWarning

        #region ShowHelp
        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp()
        {
            // Opens the help topic registered under this dialog's name.
            HelpInfo.ShowHelp("CommandOutputDialog");
        }
        #endregion // ShowHelp
        #endregion // privateメソッド

        #region Windows API
        /// <summary>
        /// Retrieves a string from the specified section in an initialization file.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// Sets the specified window's property.
        /// </summary>
        /// <param name="hWnd">The handle of the window. We can use the window's handle property.</param>
        /// <param name="nIndex">Offset of the value to replace.</param>
        /// <param name="dwNewLong">The replacement value.</param>
        /// <returns>
        /// If the function succeeds, the return value is the previous value of the specified window property.
        /// If the function fails, the return value is 0.
        /// </returns>
        [DllImport("User32.dll", EntryPoint = "SetClassLong")]
        public static extern uint SetClassLong(nint hWnd, int nIndex, uint dwNewLong);
        /// <summary>
        /// Used together with SetClassLong to read the current class style before one bit is
        /// changed.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetClassLong")]
        public static extern uint GetClassLong(nint hWnd, int nIndex);
        #endregion // Windows API

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the image list, so disposing it releases that too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Apart from creating controls, this wires every event handler and applies the resource
        /// texts that the constructor reads afterwards: the title format and the two warning
        /// messages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandOutputDialog));
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.buttonAllSelect = new Button();
            this.checkBoxChangeOnly = new CheckBox();
            this.treeViewProject = new TreeView();
            this.imageList = new ImageList(this.components);
            this.labelWarning1 = new Label();
            this.pictureBoxWarning1 = new PictureBox();
            this.labelOutputType = new Label();
            this.comboBoxOutputType = new ComboBox();
            this.labelWarning2 = new Label();
            this.pictureBoxWarning2 = new PictureBox();
            this.labelTransferType = new Label();
            this.comboBoxTransferType = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonAllSelect
            // 
            resources.ApplyResources(this.buttonAllSelect, "buttonAllSelect");
            this.buttonAllSelect.Name = "buttonAllSelect";
            this.buttonAllSelect.UseVisualStyleBackColor = true;
            this.buttonAllSelect.Click += new EventHandler(this.buttonAllSelect_Click);
            // 
            // checkBoxChangeOnly
            // 
            resources.ApplyResources(this.checkBoxChangeOnly, "checkBoxChangeOnly");
            this.checkBoxChangeOnly.Name = "checkBoxChangeOnly";
            this.checkBoxChangeOnly.UseVisualStyleBackColor = true;
            this.checkBoxChangeOnly.CheckedChanged += new EventHandler(this.checkBoxChangeOnly_CheckedChanged);
            // 
            // treeViewProject
            // 
            resources.ApplyResources(this.treeViewProject, "treeViewProject");
            this.treeViewProject.CheckBoxes = true;
            this.treeViewProject.HideSelection = false;
            this.treeViewProject.ImageList = this.imageList;
            this.treeViewProject.Name = "treeViewProject";
            this.treeViewProject.BeforeCheck += new TreeViewCancelEventHandler(this.treeViewProject_BeforeCheck);
            this.treeViewProject.AfterCheck += new TreeViewEventHandler(this.treeViewProject_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth24Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = Color.Magenta;
            // 
            // labelWarning1
            // 
            resources.ApplyResources(this.labelWarning1, "labelWarning1");
            this.labelWarning1.Name = "labelWarning1";
            // 
            // pictureBoxWarning1
            // 
            resources.ApplyResources(this.pictureBoxWarning1, "pictureBoxWarning1");
            this.pictureBoxWarning1.Name = "pictureBoxWarning1";
            this.pictureBoxWarning1.TabStop = false;
            // 
            // labelOutputType
            // 
            resources.ApplyResources(this.labelOutputType, "labelOutputType");
            this.labelOutputType.Name = "labelOutputType";
            // 
            // comboBoxOutputType
            // 
            resources.ApplyResources(this.comboBoxOutputType, "comboBoxOutputType");
            this.comboBoxOutputType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOutputType.FormattingEnabled = true;
            this.comboBoxOutputType.Name = "comboBoxOutputType";
            this.comboBoxOutputType.SelectionChangeCommitted += new EventHandler(this.comboBoxOutputType_SelectionChangeCommitted);
            // 
            // labelWarning2
            // 
            resources.ApplyResources(this.labelWarning2, "labelWarning2");
            this.labelWarning2.Name = "labelWarning2";
            // 
            // pictureBoxWarning2
            // 
            resources.ApplyResources(this.pictureBoxWarning2, "pictureBoxWarning2");
            this.pictureBoxWarning2.Name = "pictureBoxWarning2";
            this.pictureBoxWarning2.TabStop = false;
            // 
            // labelTransferType
            // 
            resources.ApplyResources(this.labelTransferType, "labelTransferType");
            this.labelTransferType.Name = "labelTransferType";
            // 
            // comboBoxTransferType
            // 
            resources.ApplyResources(this.comboBoxTransferType, "comboBoxTransferType");
            this.comboBoxTransferType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTransferType.FormattingEnabled = true;
            this.comboBoxTransferType.Name = "comboBoxTransferType";
            this.comboBoxTransferType.SelectionChangeCommitted += new EventHandler(this.comboBoxTransferType_SelectionChangeCommitted);
            // 
            // CommandOutputDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboBoxTransferType);
            this.Controls.Add(this.labelTransferType);
            this.Controls.Add(this.pictureBoxWarning2);
            this.Controls.Add(this.labelWarning2);
            this.Controls.Add(this.comboBoxOutputType);
            this.Controls.Add(this.labelOutputType);
            this.Controls.Add(this.pictureBoxWarning1);
            this.Controls.Add(this.labelWarning1);
            this.Controls.Add(this.treeViewProject);
            this.Controls.Add(this.checkBoxChangeOnly);
            this.Controls.Add(this.buttonAllSelect);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandOutputDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.CommandOutputDialog_HelpButtonClicked);
            this.FormClosed += new FormClosedEventHandler(this.CommandOutputDialog_FormClosed);
            this.Load += new EventHandler(this.CommandOutputDialog_Load);
            this.HelpRequested += new HelpEventHandler(this.CommandOutputDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // Windows フォーム デザイナーで生成されたコード
    }
}
