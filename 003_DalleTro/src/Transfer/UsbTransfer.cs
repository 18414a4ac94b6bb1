/*
 * Pushes a project's converted printer data to a USB-attached device over two pipe handles, one
 * for writing and one for reading, using a fixed request-and-reply protocol. The constructor
 * claims the device through a named mutex and opens both pipes. Run then gathers every file to
 * send from the project archive and splits the caller's progress range into equal slices. It walks
 * the stages in order: a start handshake, file-list and system data, preset tables, format groups,
 * search indexes, user tables, graphic tables and an end command. Each stage builds bytes through
 * mUsbCommand, sends them and waits for a three-byte STX/command/ETX reply, looping while the
 * device answers Wait. Dispose releases the mutex and both handles; the finalizer path does not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Text.RegularExpressions;

namespace DalleTro.Transfer
{
    /// <summary>
    /// USB通信クラス
    /// </summary>
    public partial class UsbTransfer : IDisposable
    {
        #region 定数
        // 1グループのレイアウト数（リスト切り替え、グループ切り替えで使用）
        private const int LayoutCountForEachGroup = 100;

        // 通信のタイムアウト値
        private const int Timeout = 10000;
        // 応答待ちコマンドのタイムアウト値
        private const int WaitingTimeout = 100 * 1000;
        // 応答待ちコマンド後の確認問い合わせのインターバル
        private const int WaitingInterval = 1000;
        // USBイベント受信待ち時間
        private const int EventWaitingTime = 100;
        // 受信バッファのサイズ
        private const int ReceiveBufferSize = 1024;
        // USB送信のデータサイズ上限値
        private const int MaxBytesToWrite = 0x20000;
        // 通信コードなど
        private const byte STX = 0x02;
        /// <summary>
        /// STX and ETX frame every reply from the device. AnalyzeReceiveData accepts a reply only
        /// when it is exactly three bytes: STX, one command character, then ETX.
        /// </summary>
        private const byte ETX = 0x03;
        // CreateFile 定数
        private const uint GENERIC_READ = 0x80000000;
        /// <summary>
        /// Of these CreateFile values, the constructor uses GENERIC_WRITE for the send pipe,
        /// GENERIC_READ for the receive pipe, OPEN_EXISTING and FILE_FLAG_OVERLAPPED. The share
        /// mode is passed as a literal 0, which makes each open exclusive.
        /// </summary>
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint FILE_SHARE_DELETE = 0x00000004;
        private const uint CREATE_NEW = 1;
        private const uint CREATE_ALWAYS = 2;
        private const uint OPEN_EXISTING = 3;
        private const uint OPEN_ALWAYS = 4;
        private const uint TRUNCATE_EXISTING = 5;
        private const uint FILE_FLAG_WRITE_THROUGH = 0x80000000;
        /// <summary>
        /// FILE_FLAG_OVERLAPPED makes reads and writes on the pipes asynchronous. They complete
        /// through an OVERLAPPED structure and its event, which WaitIOCompletion polls. With this
        /// flag, ReadFile and WriteFile may return false with ERROR_IO_PENDING while the operation
        /// carries on in the background.
        /// </summary>
        private const uint FILE_FLAG_OVERLAPPED = 0x40000000;
        private const uint FILE_FLAG_NO_BUFFERING = 0x20000000;
        private const uint FILE_FLAG_RANDOM_ACCESS = 0x10000000;
        private const uint FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000;
        private const uint FILE_FLAG_DELETE_ON_CLOSE = 0x04000000;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        private const uint FILE_FLAG_POSIX_SEMANTICS = 0x01000000;
        private const uint FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000;
        private const uint FILE_FLAG_OPEN_NO_RECALL = 0x00100000;
        private const uint FILE_FLAG_FIRST_PIPE_INSTANCE = 0x00080000;
        // エラーコード
        private const uint ERROR_IO_PENDING = 997;
        #endregion 定数

        #region フィールド
        /// <summary>
        /// ソースディレクトリのプロジェクト相対パス
        /// </summary>
        private string mSourceDirectoryRelativePath;
        /// <summary>
        /// 転送先のデバイスパス
        /// </summary>
        private string mDestinationDevicePath;
        /// <summary>
        /// 転送中のプロジェクトデータ
        /// </summary>
        private DalleTro.Projects.Project mProject;

        /// <summary>
        /// USB通信専用のMutex
        /// </summary>
        private Mutex mPortMutex;
        /// <summary>
        /// USB送信ポート
        /// </summary>
        private SafeFileHandle mSendPort;
        /// <summary>
        /// USB受信ポート
        /// </summary>
        private SafeFileHandle mReceivePort;
        /// <summary>
        /// USBコマンド作成クラス
        /// </summary>
        private DalleTro.CommandBuilder.UsbCommand mUsbCommand;
        #endregion フィールド

        #region コンストラクタ/デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceDirectoryRelativePath">転送対象ディレクトリのプロジェクト相対パス</param>
        /// <param name="destinationDevicePath">転送先のデバイスパス</param>
        /// <param name="project">プロジェクト情報</param>
        public UsbTransfer(string sourceDirectoryRelativePath, string destinationDevicePath, DalleTro.Projects.Project project)
        {
            // ソースディレクトリを保持する
            mSourceDirectoryRelativePath = sourceDirectoryRelativePath;
            // 宛先のデバイスパスを保持する
            mDestinationDevicePath = destinationDevicePath;
            // The project supplies three things used later: the archive every file is read from,
            // the device information used for waits, size limits and grouping, and the
            // preset/layout switch. Run dereferences it directly, so it must be set when Run is
            // called.
            mProject = project;

            // ポートを使用中かどうかのMutexを作成するため名前を取得しておく。
            string devicePath = destinationDevicePath.Replace('\\', '/');
            // Backslashes are replaced because a named mutex treats a backslash as a namespace
            // separator. The name is upper-cased so that two spellings of one device path that
            // differ only in letter case map to the same mutex.
            devicePath = devicePath.ToUpperInvariant();
            bool createdNew = false;
            // The mutex is created unowned and is never waited on; its mere existence marks the
            // port as busy, and it lasts until this instance closes it. createdNew is false
            // whenever any handle already holds the name. That includes a handle held by another
            // UsbTransfer in this same process.
            mPortMutex = new Mutex(false, devicePath, out createdNew);
            // When the name already existed, this instance closes its own handle to the mutex
            // before throwing. The failed attempt therefore does not keep the other holder's mutex
            // alive, and no pipe is opened.
            if (createdNew == false)
            {
                // 作成時にすでに存在しているMutexはほかのプロセスで使用中。
                // このプロセスのMutexオブジェクトを閉じる。
                mPortMutex.Close();

                // ほかのプロセスでポートを使用中のエラー。
                throw new IOException(Language.ErrorMessage.UsbPortUsedOtherProcessError);
            }

            /////////////////
            // 転送開始時にポートを開く。
            // 単一ポート（通常）だった場合は複数プロジェクトからのコマンドを区別できないが、できることはないので考慮しない。
            /////////////////
            // USBポートのデバイスパス(PIPE01)を作成する。ファイルでPIPE01を開くとポートを開いた扱いになる。PIPE01の名称は受信側の名称。
            string sendPortPath = Path.Combine(destinationDevicePath, "PIPE01");
            // ポートを開く。USBポートなので、開けるのはCreateFileだけ。（FileStreamでは開けない）
            mSendPort = CreateFile(sendPortPath, GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, new SafeFileHandle(System.IntPtr.Zero, true));
            // USBポートのデバイスパス(PIPE00)を作成する。ファイルでPIPE00を開くとポートを開いた扱いになる。PIPE00の名称は送信側の名称。
            string receivePortPath = Path.Combine(destinationDevicePath, "PIPE00");
            // ポートを開く。USBポートなので、開けるのはCreateFileだけ。（FileStreamでは開けない）
            mReceivePort = CreateFile(receivePortPath, GENERIC_READ, 0, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, new SafeFileHandle(System.IntPtr.Zero, true));

            // ポートが開けない場合はエラー
            if (mSendPort.IsInvalid || mReceivePort.IsInvalid)
            {
                // At most one of the two pipes can be open here. It is closed because the share
                // mode of 0 is exclusive, and the open handle would otherwise block the next
                // attempt to open that pipe.
                if (mSendPort.IsInvalid == false)
                {
                    mSendPort.Close();
                }
                if (mReceivePort.IsInvalid == false)
                {
                    mReceivePort.Close();
                }

                // 次回の接続で使用中と判定されないようにMutexを閉じる
                mPortMutex.Close();
                // The field is cleared so nothing in this instance refers to the mutex after it
                // has been closed.
                mPortMutex = null;

                // The constructor fails with an IOException when either pipe cannot be opened. The
                // caller receives no instance, so there is nothing left for it to Dispose.
                throw new IOException(Language.ErrorMessage.UsbPortOpenError);
            }

            /////////////////
            // 転送処理を行うクラスを作成する。
            /////////////////
            mUsbCommand = new DalleTro.CommandBuilder.UsbCommand(project.DeviceInfo);
        }
        /// <summary>
        /// ファイナライザ
        /// </summary>
        ~UsbTransfer()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            // Dispose(false) releases nothing itself; the pipe handles are SafeFileHandle objects
            // and are left to their own finalization.
            Dispose(false);
        }
        #endregion コンストラクタ/デストラクタ

        #region IDisposable メンバ
        /// <summary>
        /// オブジェクトの開放
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) closes the mutex and both pipes. A second call does nothing, because
            // the pipe fields are null by then.
            Dispose(true);

            // The resources are already released at this point, so the finalizer is suppressed and
            // Dispose(false) will not run later for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// オブジェクトの開放
        /// </summary>
        /// <param name="disposing">Dispose()からの呼び出しはtrue。ファイナライザからの呼び出しはfalse</param>
        protected virtual void Dispose(bool disposing)
        {
            // ここは並行処理対応で、排他処理する
            System.Threading.Monitor.Enter(this);
            try
            {
                // Both pipe fields being null means the resources were already released. This
                // check is what makes repeated Dispose calls harmless.
                if ((mSendPort != null) || (mReceivePort != null))
                {
                    // Managed wrapper objects are only touched on the Dispose() path. During
                    // finalization they may already have been finalized themselves, so the false
                    // path deliberately releases nothing.
                    if (disposing)
                    {
                        // ポートを使用中のMutexを解放
                        if (mPortMutex != null)
                        {
                            // Closing the mutex frees its name once no other handle holds it. The
                            // next UsbTransfer for the same device path then gets createdNew true
                            // and can open the port.
                            mPortMutex.Close();
                            mPortMutex = null;
                        }

                        // アンマネージドリソースの開放（ポートを閉じる）
                        if (mSendPort != null)
                        {
                            // Disposing the SafeFileHandle closes the pipe handle. This releases
                            // the exclusive open, so a later instance can open PIPE01 again; the
                            // same applies to PIPE00 below.
                            mSendPort.Dispose();
                            mSendPort = null;
                        }
                        if (mReceivePort != null)
                        {
                            mReceivePort.Dispose();
                            mReceivePort = null;
                        }
                    }
                }
            }
            finally
            {
                // The Monitor lock on this instance serializes concurrent Dispose calls. Without
                // it, the null checks and closes of one call could interleave with those of
                // another.
                System.Threading.Monitor.Exit(this);
            }
        }
        #endregion IDisposable メンバ

        #region Win32 API
        /// <summary>
        /// CreateFile is imported with SetLastError so the Win32 error code survives for
        /// Marshal.GetLastWin32Error. CharSet.Auto selects the Unicode entry point on current
        /// Windows. A failed open returns an invalid SafeFileHandle rather than throwing, which is
        /// why the constructor checks IsInvalid.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern SafeFileHandle CreateFile(
              string lpFileName,                      // ファイルの名前
              uint dwDesiredAccess,                   // アクセスモード
              uint dwShareMode,                       // 共有モード
              IntPtr lpSecurityAttributes,            // セキュリティ属性
              uint dwCreationDisposition,             // 作成方法 OPEN_ALWAYS
              uint dwFlagsAndAttributes,              // ファイル属性
              SafeFileHandle hTemplateFile            // テンプレートファイルのハンドル
              );

        [StructLayout(LayoutKind.Sequential)]
        private struct SECURITY_ATTRIBUTES
        {
            public uint nLength;
            public unsafe void* lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        /// <summary>
        /// 送信
        /// </summary>
        /// <param name="hFile">ファイルハンドル</param>
        /// <param name="lpBuffer">送信するデータの先頭アドレス</param>
        /// <param name="nNumberOfBytesToWrite">送信するデータのバイト数</param>
        /// <param name="lpNumberOfBytesWritten">実際に書き込むことができたデータのバイト数（CreateIO利用中は取得しない）</param>
        /// <param name="lpOverlapped">ポートの制御情報。OVERLAPPED型でバッファのアドレスやイベントのハンドルを含む</param>
        /// <returns></returns>
        [DllImport("kernel32", SetLastError = true)]
        private static unsafe extern bool WriteFile(
                   SafeFileHandle hFile,                                // handle to file
                   void* lpBuffer,    // data buffer
                   uint nNumberOfBytesToWrite,     // number of bytes to write
                   uint* lpNumberOfBytesWritten,        // number of bytes written
                   OVERLAPPED* lpOverlapped        // overlapped buffer
                   );

        /// <summary>
        /// 受信
        /// </summary>
        /// <param name="hFile">ファイルハンドル</param>
        /// <param name="lpBuffer">受信したデータの先頭アドレス</param>
        /// <param name="nNumberOfBytesToRead">受信エリアのサイズ（受信最大サイズ）</param>
        /// <param name="lpNumberOfBytesRead">受信したデータのサイズ（CreateIO利用中は取得不可）</param>
        /// <param name="lpOverlapped">ポートの制御情報。OVERLAPPED型でバッファのアドレスやイベントのハンドルを含む</param>
        /// <returns></returns>
        [DllImport("kernel32", SetLastError = true)]
        private static unsafe extern bool ReadFile(
                    SafeFileHandle hFile,                               // handle to file
                    void* lpBuffer,                    // data buffer
                    uint nNumberOfBytesToRead,                          // number of bytes to read
                    uint* lpNumberOfBytesRead,                          // number of bytes read
                    OVERLAPPED* lpOverlapped                            // overlapped buffer
                );

        /// <summary>
        /// [OVERLAPPED構造体]
        /// ファイル入出力で使用される構造体。
        /// 現在のファイルポインタ位置とイベントのハンドルが定義されている。
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct OVERLAPPED
        {
            /// <summary>内部状態</summary>
            public IntPtr Internal;
            /// <summary>バッファ中のデータ量(潜在的)</summary>
            public IntPtr InternalHigh;
            /// <summary>データの格納位置(バッファの何バイト目からストアするか)(下位32ビット)</summary>
            public uint Offset;
            /// <summary>データの格納位置(バッファの何バイト目からストアするか)(上位32ビット)</summary>
            public uint OffsetHigh;
            /// <summary>イベントハンドル</summary>
            public unsafe void* hEvent;
        }

        /// <summary>
        /// プリンタからの応答パケット
        /// </summary>
        private enum PrinterResponses : int
        {
            /// <summary>フラッシュROM開始応答（'2'）</summary>
            StartFlashRom = (int)'2',

            /// <summary>SDカード開始応答（'6'）</summary>
            StartSDCard = (int)'6',

            /// <summary>待機中（'W'）</summary>
            Wait = (int)'W',

            /// <summary>OK（'O'）</summary>
            OK = (int)'O',

            /// <summary>NG（'N'）</summary>
            NG = (int)'N',

            /// <summary>データ転送完了（'E'）</summary>
            Complete = (int)'E',
        }

        /// <summary>
        /// GetOverlappedResult
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static unsafe extern bool GetOverlappedResult(SafeFileHandle hFile, OVERLAPPED* lpOverlapped, uint* lpNumberOfBytesTransferred, bool bWait);

        /// <summary>
        /// CancelIo cancels pending overlapped operations that the calling thread started on the
        /// handle. WaitIOCompletion calls it just before throwing its timeout, so the stalled read
        /// or write does not stay queued.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CancelIo(SafeFileHandle hFile);
        #endregion Win32 API

        #region 公開メソッド
        /// <summary>
        /// 転送開始
        /// </summary>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgress.Value（プログレスバーの最大値）</param>
        public void Run(IProgress progress, int progressMax)
        {
            // 進捗表示の開始位置を保存しておく
            int progressMin;
            // progressMin is the bar value when Run starts, and every segment target is spread
            // between it and progressMax. This lets Run fill only part of a larger bar. Without a
            // progress object the range is taken to start at 0 and is used only for arithmetic.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 転送データ一覧を取得
            DalleTro.PrinterInfos.PrinterInfo printerInfo = mProject.PrinterInfo;
            // inputDeviceInfo supplies the archive-relative data directory and the meta-info path
            // for every lookup below. Run uses it without a null check.
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;
            // プリセットテーブルプロジェクトか
            bool isPresetTable = mProject.IsPresetTableProject;
            string fileListInfoPath;
            // Only preset-table projects send the file-list info, and only when the device defines
            // a path for it. Otherwise the path stays null and that whole stage, including its
            // progress slices, is skipped.
            if (isPresetTable)
            {
                if (string.IsNullOrEmpty(inputDeviceInfo.CommandFileListInfoPath))
                {
                    fileListInfoPath = null;
                }
                else
                {
                    fileListInfoPath = Path.Combine(mSourceDirectoryRelativePath, inputDeviceInfo.CommandFileListInfoPath);
                }
            }
            else
            {
                fileListInfoPath = null;
            }
            // system.bin is sent for every project type, so its path is always built here. The
            // file itself is opened later, in SendSystemInfo.
            string systemInfoPath = Path.Combine(mSourceDirectoryRelativePath, inputDeviceInfo.CommandMetaInfoPath);
            string presetTableDefinition1FileName;
            string presetTableDefinition2FileName;
            string presetTableHeaderFileName;
            string presetTableDataFileName;
            // The four preset-table lookups return the matching archive path, or an empty string
            // when nothing matches. Layout projects use null instead. Both empty and null make the
            // later IsNullOrEmpty checks skip the stage.
            if (isPresetTable)
            {
                presetTableDefinition1FileName = GetPresetTableDefinition1(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
                presetTableDefinition2FileName = GetPresetTableDefinition2(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
                presetTableHeaderFileName = GetPresetTableHeader(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
                presetTableDataFileName = GetPresetTableData(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
            }
            else
            {
                presetTableDefinition1FileName = null;
                presetTableDefinition2FileName = null;
                presetTableHeaderFileName = null;
                presetTableDataFileName = null;
            }

            IList<FormatGroup> presetFormatGroups;
            IList<FormatGroup> layoutFormatGroups;
            // A project sends either preset formats or layout formats, never both. The other list
            // is left empty, so its stage and its progress slices drop out.
            if (isPresetTable)
            {
                layoutFormatGroups = new List<FormatGroup>();
                // GetFormatGroups throws InvalidOperationException when the formats exceed the
                // device's total size limit. This happens here, before the initial drain or any
                // command reaches the device.
                presetFormatGroups = GetPresetFormatBinaryGroups(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
            }
            else
            {
                // Layout projects group their format files with the same rules as preset projects;
                // only the directory and the file name pattern differ.
                layoutFormatGroups = GetLayoutFormatBinaryGroups(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
                presetFormatGroups = new List<FormatGroup>();
            }

            // The search-index lookups take isPresetTable because both the directory and the
            // candidate file names differ between the two project kinds. An empty result skips
            // that search stage.
            string searchNameIndex = GetSearchNameIndex(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory, isPresetTable);
            string searchBarcodeIndex = GetSearchBarcodeIndex(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory, isPresetTable);
            // Kanji tables are gathered for both project kinds. GetKanjiTableGroups can throw its
            // size-limit error here, still before anything has been sent.
            IList<TableGroup> kanjiTableGroups = GetKanjiTableGroups(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
            string storeNameTable = GetStoreNameTable(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);
            // Graphic tables are gathered for every project. The result holds one group per
            // graphic table whose header file exists in the archive.
            IList<GraphicTableGroup> graphicTableGroups = GetGraphicTableGroups(mSourceDirectoryRelativePath, inputDeviceInfo.CommandDataDirectory);

            // 進捗表示の比率を決める
            // 開始と終了を含める
            int progressSegmentCount = 0;
            // The count starts at 1 for the Start handshake. Each single-file stage adds 2 (its
            // start command and its data). Each group kind adds 1 for its start command plus 2 per
            // group (header and data). The End command adds 1. The sum is the number of equal
            // slices the progress range is cut into.
            progressSegmentCount++;
            // fileListInfo.bin
            if (string.IsNullOrEmpty(fileListInfoPath) == false)
            {
                // The file-list stage takes two slices: the start command and the data. It is
                // counted only when Run will actually send it.
                progressSegmentCount += 2;
            }
            // system.bin
            progressSegmentCount += 2;
            // presetTableDefinition1.bin
            if (string.IsNullOrEmpty(presetTableDefinition1FileName) == false)
            {
                progressSegmentCount += 2;
            }
            // presetTableDefinition2.bin
            if (string.IsNullOrEmpty(presetTableDefinition2FileName) == false)
            {
                progressSegmentCount += 2;
            }
            // presetTableHeader.bin
            if (string.IsNullOrEmpty(presetTableHeaderFileName) == false)
            {
                progressSegmentCount += 2;
            }
            // presetTableData.bin
            if (string.IsNullOrEmpty(presetTableDataFileName) == false)
            {
                progressSegmentCount += 2;
            }
            // presetFormatGroups
            if (presetFormatGroups.Count > 0)
            {
                // A group kind sends its start command once. For example, 3 groups add 3 * 2 + 1 =
                // 7 slices: one start, then a header slice and a data slice for each group.
                progressSegmentCount += presetFormatGroups.Count * 2 + 1;
            }
            // layoutFormatGroups
            if (layoutFormatGroups.Count > 0)
            {
                // Layout groups are counted with the same formula as preset groups. Only one of
                // the two lists is non-empty, so at most one of these two additions applies.
                progressSegmentCount += layoutFormatGroups.Count * 2 + 1;
            }
            // searchNameIndex
            if (string.IsNullOrEmpty(searchNameIndex) == false)
            {
                progressSegmentCount += 2;
            }
            // searchBarcodeIndex
            if (string.IsNullOrEmpty(searchBarcodeIndex) == false)
            {
                progressSegmentCount += 2;
            }
            // kanjiTableGroups
            if (kanjiTableGroups.Count > 0)
            {
                // Kanji groups follow the same rule. GetKanjiTableGroups returns at most one
                // group, so this adds 3 slices or none.
                progressSegmentCount += kanjiTableGroups.Count * 2 + 1;
            }
            // storeNameTable
            if (string.IsNullOrEmpty(storeNameTable) == false)
            {
                // The store-name table is a single file: one start slice and one data slice.
                progressSegmentCount += 2;
            }
            // graphicTableGroups
            if (graphicTableGroups.Count > 0)
            {
                // Graphic groups are counted per graphic table found. The End slice added after
                // this makes the last progressSegmentIndex equal progressSegmentCount, so the
                // final target lands exactly on progressMax.
                progressSegmentCount += graphicTableGroups.Count * 2 + 1;
            }
            // End
            progressSegmentCount += 1;

            // 装置送信バッファをクリアする
            // 前回通信の続きを送信する可能性があるため、通知データをデータ受信して消しておく。
            ReceiveData(0, null, 0);

            // 送信処理開始
            int progressSegmentIndex = 1;
            // Passing timeout 0 to the drain call above still makes one receive attempt, because
            // ReceiveData's elapsed counter starts at int.MinValue. The loop then stops, and the
            // received bytes are discarded. Each target is progressMin + index * (progressMax -
            // progressMin) / count, computed in double and truncated. For example, with min 0, max
            // 700 and count 7, index 1 gives 100.
            int progressSegmentValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
            // Start must succeed before any data stage runs. If the device does not echo the
            // command, it throws, and Run ends with only the handshake sent.
            Start(Timeout, progress, progressSegmentValue);

            // fileListInfo.bin転送開始
            int startFileListInfoTransferEndValue;
            int transferFileListInfoTransferEndValue;
            if (string.IsNullOrEmpty(fileListInfoPath) == false)
            {
                // 転送データ一覧を取得１
                progressSegmentIndex++;
                // Each stage recomputes its target from the running index. A skipped stage
                // consumes no slice, so the remaining stages keep equal widths.
                startFileListInfoTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartFileListInfo(Timeout, WaitingTimeout, progress, startFileListInfoTransferEndValue);

                // プリセットテーブルリレーションファイル転送開始１
                progressSegmentIndex++;
                transferFileListInfoTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                // SendFileListInfo opens fileListInfoPath from the archive itself. The path is
                // relative to the project, not to the file system.
                SendFileListInfo(fileListInfoPath, Timeout, WaitingTimeout, progress, transferFileListInfoTransferEndValue);
            }

            // system.bin転送開始１
            progressSegmentIndex++;
            // Worked example for a layout project with only system.bin and one format group. Count
            // is 7, and over 0..700 the targets are: 100 for Start, 200 and 300 for system.bin,
            // 400 for the format start, 500 and 600 for the group header and data, and 700 for
            // End.
            int startDataListTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
            StartSystemInfo(Timeout, WaitingTimeout, progress, startDataListTransferEndValue);

            // system.bin転送１
            progressSegmentIndex++;
            int transferDataListTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
            // Both system.bin calls receive WaitingTimeout, 100 seconds. The device can answer
            // Wait and keep the stage alive for up to that long per waiting round.
            SendSystemInfo(systemInfoPath, Timeout, WaitingTimeout, progress, transferDataListTransferEndValue);

            // presetTableDefinition1.bin転送開始
            int startPresetTableDefinition1TransferEndValue;
            int transferPresetTableDefinition1TransferEndValue;
            // The four preset-table files go out in a fixed order: definition 1, definition 2,
            // header, then data. Each stage runs only when its lookup found a file, and its own
            // start command always precedes its data.
            if (string.IsNullOrEmpty(presetTableDefinition1FileName) == false)
            {
                // プリセット解釈データ開始１
                progressSegmentIndex++;
                startPresetTableDefinition1TransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartPresetTableDefinition1(Timeout, WaitingTimeout, progress, startPresetTableDefinition1TransferEndValue);

                // プリセット解釈データ転送開始１
                progressSegmentIndex++;
                transferPresetTableDefinition1TransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                SendPresetTableDefinition1(presetTableDefinition1FileName, Timeout, WaitingTimeout, progress, transferPresetTableDefinition1TransferEndValue);
            }

            // presetTableDefinition2.bin開始
            int startPresetTableDefinition2TransferEndValue;
            int transferPresetTableDefinition2TransferEndValue;
            // Definition 2 gets its own start command and slice pair, independent of whether
            // definition 1 was sent.
            if (string.IsNullOrEmpty(presetTableDefinition2FileName) == false)
            {
                // プリセットパラメータデータ開始１
                progressSegmentIndex++;
                startPresetTableDefinition2TransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartPresetTableDefinition2(Timeout, WaitingTimeout, progress, startPresetTableDefinition2TransferEndValue);

                // プリセットパラメータデータ転送開始１
                progressSegmentIndex++;
                transferPresetTableDefinition2TransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                SendPresetTableDefinition2(presetTableDefinition2FileName, Timeout, WaitingTimeout, progress, transferPresetTableDefinition2TransferEndValue);
            }

            // presetTableHeader.bin転送開始
            int startPresetTableHeaderTransferEndValue;
            int transferPresetTableHeaderTransferEndValue;
            // The header stage follows the two definition stages and uses whichever candidate
            // header file GetPresetTableHeader found.
            if (string.IsNullOrEmpty(presetTableHeaderFileName) == false)
            {
                // プリセットテーブルヘッダ開始１
                progressSegmentIndex++;
                startPresetTableHeaderTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartPresetTableHeader(Timeout, WaitingTimeout, progress, startPresetTableHeaderTransferEndValue);

                // プリセットテーブルヘッダ転送開始１
                progressSegmentIndex++;
                transferPresetTableHeaderTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                SendPresetTableHeader(presetTableHeaderFileName, Timeout, WaitingTimeout, progress, transferPresetTableHeaderTransferEndValue);
            }

            // presetTableData.bin転送開始
            int startPresetTableDataTransferEndValue;
            int transferPresetTableDataTransferEndValue;
            // The data stage is the last preset-table file. It comes before any format group, so
            // the device has the table before the formats.
            if (string.IsNullOrEmpty(presetTableDataFileName) == false)
            {
                // プリセットテーブルデータ開始１
                progressSegmentIndex++;
                startPresetTableDataTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartPresetTableData(Timeout, WaitingTimeout, progress, startPresetTableDataTransferEndValue);

                // プリセットテーブルデータ転送開始１
                progressSegmentIndex++;
                transferPresetTableDataTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                SendPresetTableData(presetTableDataFileName, Timeout, WaitingTimeout, progress, transferPresetTableDataTransferEndValue);
            }

            // プロジェクトファイルアーカイブを取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;

            // プリセットフォーマットフォルダ転送開始
            int presetFormatStartTransferEndValue;
            int presetFormatTransferEndValue;
            // Preset formats come before layout formats in the sequence. Because only one list is
            // filled per project, only one of these two blocks ever runs.
            if (presetFormatGroups.Count > 0)
            {
                // プリセットフォーマット開始１
                progressSegmentIndex++;
                presetFormatStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartPresetFormat(Timeout, WaitingTimeout, progress, presetFormatStartTransferEndValue);

                // プリセットフォーマットグループ数分繰り返し
                foreach (FormatGroup group in presetFormatGroups)
                {
                    // The try/finally is per group. A group's archive files are closed even when
                    // its header or data send throws, and the files of later groups were never
                    // opened.
                    try
                    {
                        // グループ内のフォーマットファイルを開く
                        for (int i = 0; i < group.Formats.Length; i++)
                        {
                            // Files are opened lazily, just before their group is sent, so at most
                            // one group's format files are open at a time. A FileData that is
                            // already set is reused rather than opened again.
                            if (group.Formats[i].FormatCommandFileData.FileData == null)
                            {
                                string formatBinaryFileName = group.Formats[i].FileName;
                                // プロジェクトファイルを開く
                                group.Formats[i].FormatCommandFileData.FileData = projectArchive.OpenFile(formatBinaryFileName, true);
                            }
                        }

                        // ヘッダ転送開始１
                        progressSegmentIndex++;
                        // Each group costs two slices. The first is the header, built from the
                        // folder name and the command data of the group's formats.
                        int htdTransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        SendFormatHeader(group, Timeout, WaitingTimeout, progress, htdTransferStartTransferEndValue);

                        // データ転送開始１
                        progressSegmentIndex++;
                        int htdTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        // The device must answer OK to the header before the data is sent. A
                        // failure in either call throws out of the loop after the finally has
                        // closed this group.
                        SendFormatData(group, Timeout, WaitingTimeout, progress, htdTransferEndValue);
                    }
                    finally
                    {
                        // グループ内のフォーマットファイルを閉じる
                        foreach (FormatFileData format in group.Formats)
                        {
                            // Only entries that were actually opened are closed. If OpenFile threw
                            // partway through the group, the later entries still hold null and are
                            // skipped.
                            if (format.FormatCommandFileData.FileData != null)
                            {
                                // Files are closed by the same archive-relative name used to open
                                // them.
                                projectArchive.CloseFile(format.FileName);
                            }
                        }
                    }
                }
            }

            // 基本レイアウトフォーマットフォルダ転送開始
            int formatTransferStartTransferEndValue;
            int formatTransferTransferEndValue;
            // The layout-format block runs only for layout projects, because Run left the layout
            // list empty for preset-table projects.
            if (layoutFormatGroups.Count > 0)
            {
                // フォーマット開始１
                progressSegmentIndex++;
                formatTransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartFormat(Timeout, WaitingTimeout, progress, formatTransferStartTransferEndValue);

                // グループ数分繰り返し
                foreach (FormatGroup group in layoutFormatGroups)
                {
                    // Same per-group cycle of open, send header, send data and close as for the
                    // preset formats. It is preceded by StartFormat instead of StartPresetFormat.
                    try
                    {
                        // グループ内のフォーマットファイルを開く
                        for (int i = 0; i < group.Formats.Length; i++)
                        {
                            if (group.Formats[i].FormatCommandFileData.FileData == null)
                            {
                                string formatBinaryFileName = group.Formats[i].FileName;
                                // プロジェクトファイルを開く
                                group.Formats[i].FormatCommandFileData.FileData = projectArchive.OpenFile(formatBinaryFileName, true);
                            }
                        }

                        // ヘッダ転送開始１
                        progressSegmentIndex++;
                        int htdTransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        SendFormatHeader(group, Timeout, WaitingTimeout, progress, htdTransferStartTransferEndValue);

                        // データ転送開始１
                        progressSegmentIndex++;
                        int htdTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        SendFormatData(group, Timeout, WaitingTimeout, progress, htdTransferEndValue);
                    }
                    finally
                    {
                        // グループ内のフォーマットファイルを閉じる
                        foreach (FormatFileData format in group.Formats)
                        {
                            if (format.FormatCommandFileData.FileData != null)
                            {
                                projectArchive.CloseFile(format.FileName);
                            }
                        }
                    }
                }
            }

            // 名称検索データ転送開始
            int searchNameTransferStartTransferEndValue;
            int searchNameTransferTransferEndValue;
            // The name index is one file, sent as a start command followed by one data command.
            // Only the data command's builder depends on the project kind.
            if (string.IsNullOrEmpty(searchNameIndex) == false)
            {
                // 名称検索データ開始１
                progressSegmentIndex++;
                searchNameTransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartSearchNameIndex(Timeout, WaitingTimeout, progress, searchNameTransferStartTransferEndValue);

                // 名称検索データ転送開始１
                progressSegmentIndex++;
                searchNameTransferTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                // GetSearchNameIndex already chose the file and directory for the project kind.
                // The matching data-command builder is picked here using the same flag.
                if (isPresetTable)
                {
                    SendPresetSearchNameIndex(searchNameIndex, Timeout, WaitingTimeout, progress, searchNameTransferTransferEndValue);
                }
                else
                {
                    SendLayoutSearchNameIndex(searchNameIndex, Timeout, WaitingTimeout, progress, searchNameTransferTransferEndValue);
                }
            }

            // バーコード検索データ転送開始
            int searchBarcodeTransferStartTransferEndValue;
            int searchBarcodeTransferTransferEndValue;
            // The barcode index follows the name index and uses the same two-slice pattern, with
            // its own start command and a kind-specific data builder.
            if (string.IsNullOrEmpty(searchBarcodeIndex) == false)
            {
                // バーコード検索データ開始１
                progressSegmentIndex++;
                searchBarcodeTransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartSearchBarcodeIndex(Timeout, WaitingTimeout, progress, searchBarcodeTransferStartTransferEndValue);

                // バーコード検索データ転送開始１
                progressSegmentIndex++;
                searchBarcodeTransferTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                // Preset and layout barcode indexes differ only in the builder that turns the file
                // into a command.
                if (isPresetTable)
                {
                    SendPresetSearchBarcodeIndex(searchBarcodeIndex, Timeout, WaitingTimeout, progress, searchBarcodeTransferTransferEndValue);
                }
                else
                {
                    SendLayoutSearchBarcodeIndex(searchBarcodeIndex, Timeout, WaitingTimeout, progress, searchBarcodeTransferTransferEndValue);
                }
            }

            // ユーザーテーブルフォルダ転送開始
            int kanjiTableStartTransferEndValue;
            int kanjiTableTransferEndValue;
            // Kanji tables form at most one group, but the loop keeps the same shape as the format
            // stages: one start command, then a header and the table data for each group.
            if (kanjiTableGroups.Count > 0)
            {
                progressSegmentIndex++;
                kanjiTableStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartKanjiTable(Timeout, WaitingTimeout, progress, kanjiTableStartTransferEndValue);

                // Each TableGroup is handled on its own, with its own open, send and close cycle.
                foreach (TableGroup group in kanjiTableGroups)
                {
                    try
                    {
                        // グループ内のテーブルファイルを開く
                        for (int i = 0; i < group.Tables.Length; i++)
                        {
                            // Table files are opened here and stay open until the finally block
                            // after SendKanjiTableData, which sends them one table per command.
                            if (group.Tables[i].TableCommandFileData.FileData == null)
                            {
                                string tableFileName = group.Tables[i].FileName;
                                // プロジェクトファイルを開く
                                group.Tables[i].TableCommandFileData.FileData = projectArchive.OpenFile(tableFileName, true);
                            }
                        }

                        // ヘッダ転送開始１
                        progressSegmentIndex++;
                        int kanjiTableHeaderTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        SendKanjiTableHeader(group, Timeout, WaitingTimeout, progress, kanjiTableHeaderTransferEndValue);

                        // データ転送開始１
                        progressSegmentIndex++;
                        int kanjiTableDataTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        // SendKanjiTableData sends and confirms each table separately, yet the
                        // whole group shares this single slice.
                        SendKanjiTableData(group, Timeout, WaitingTimeout, progress, kanjiTableDataTransferEndValue);
                    }
                    finally
                    {
                        // グループ内のテーブルファイルを閉じる
                        foreach (TableFileData table in group.Tables)
                        {
                            if (table.TableCommandFileData.FileData != null)
                            {
                                projectArchive.CloseFile(table.FileName);
                            }
                        }
                    }
                }
            }

            // ネームテーブル転送開始
            int storeNameTableStartTransferEndValue;
            int storeNameTableTransferEndValue;
            // The store-name table is one file; GetStoreNameTable returned its path, or an empty
            // string when none exists.
            if (string.IsNullOrEmpty(storeNameTable) == false)
            {
                // ネームテーブル開始１
                progressSegmentIndex++;
                storeNameTableStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartStoreNameTable(Timeout, WaitingTimeout, progress, storeNameTableStartTransferEndValue);

                // ネームテーブル転送開始１
                progressSegmentIndex++;
                storeNameTableTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                SendStoreNameTable(storeNameTable, Timeout, WaitingTimeout, progress, storeNameTableTransferEndValue);
            }

            // グラフィックテーブルフォルダ転送開始
            int graphicTableStartTransferEndValue;
            int graphicTableTransferEndValue;
            // Graphic tables can form several groups, one per graphic table whose header was
            // found. There is one start command for all of them.
            if (graphicTableGroups.Count > 0)
            {
                // グラフィックテーブル開始１
                progressSegmentIndex++;
                graphicTableStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                StartGraphicTable(Timeout, WaitingTimeout, progress, graphicTableStartTransferEndValue);

                foreach (GraphicTableGroup group in graphicTableGroups)
                {
                    try
                    {
                        // ヘッダーファイルを開く
                        group.FileData = projectArchive.OpenFile(group.FileName, true);
                        // The header file, opened just above, is converted using the printer and
                        // device information. The result goes into HeaderData, a separate stream
                        // that SendGraphicTableHeader sends instead of the raw file. The finally
                        // block closes both.
                        group.HeaderData = DalleTro.CommandBuilder.UsbCommand.ChangeGraphicTableFormat(group.FileData, printerInfo, inputDeviceInfo, group.GraphicTableInfo);

                        // グループ内のグラフィックファイルを開く
                        for (int i = 0; i < group.Graphics.Length; i++)
                        {
                            // Graphic files are opened one by one and held in their array
                            // elements. SendGraphicTableData later sends them one per command.
                            if (group.Graphics[i].FileData == null)
                            {
                                string graphicFileName = group.Graphics[i].FileName;
                                // プロジェクトファイルを開く
                                group.Graphics[i].FileData = projectArchive.OpenFile(graphicFileName, true);
                            }
                        }

                        // gh1.bin転送開始１
                        progressSegmentIndex++;
                        int gh1TransferStartTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        // The converted header must be accepted before any graphic file of the
                        // group is sent.
                        SendGraphicTableHeader(group, Timeout, WaitingTimeout, progress, gh1TransferStartTransferEndValue);

                        // グラフィックデータ転送開始１
                        progressSegmentIndex++;
                        int gh1TransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
                        // All graphic files of the group share this one progress slice.
                        SendGraphicTableData(group, Timeout, WaitingTimeout, progress, gh1TransferEndValue);
                    }
                    finally
                    {
                        // ヘッダーファイルを閉じる
                        if (group.FileData != null)
                        {
                            // group.FileData is set only after OpenFile succeeds. A failure while
                            // opening the header therefore leaves nothing to close here.
                            projectArchive.CloseFile(group.FileName);
                        }
                        if (group.HeaderData != null)
                        {
                            // HeaderData is closed directly because it is the stream returned by
                            // ChangeGraphicTableFormat, not an archive entry.
                            group.HeaderData.Close();
                        }

                        // グループ内のグラフィックファイルを閉じる
                        foreach (DalleTro.CommandBuilder.GraphicTableFileData graphic in group.Graphics)
                        {
                            if (graphic.FileData != null)
                            {
                                // Each graphic file that was opened is closed by its
                                // archive-relative name; entries still null are skipped.
                                projectArchive.CloseFile(graphic.FileName);
                            }
                        }
                    }
                }
            }

            // 送信完了（終了）
            progressSegmentIndex++;
            // This is the last index, equal to progressSegmentCount, so the computed target is
            // progressMax.
            int completeTransferEndValue = progressMin + (int)((double)(progressSegmentIndex * (progressMax - progressMin)) / (double)progressSegmentCount);
            // End expects Complete instead of OK. The transfer counts as finished only after that
            // reply.
            End(Timeout, WaitingTimeout, progress, completeTransferEndValue);

            // 進捗の終了位置セットの漏れ防止のため
            if (progress != null)
            {
                // The End stage already targets progressMax. Setting the value again here leaves
                // the caller at the full value whatever the stages reported last.
                progress.Value = progressMax;
            }
        }
        #endregion 公開メソッド

        #region 共通非公開メソッド
        /// <summary>
        /// フラッシュROM用のプリセットテーブル解釈データファイルのプロジェクト相対パスを取得する
        /// </summary>
        private string GetPresetTableDefinition1(string outputDirectory, string commandDataDirectory)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);
            // ファイル名のみ取得用
            string file = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDefinition1File(string.Empty, string.Empty);
            // The builder is called with empty directories only to learn the expected file name.
            // The real directory comes from GetOutputPresetTableDefinitionDirectory above.
            string fileName = Path.GetFileName(file);
            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // Only the top level of that directory is listed, so a file with the right name inside
            // a subfolder is not found.
            string[] files = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);
            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            foreach (string existFile in files)
            {
                string existFileName = Path.GetFileName(existFile);
                // Names are compared ordinally and case-insensitively, so DEF.BIN and def.bin
                // match. The first match in the archive's listing order is returned as a full
                // archive-relative path.
                int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                if (result == 0)
                {
                    matchFile = existFile;
                    break;
                }
            }
            // string.Empty means no such file; Run then skips the definition 1 stage entirely.
            return matchFile;
        }

        /// <summary>
        /// SDカード用のプリセットテーブル解釈データファイルのプロジェクト相対パスを取得する
        /// </summary>
        private string GetPresetTableDefinition2(string outputDirectory, string commandDataDirectory)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);
            // ファイル名のみ取得用
            string file = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDefinition2File(string.Empty, string.Empty);
            // Same lookup as GetPresetTableDefinition1, in the same directory, but with the
            // definition 2 file name.
            string fileName = Path.GetFileName(file);
            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            string[] files = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);
            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            foreach (string existFile in files)
            {
                string existFileName = Path.GetFileName(existFile);
                int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                if (result == 0)
                {
                    matchFile = existFile;
                    break;
                }
            }
            // An empty result skips the definition 2 stage and its two slices.
            return matchFile;
        }

        /// <summary>
        /// プリセットテーブルヘッダファイルのプロジェクト相対パスを取得する
        /// 機種ごとに数がことなり、出力ファイルが特定できないので、出力元ファイルと一致するファイルを取得する。
        /// </summary>
        private string GetPresetTableHeader(string outputDirectory, string commandDataDirectory)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDefinitionDirectory(outputDirectory, commandDataDirectory);
            // ファイル名のみ取得用
            string[] files = DalleTro.CommandBuilder.CommandOutputPresetTable.GetAllPresetTableHeaderFiles(string.Empty, string.Empty);
            // Several header names are possible depending on the model. Every candidate is
            // therefore reduced to its bare file name for comparison.
            int filesLength = files.Length;
            string[] fileNames = new string[filesLength];
            for (int i = 0; i < filesLength; i++)
            {
                fileNames[i] = Path.GetFileName(files[i]);
            }
            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // Only the top level of the definition directory is searched for the header.
            string[] existFiles = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);
            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            // The outer loop walks the archive files. When several candidates exist, the one the
            // archive lists first wins, not the first candidate.
            foreach (string existFile in existFiles)
            {
                string existFileName = Path.GetFileName(existFile);
                foreach (string fileName in fileNames)
                {
                    int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        matchFile = existFile;
                        break;
                    }
                }
                // The inner break only leaves the candidate loop; this check stops the outer loop
                // once a match has been found.
                if (string.IsNullOrEmpty(matchFile) == false)
                {
                    break;
                }
            }
            return matchFile;
        }

        /// <summary>
        /// プリセットテーブルデータファイルのプロジェクト相対パスを取得する
        /// 機種ごとに数がことなり、出力ファイルが特定できないので、出力元ファイルと一致するファイルを取得する。
        /// </summary>
        private string GetPresetTableData(string outputDirectory, string commandDataDirectory)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputPresetTable.GetOutputPresetTableDataDirectory(outputDirectory, commandDataDirectory);
            // ファイル名のみ取得用
            string[] files = DalleTro.CommandBuilder.CommandOutputPresetTable.GetAllPresetTableDataFiles(string.Empty, string.Empty);
            // Preset table data has its own directory, GetOutputPresetTableDataDirectory. The
            // header, by contrast, shares the definition directory.
            int filesLength = files.Length;
            string[] fileNames = new string[filesLength];
            for (int i = 0; i < filesLength; i++)
            {
                fileNames[i] = Path.GetFileName(files[i]);
            }
            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The existing files are listed from the data directory; candidates are matched
            // against them as in GetPresetTableHeader.
            string[] existFiles = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);
            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            foreach (string existFile in existFiles)
            {
                string existFileName = Path.GetFileName(existFile);
                foreach (string fileName in fileNames)
                {
                    int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        matchFile = existFile;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(matchFile) == false)
                {
                    break;
                }
            }
            return matchFile;
        }

        /// <summary>
        /// プリセット形式フォルダのプロジェクト相対パスを取得する
        /// プリセット形式フォルダは1個の想定
        /// </summary>
        private IList<FormatGroup> GetPresetFormatBinaryGroups(string outputDirectory, string commandDataDirectory)
        {
            // プロジェクト内の全プリセット形式バイナリファイルのパスを取得する
            string layoutDirectory = DalleTro.CommandBuilder.CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, true);
            // The true flag to GetLayoutOutputDirectory selects the preset-format directory. The
            // preset regular expression decides which files in it count as format binaries.
            IList<FormatGroup> formatGroups = GetFormatGroups(layoutDirectory, DalleTro.CommandBuilder.CommandOutputLayout.PresetFormatBinaryFileNameRegularExpression);
            return formatGroups;
        }

        /// <summary>
        /// 基本レイアウト形式フォルダのプロジェクト相対パスを取得する
        /// 基本レイアウト形式フォルダは1個の想定
        /// </summary>
        private IList<FormatGroup> GetLayoutFormatBinaryGroups(string outputDirectory, string commandDataDirectory)
        {
            // プロジェクト内の全基本レイアウト形式バイナリファイルのパスを取得する
            string layoutDirectory = DalleTro.CommandBuilder.CommandOutputLayout.GetLayoutOutputDirectory(outputDirectory, commandDataDirectory, false);
            // false selects the basic layout directory and its own file name pattern. The grouping
            // and size rules in GetFormatGroups are shared by both kinds.
            IList<FormatGroup> formatGroups = GetFormatGroups(layoutDirectory, DalleTro.CommandBuilder.CommandOutputLayout.FormatBinaryFileNameRegularExpression);
            return formatGroups;
        }

        /// <summary>
        /// プロジェクト内の全バイナリファイルのパスを取得してグループ化して返す
        /// </summary>
        private IList<FormatGroup> GetFormatGroups(string formatDirectory, string fileNameRegularExpression)
        {
            // プロジェクトファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;

            // ディレクトリ内のファイルを全て取得
            // 指定したディレクトリはプロジェクト相対パス名を指定する
            string[] allFiles = projectArchive.GetFiles(formatDirectory, System.IO.SearchOption.AllDirectories);

            // 対象のファイルだけ取得
            List<string> sendFiles = new List<string>();
            // The pattern is matched case-insensitively against the full archive-relative path,
            // not just the file name. Match succeeds on a partial match unless the pattern is
            // anchored.
            Regex regex = new Regex(fileNameRegularExpression, RegexOptions.IgnoreCase);
            foreach (string file in allFiles)
            {
                Match match = regex.Match(file);
                if (match.Success == true)
                {
                    // Files are collected in archive order and sorted right after. Each group's
                    // format order, and with it the order sent to the device, follows the default
                    // culture-sensitive comparison of the full paths.
                    sendFiles.Add(file);
                }
            }

            // フォーマットファイルをファイル名でソートする
            sendFiles.Sort();

            // 入力装置情報を取得
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;

            // FMT_XX.bin存在チェック
            if (sendFiles.Count > 0)
            {
                // フォーマット容量サイズチェック
                // 0はサイズ制限なし
                long formatSizeMax;
                // A missing device description, or a TotalSizeMax of 0, disables the size limit.
                if (inputDeviceInfo == null)
                {
                    formatSizeMax = 0;
                }
                else
                {
                    formatSizeMax = inputDeviceInfo.FormatInfo.TotalSizeMax;
                }
                if (formatSizeMax > 0)
                {
                    // フォーマットサイズの合計
                    long totalFileSize = 0;
                    foreach (string file in sendFiles)
                    {
                        DalleTro.Files.ProjectArchiveFileInfo projectArchiveFileInfo = projectArchive.GetFileInfo(file);
                        // Lengths come from archive file info, so the check runs without opening
                        // any file. The sum is a long, so many large files do not overflow it.
                        totalFileSize += projectArchiveFileInfo.Length;
                    }
                    // サイズ制限を超えているかチェック
                    if (formatSizeMax < totalFileSize) {
                        // Example: a limit of 1000 bytes with files of 600 and 500 bytes gives
                        // 1100 > 1000, so this throws before any USB traffic. A total of exactly
                        // 1000 is allowed.
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, Language.ErrorMessage.FormatSizeTooLargeError, totalFileSize, formatSizeMax);
                        throw new InvalidOperationException(errorMessage);
                    }
                }
            }

            // フォーマットフォルダごとのUSB転送用グループ情報を作成する
            int formatGroupSize;
            // Without device information, grouping falls back to LayoutCountForEachGroup, which
            // lands in the single-group branch.
            if (inputDeviceInfo == null)
            {
                formatGroupSize = LayoutCountForEachGroup;
            }
            else
            {
                // PrintFormatEntryMax from the device decides how the files are grouped.
                formatGroupSize = inputDeviceInfo.FormatInfo.PrintFormatEntryMax;
            }
            // With a maximum of 100 entries or fewer, all files form one group named FMT_XX. Above
            // 100, files are grouped by the name of their immediate parent folder. For example,
            // with a maximum of 300, files under folders a and b become groups a and b.
            if (formatGroupSize <= LayoutCountForEachGroup)
            {
                // レイアウト数がグループのレイアウト数以外。グループは1つでよい。

                List<FormatGroup> groups = new List<FormatGroup>();
                // No matching files yields an empty list, which makes Run skip the format stage
                // and its slices.
                if (sendFiles.Count > 0)
                {
                    // グループを1つ作成
                    FormatGroup group = CreateFormatGroup("FMT_XX", sendFiles.ToArray());
                    groups.Add(group);
                }
                // The single-group result has the sorted order from above.
                return groups;
            }
            else
            {
                // レイアウト数がグループのレイアウト数を超える場合

                // フォルダ名でまとめる
                Dictionary<string, List<string>> groupedFiles = new Dictionary<string, List<string>>();
                // Files are visited in sorted order, so the files inside each folder group stay
                // sorted.
                foreach (string file in sendFiles)
                {
                    // フォルダ名を取得
                    string parent = Path.GetDirectoryName(file);
                    // 親フォルダ名を取得
                    string folderName = Path.GetFileName(parent);

                    // フォルダ名で検索して指定のフォルダがなかったら作成して、ファイルをフォルダに追加する
                    List<string> group;
                    // A missing key makes the indexer throw, and the catch creates the list for
                    // this folder. Only the folder's own name is the key, so folders with equal
                    // names under different parents share one group.
                    try
                    {
                        group = groupedFiles[folderName];
                    }
                    catch
                    {
                        // The new list is stored under the folder name before the file is added,
                        // so later files of that folder find it.
                        group = new List<string>();
                        groupedFiles[folderName] = group;
                    }
                    group.Add(file);
                }

                // グループの情報を作成する
                List<FormatGroup> groups = new List<FormatGroup>();
                // Groups are produced in the dictionary's enumeration order; files inside each
                // group keep the sorted order.
                foreach (KeyValuePair<string, List<string>> pair in groupedFiles)
                {
                    // 空フォルダはUSB転送データから除外する
                    if (pair.Value.Count > 0)
                    {
                        // グループを作成
                        string[] paths = pair.Value.ToArray();
                        // The folder name becomes FolderName, which SendFormatHeader passes to the
                        // header command.
                        FormatGroup group = CreateFormatGroup(pair.Key, paths);
                        groups.Add(group);
                    }
                }
                // Each group here holds at least one file, because a list only exists once a file
                // has been added to it.
                return groups;
            }
        }

        /// <summary>
        /// 送信対象のファイルの情報でグループ情報を作成して返す
        /// </summary>
        private FormatGroup CreateFormatGroup(string folderName, string[] files)
        {
            // グループを作成
            FormatGroup group = new FormatGroup();
            // フォルダ名をセットする
            group.FolderName = folderName;
            // ファイル数を取得する
            int fileCount = files.Length;
            // フォーマットファイルをセットする
            group.Formats = new FormatFileData[fileCount];
            for (int i = 0; i < fileCount; i++)
            {
                // ファイル名からレイアウトNo.を取得する
                DalleTro.CommandBuilder.FormatCommandFileData formatCommandFileData = new DalleTro.CommandBuilder.FormatCommandFileData();
                // GetLayoutNo derives the layout number from the path. Only that number, and later
                // the opened stream, are carried into the command data.
                formatCommandFileData.LayoutNo = DalleTro.CommandBuilder.CommandOutputLayout.GetLayoutNo(files[i]);
                // FileData stays null until Run opens the file just before the group is sent.
                // Run's null test depends on this.
                formatCommandFileData.FileData = null;

                // グループにフォーマットファイルを追加
                FormatFileData formatFileData = new FormatFileData();
                formatFileData.FileName = files[i];
                formatFileData.FormatCommandFileData = formatCommandFileData;
                group.Formats[i] = formatFileData;
            }
            // The group's Formats array has the same length and order as the files passed in.
            return group;
        }

        /// <summary>
        /// 名称検索用データのプロジェクト相対パスを取得する
        /// </summary>
        private string GetSearchNameIndex(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetOutputSearchNameIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);

            // ファイル名のみ取得用（コンバータ内で実際のファイルが作成できるため先にファイル数と名称がわかっている）
            string[] files = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetAllSearchNameIndexFiles(outputDirectory, commandDataDirectory, isPresetTableProject);
            // The candidate names come from the search index builder, which here receives the real
            // directories. They are reduced to bare file names for comparison.
            int filesLength = files.Length;
            string[] fileNames = new string[filesLength];
            for (int i = 0; i < filesLength; i++)
            {
                fileNames[i] = Path.GetFileName(files[i]);
            }

            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // Only the top level of the search-name directory is listed.
            string[] existFiles = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);

            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            // The first archive file whose name matches any candidate wins. If none matches,
            // string.Empty is returned, which skips the name search stages in Run.
            foreach (string existFile in existFiles)
            {
                string existFileName = Path.GetFileName(existFile);
                foreach (string fileName in fileNames)
                {
                    int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        matchFile = existFile;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(matchFile) == false)
                {
                    break;
                }
            }
            return matchFile;
        }

        /// <summary>
        /// コード検索用データのプロジェクト相対パスを取得する
        /// </summary>
        private string GetSearchBarcodeIndex(string outputDirectory, string commandDataDirectory, bool isPresetTableProject)
        {
            // 出力ディレクトリの取得
            string directory = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetOutputSearchBarcodeIndexDirectory(outputDirectory, commandDataDirectory, isPresetTableProject);

            // ファイル名のみ取得用（コンバータ内で実際のファイルが作成できるため先にファイル数と名称がわかっている）
            string[] files = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetAllSearchBarcodeIndexFiles(outputDirectory, commandDataDirectory, isPresetTableProject);
            // Same lookup as GetSearchNameIndex, but using the barcode directory and barcode
            // candidate names.
            int filesLength = files.Length;
            string[] fileNames = new string[filesLength];
            for (int i = 0; i < filesLength; i++)
            {
                fileNames[i] = Path.GetFileName(files[i]);
            }

            // 全ファイル一覧を取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The barcode directory is searched at the top level only.
            string[] existFiles = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);

            // 一致するファイル名のファイルを探す
            string matchFile = string.Empty;
            foreach (string existFile in existFiles)
            {
                string existFileName = Path.GetFileName(existFile);
                foreach (string fileName in fileNames)
                {
                    int result = string.Compare(existFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        matchFile = existFile;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(matchFile) == false)
                {
                    break;
                }
            }
            return matchFile;
        }

        /// <summary>
        /// ユーザーテーブルフォルダのプロジェクト相対パスを取得する
        /// ユーザーテーブルフォルダは複数の想定
        /// </summary>
        private IList<TableGroup> GetKanjiTableGroups(string outputDirectory, string commandDataDirectory)
        {
            // 入力装置情報を取得
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;

            // 存在するファイル名リストを作成
            List<string> fileNames = new List<string>();
            // Each user table is classified by its first column. Tables without columns count as
            // kanji in the ternary but are then excluded by the column-count test.
            foreach (DalleTro.PrinterInfos.InputDeviceUserTableInfo userTableInfo in inputDeviceInfo.TableInfo.UserTables)
            {
                // 漢字テーブルか確認
                UserTableTypes type = (userTableInfo.TableColumns.Count > 0) ? GetUserTableType(inputDeviceInfo, userTableInfo) : UserTableTypes.KanjiTable;
                // For a kanji table, only the first column's number is needed. GetAllFiles is
                // called with empty directories, so only the file names it returns matter.
                if (type == UserTableTypes.KanjiTable && userTableInfo.TableColumns.Count > 0) {
                    // 漢字テーブルはユーザーテーブルの最初の列のファイルだけ見つかればいいので、それ以外を探す必要はない。
                    // テーブルNoと合致するファイルを取得する
                    int tableNo = userTableInfo.TableColumns[0].No;
                    // ファイル名のみ取得用（コンバータ内で実際のファイルが作成できるため先にファイル数と名称がわかっている）
                    string[] availableFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(string.Empty, string.Empty, tableNo, inputDeviceInfo);
                    // The candidate names from every kanji user table are pooled into one list.
                    foreach (string file in availableFiles)
                    {
                        string fileName = Path.GetFileName(file);
                        fileNames.Add(fileName);
                    }
                }
            }

            // データを探すフォルダを取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // Kanji and store-name tables share the same table output directory, so only the
            // candidate name lists tell them apart.
            string directory = DalleTro.CommandBuilder.CommandOutputTable.GetTableOutputDirectory(outputDirectory, commandDataDirectory);
            string[] dataFiles = projectArchive.GetFiles(directory, SearchOption.TopDirectoryOnly);

            // 対象の名称のファイルを探す
            List<string> matchedFiles = new List<string>();
            // Each archive file in the top level of that directory is tested against all pooled
            // candidates.
            foreach (string dataFile in dataFiles)
            {
                string dataFileName = Path.GetFileName(dataFile);
                foreach (string fileName in fileNames)
                {
                    // ユーザーテーブルにあるファイル名か確認
                    int result = string.Compare(dataFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        // ユーザーテーブルにあるファイル名。テーブルファイルと認める。
                        matchedFiles.Add(dataFile);
                        // Each archive file is added at most once, even if several candidate names
                        // equal it.
                        break;
                    }
                }
            }

            // テーブルファイル名でソートする
            matchedFiles.Sort();

            // 存在チェック
            if (matchedFiles.Count > 0)
            {
                // テーブルファイルサイズチェック
                // 0はサイズ制限なし
                long tableSizeMax;
                // Same limit rule as for formats: no device information, or a TotalSizeMax of 0,
                // means no limit.
                if (inputDeviceInfo == null)
                {
                    tableSizeMax = 0;
                }
                else
                {
                    tableSizeMax = inputDeviceInfo.TableInfo.TotalSizeMax;
                }
                // The sum covers every matched table file, using lengths from the archive file
                // info.
                if (tableSizeMax > 0)
                {
                    // テーブルサイズの合計
                    long totalFileSize = 0;
                    foreach (string file in matchedFiles)
                    {
                        DalleTro.Files.ProjectArchiveFileInfo projectArchiveFileInfo = projectArchive.GetFileInfo(file);
                        totalFileSize += projectArchiveFileInfo.Length;
                    }
                    // サイズ制限を超えているかチェック
                    if (tableSizeMax < totalFileSize)
                    {
                        // Raised while Run is still gathering files, before the device has been
                        // contacted.
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, Language.ErrorMessage.TableSizeTooLargeError, totalFileSize, tableSizeMax);
                        throw new InvalidOperationException(errorMessage);
                    }
                }

                // テーブルフォルダごとのUSB転送用グループ情報を作成する
                List<TableGroup> groups = new List<TableGroup>();

                // グループを作成
                if (matchedFiles.Count > 0)
                {
                    // 1つのユーザーテーブルのファイルはすべて同じ名前になる
                    TableGroup group = CreateTableGroup(matchedFiles.ToArray());
                    // All matched files, possibly from several kanji user tables, go into one
                    // group. There is no split by folder as there is for formats.
                    groups.Add(group);
                }

                return groups;
            }
            // With no matched file, an empty list is returned, so Run skips the kanji start
            // command as well.
            return new List<TableGroup>();  // 対象ファイルがない場合は空のリストを返す
        }

        /// <summary>
        /// ネームテーブルフォルダのプロジェクト相対パスを取得する
        /// ネームテーブルフォルダは1つの想定
        /// </summary>
        private string GetStoreNameTable(string outputDirectory, string commandDataDirectory)
        {
            // 入力装置情報を取得
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;

            // 存在するファイル名リストを作成
            List<string> fileNames = new List<string>();
            // Same scan as GetKanjiTableGroups, but keeping only tables whose first column number
            // marks them as store-name tables.
            foreach (DalleTro.PrinterInfos.InputDeviceUserTableInfo userTableInfo in inputDeviceInfo.TableInfo.UserTables)
            {
                // ネームテーブルか確認
                UserTableTypes type = (userTableInfo.TableColumns.Count > 0) ? GetUserTableType(inputDeviceInfo, userTableInfo) : UserTableTypes.KanjiTable;
                // A table without columns is classified as kanji and also fails the column-count
                // test, so it never counts here.
                if (type == UserTableTypes.StoreNameTable && userTableInfo.TableColumns.Count > 0)
                {
                    // ネームテーブルはユーザーテーブルの最初の列のファイルだけ見つかればいいので、それ以外を探す必要はない。
                    // テーブルNoと合致するファイルを取得する
                    int tableNo = userTableInfo.TableColumns[0].No;
                    // ファイル名のみ取得用（コンバータ内で実際のファイルが作成できるため先にファイル数と名称がわかっている）
                    string[] availableFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(string.Empty, string.Empty, tableNo, inputDeviceInfo);
                    foreach (string file in availableFiles)
                    {
                        string fileName = Path.GetFileName(file);
                        fileNames.Add(fileName);
                    }
                }
            }

            // データを探すフォルダを取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            string directory = DalleTro.CommandBuilder.CommandOutputTable.GetTableOutputDirectory(outputDirectory, commandDataDirectory);
            // The same table directory as for kanji tables is listed.
            string[] dataFiles = projectArchive.GetFiles(directory, SearchOption.TopDirectoryOnly);

            // 対象の名称のファイルを探す
            string matchedFile = string.Empty;
            foreach (string dataFile in dataFiles)
            {
                string dataFileName = Path.GetFileName(dataFile);
                foreach (string fileName in fileNames)
                {
                    // ユーザーテーブルにあるファイル名か確認
                    int result = string.Compare(dataFileName, fileName, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        // ユーザーテーブルにあるファイル名。テーブルファイルと認める。
                        // ネームテーブルは1テーブルの想定なのですぐに探すのを中断する
                        matchedFile = dataFile;
                        // The first matching archive file ends the search, and only that one path
                        // is returned.
                        break;
                    }
                }
                if (string.IsNullOrEmpty(matchedFile) == false)
                {
                    // This outer break mirrors the inner one, so the first match in archive order
                    // is the result.
                    break;
                }
            }
            // An empty string skips the store-name stages in Run.
            return matchedFile;
        }

        /// <summary>
        /// グラフィックテーブルフォルダのプロジェクト相対パスを取得する
        /// グラフィックテーブルフォルダは複数の想定
        /// </summary>
        private IList<GraphicTableGroup> GetGraphicTableGroups(string outputDirectory, string commandDataDirectory)
        {
            // One group is created per graphic table that has a header file in the archive.
            // Graphic tables without one are left out.
            List<GraphicTableGroup> groups = new List<GraphicTableGroup>();

            // データを探すフォルダを取得
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            string directory = DalleTro.CommandBuilder.CommandOutputTable.GetTableOutputDirectory(outputDirectory, commandDataDirectory);
            string[] dataFiles = projectArchive.GetFiles(directory, SearchOption.TopDirectoryOnly);

            // 入力装置情報を取得
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;
            // Graphic tables are taken from the device information in their listed order, and that
            // order becomes the send order.
            foreach (DalleTro.PrinterInfos.InputDeviceGraphicTableInfo graphicTableInfo in inputDeviceInfo.TableInfo.GraphicTables)
            {
                // ファイル名のみ取得用（コンバータ内で実際のファイルが作成できるため先にファイル数と名称がわかっている）
                string[] availableFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(string.Empty, string.Empty, graphicTableInfo.No, inputDeviceInfo);

                // 対象の名称のファイルを探す
                string searchFile = null;
                // Here the candidate names form the outer loop, so the first candidate that exists
                // in the archive is chosen, regardless of archive order.
                foreach (string availableFile in availableFiles)
                {
                    string availableFileName = Path.GetFileName(availableFile);

                    // Archive files are compared by bare name, case-insensitively, against the
                    // current candidate.
                    foreach (string dataFile in dataFiles)
                    {
                        string dataFileName = Path.GetFileName(dataFile);

                        int result = string.Compare(dataFileName, availableFileName, StringComparison.OrdinalIgnoreCase);
                        if (result == 0)
                        {
                            // グラフィックテーブルにあるファイル名。テーブルファイルと認める。
                            searchFile = dataFile;
                            break;
                        }
                    }
                    // Once a candidate has matched, the remaining candidates are not tried.
                    if (string.IsNullOrEmpty(searchFile) == false)
                    {
                        break;
                    }
                }

                // A table whose candidates all fail produces no group and sends nothing.
                if (string.IsNullOrEmpty(searchFile) == false)
                {
                    // The group's graphic list is built from the table's file name pattern,
                    // independently of which header candidate matched.
                    GraphicTableGroup group = CreateGraphicTableGroup(searchFile, outputDirectory, commandDataDirectory, graphicTableInfo);
                    groups.Add(group);
                }
            }

            // The list may be empty, in which case Run skips the graphic start command.
            return groups;
        }

        /// <summary>
        /// ユーザーテーブルの種類を返す
        /// </summary>
        /// <param name="inputDeviceInfo">入力装置情報</param>
        /// <param name="userTableInfo">ユーザーテーブル情報</param>
        /// <returns>ユーザーテーブルの種類</returns>
        /// <remarks>ユーザーテーブルの種類はユーザーテーブルに入る先頭のテーブルNoで定義する</remarks>
        private static UserTableTypes GetUserTableType(DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo, DalleTro.PrinterInfos.InputDeviceUserTableInfo userTableInfo)
        {
            // Classification depends only on the number of the first column.
            UserTableTypes type;

            // Table number 90 (StoreNameSearchIndex) in the first column marks a store-name table;
            // any other first number means a kanji table. Callers pass only tables with at least
            // one column, because index 0 is read directly.
            const int StoreNameSearchIndex = 90;
            // ネームテーブルか判定
            if (userTableInfo.TableColumns[0].No == StoreNameSearchIndex)
            {
                // ネームテーブル
                type = UserTableTypes.StoreNameTable;
            }
            else
            {
                // 漢字検索
                type = UserTableTypes.KanjiTable;
            }

            return type;
        }

        /// <summary>
        /// 送信対象のファイルの情報でテーブルグループ情報を作成して返す
        /// </summary>
        private TableGroup CreateTableGroup(string[] files)
        {
            // 1グループを作成
            TableGroup group = new TableGroup();

            // ファイル数を取得する
            int fileCount = files.Length;

            // テーブルファイルをセットする
            group.Tables = new TableFileData[fileCount];

            // グループにセットするファイル数分繰り返す
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo;
            // Without a project, GetTableNo is given null device information.
            if (mProject == null)
            {
                inputDeviceInfo = null;
            }
            else
            {
                // The device information helps GetTableNo map a file name to its table number.
                inputDeviceInfo = mProject.InputDeviceInfo;
            }
            for (int i = 0; i < fileCount; i++) {
                // テーブルファイル名からテーブル情報を作成する
                DalleTro.CommandBuilder.TableCommandFileData tableCommandFileData = new DalleTro.CommandBuilder.TableCommandFileData();
                // GetTableNo recovers the table number from each file name. TableName is the file
                // name without its extension.
                tableCommandFileData.TableNo = DalleTro.CommandBuilder.CommandOutputTable.GetTableNo(files[i], inputDeviceInfo);
                // For example, a path ending in a file named t1.bin gives the TableName t1.
                tableCommandFileData.TableName = Path.GetFileNameWithoutExtension(files[i]);
                tableCommandFileData.FileData = null;   // ファイル内容は転送時に開いてセットする

                // グループにファイルを追加
                TableFileData tableFileData = new TableFileData();
                tableFileData.FileName = files[i];
                tableFileData.TableCommandFileData = tableCommandFileData;
                group.Tables[i] = tableFileData;
            }
            // Tables keep the sorted order of the files passed in, and the header lists them in
            // that order.
            return group;
        }

        /// <summary>
        /// 送信対象のファイルの情報でグラフィックテーブルグループ情報を作成して返す
        /// </summary>
        private GraphicTableGroup CreateGraphicTableGroup(string tableFile, string outputDirectory, string commandDataDirectory, DalleTro.PrinterInfos.InputDeviceGraphicTableInfo graphicTableInfo)
        {
            // 1グループを作成
            GraphicTableGroup group = new GraphicTableGroup();
            // The table information is kept so Run can pass it to ChangeGraphicTableFormat when
            // converting the header.
            group.GraphicTableInfo = graphicTableInfo;
            // ヘッダーファイルをセットする
            group.FileName = tableFile;
            group.FileData = null;  // アーカイブから開くときにセットする
            group.HeaderData = null;    // 変換後のデータは転送時にセットする

            // グラフィック対象ファイルパターンでグラフィック一覧を取得
            string fileNameRegex = DalleTro.CommandBuilder.CommandOutputTableGraphic.GetTableGraphicFileNameRegularExpression(graphicTableInfo);
            // The pattern from the table information is matched case-insensitively against bare
            // file names.
            Regex regex = new Regex(fileNameRegex, RegexOptions.IgnoreCase);
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            string directory = DalleTro.CommandBuilder.CommandOutputTableGraphic.GetTableGraphicOutputDirectory(outputDirectory, commandDataDirectory);
            // Only the top level of the graphic output directory is searched.
            string[] allFiles = projectArchive.GetFiles(directory, System.IO.SearchOption.TopDirectoryOnly);
            List<string> fileNames = new List<string>();
            foreach (string file in allFiles)
            {
                string relativeFileName = Path.GetFileName(file);
                // Unlike GetFormatGroups, only the file name is tested, not the full path.
                Match match = regex.Match(relativeFileName);
                if (match.Success == true)
                {
                    // The full archive-relative path is stored, because Run opens and closes files
                    // by that path.
                    fileNames.Add(file);
                }
            }

            // グラフィックファイルをファイル名でソートする
            fileNames.Sort();

            // ファイル数を取得する
            int fileCount = fileNames.Count;

            // グラフィックファイルをセットする
            group.Graphics = new DalleTro.CommandBuilder.GraphicTableFileData[fileCount];

            // グループにセットするファイル数分繰り返す
            for (int i = 0; i < fileCount; i++)
            {
                // Each element's file name is set in place. The array has exactly one element per
                // sorted match, so a table with no graphic files gets an empty list and
                // SendGraphicTableData sends nothing for it.
                group.Graphics[i].FileName = fileNames[i];
                group.Graphics[i].FileData = null;  // ファイル内容は転送時に開いてセットする
            }
            // FileData in each element stays null until Run opens the file.
            return group;
        }

        /// <summary>
        /// 転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void Start(int timeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Start is the first exchange of Run and, unlike every later stage, has no Wait loop.
            // Its single reply must carry the same character as byte 1 of the command that was
            // sent.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 流れてきたデータが通知データと異なる場合は開始できないので例外を返す
            if ((byte)responses != senData[1])
            {
                // A reply carrying any other character aborts the transfer before any data is
                // sent. Empty or badly framed replies have already thrown inside
                // AnalyzeReceiveData.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                // The bar lands on progressMax, whatever value SendData and ReceiveData left it
                // at.
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartFileListInfo(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Same exchange pattern as every start command: half the slice is the target while
            // sending, and the rest while waiting. For example, with progress at 100 and
            // progressMax 200, SendData is given 150 and ReceiveData 200.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetFileListInfoStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // Only OK lets the file-list data follow. NG, Complete or any other character ends
                // Run with an IOException.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// fileListInfo.bin転送
        /// </summary>
        /// <param name="fileListInfoRelativePath">fileListInfo.binのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendFileListInfo(string fileListInfoRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // progressMin is read before the archive file is opened, so the slice covers
            // conversion, sending and the reply.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The archive stream is needed only to build the command. It is closed in the finally
            // right after sending, before the reply is awaited.
            Stream fileListInfo = projectArchive.OpenFile(fileListInfoRelativePath, true);
            try
            {
                // fileListInfo.binのデータをコマンドに変換する
                Stream command = mUsbCommand.GetFileListInfoCommand(fileListInfo);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                // The file is closed by the same relative path used to open it. This runs even if
                // conversion or sending throws.
                projectArchive.CloseFile(fileListInfoRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // Wait replies can repeat for as long as each one arrives within the 100-second
                // window. Only a non-Wait answer, or an empty poll result, ends the loop above.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartSystemInfo(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Begins the system.bin stage, which every project runs. The command comes from
            // GetSystemInfoStartCommand and needs no file input.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetSystemInfoStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A non-OK answer here stops Run before system.bin is sent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// system.bin転送
        /// </summary>
        /// <param name="systemInfoRelativePath">system.binのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendSystemInfo(string systemInfoRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Sends system.bin as a single command built by GetSystemInfoCommand from the archive
            // stream. The path was built in Run from CommandMetaInfoPath without checking whether
            // the file exists.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The stream is opened before conversion and closed in the finally, whether or not
            // sending succeeds.
            Stream systemInfo = projectArchive.OpenFile(systemInfoRelativePath, true);
            try
            {
                // system.binのデータをコマンドに変換する
                Stream command = mUsbCommand.GetSystemInfoCommand(systemInfo);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(systemInfoRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // If ReceiveDataWaiting times out with no bytes, AnalyzeReceiveData throws
                // UsbNoResponseError before this check is reached.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion 共通非公開メソッド

        #region プリセットテーブル形式非公開メソッド

        /// <summary>
        /// プリセットテーブル転送開始（解釈データ１）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartPresetTableDefinition1(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Announces the definition 1 file. GetPresetTableDefinition1StartCommand builds the
            // command, so nothing is read from the archive in this step.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetPresetTableDefinition1StartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // An answer other than OK, after any Wait replies, means the definition 1 data is
                // never sent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブルデータ（解釈データ１）転送
        /// </summary>
        /// <param name="presetTableDefinition1RelativePath">プリセットテーブル解釈データ１のプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetTableDefinition1(string presetTableDefinition1RelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // progressMin is the value left by the start step, so this slice continues from where
            // StartPresetTableDefinition1 ended.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The file opened here is the path GetPresetTableDefinition1 found; only that first
            // match is sent.
            Stream presetTableDefinitionStream = projectArchive.OpenFile(presetTableDefinition1RelativePath, true);
            try
            {
                // データをコマンドに変換する
                Stream command = mUsbCommand.GetPresetTableDefinition1Command(presetTableDefinitionStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                // Closing here, before the reply loop, keeps the archive file open only for
                // conversion and sending.
                projectArchive.CloseFile(presetTableDefinition1RelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブル転送開始（解釈データ２）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartPresetTableDefinition2(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Starts the definition 2 stage the same way. Run calls it only when
            // GetPresetTableDefinition2 found its file.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetPresetTableDefinition2StartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // Failure here leaves definition 2, the header and the table data unsent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }
            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブルデータ（解釈データ２）転送
        /// </summary>
        /// <param name="presetTableDefinition2RelativePath">プリセットテーブル解釈データ２のプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetTableDefinition2(string presetTableDefinition2RelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The definition 2 stream is converted by GetPresetTableDefinition2Command. Apart from
            // that builder and the path, the exchange matches SendPresetTableDefinition1.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            Stream presetTableDefinitionStream = projectArchive.OpenFile(presetTableDefinition2RelativePath, true);
            try
            {
                // データをコマンドに変換する
                Stream command = mUsbCommand.GetPresetTableDefinition2Command(presetTableDefinitionStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(presetTableDefinition2RelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // NG or an unexpected character aborts Run, and the header and data stages that
                // follow are not attempted.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブル転送開始（プリセットテーブルヘッダ）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartPresetTableHeader(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Announces the preset table header; the command comes from
            // GetPresetTableHeaderStartCommand.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetPresetTableHeaderStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected header start stops Run before the header file is opened.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブルヘッダデータ転送
        /// </summary>
        /// <param name="presetTableHeaderRelativePath">プリセットテーブルヘッダのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetTableHeader(string presetTableHeaderRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The slice for the header data begins at the value left by StartPresetTableHeader.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The stream opened here is the header file chosen by GetPresetTableHeader, and
            // GetPresetTableHeaderCommand converts it.
            Stream presetTableDefinitionStream = projectArchive.OpenFile(presetTableHeaderRelativePath, true);
            try
            {
                // データをコマンドに変換する
                Stream command = mUsbCommand.GetPresetTableHeaderCommand(presetTableDefinitionStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                // The header file is released before the device's reply is read.
                projectArchive.CloseFile(presetTableHeaderRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブル転送開始（プリセットテーブルデータ）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartPresetTableData(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Announces the preset table data; Run calls this only when GetPresetTableData found a
            // file.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetPresetTableDataStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected data start stops Run before the table data is read from the archive.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブルデータ転送
        /// </summary>
        /// <param name="presetTableDataRelativePath">プリセットテーブルデータのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetTableData(string presetTableDataRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The data slice begins at the value left by StartPresetTableData.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The file found by GetPresetTableData is converted as a whole into one command
            // stream. That stream is read fully into senData before SendData is called.
            Stream presetTableDataStream = projectArchive.OpenFile(presetTableDataRelativePath, true);
            try
            {
                // データをコマンドに変換する
                Stream command = mUsbCommand.GetPresetTableDataCommand(presetTableDataStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                // The data file is closed even when conversion or sending throws.
                projectArchive.CloseFile(presetTableDataRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットレイアウト形式転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartPresetFormat(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Sent once, before all preset format groups. Each group then gets its own header and
            // data exchanges through SendFormatHeader and SendFormatData.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetPresetLayoutStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected format start stops Run before any group's files are opened.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion プリセットテーブル形式非公開メソッド

        #region 基本レイアウト形式非公開メソッド
        /// <summary>
        /// レイアウト転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartFormat(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Layout-project counterpart of StartPresetFormat, using GetLayoutStartCommand. The
            // group header and data methods that follow are shared by both kinds.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetLayoutStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // Failure here leaves every layout group unsent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// レイアウトヘッダファイル転送
        /// </summary>
        /// <param name="formatGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendFormatHeader(FormatGroup formatGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The header covers the whole group: its folder name and the command data of every
            // format in it, in the group's sorted order.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // グループの情報を転送コマンドデータのみの形にする
            List<DalleTro.CommandBuilder.FormatCommandFileData> formatCommandFileDataList = new List<DalleTro.CommandBuilder.FormatCommandFileData>();
            // Only FormatCommandFileData is passed on. The archive file names stay in
            // FormatFileData, where Run uses them for closing.
            foreach (FormatFileData formatFile in formatGroup.Formats)
            {
                formatCommandFileDataList.Add(formatFile.FormatCommandFileData);
            }

            // ヘッダデータをコマンドに変換する
            Stream command = mUsbCommand.GetLayoutHeaderCommand(formatGroup.FolderName, formatCommandFileDataList);

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // An NG header reply ends Run before the group's data command is built.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// レイアウトファイル転送
        /// </summary>
        /// <param name="formatGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendFormatData(FormatGroup formatGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // All formats of the group go into one command built by GetLayoutCommand, so the group
            // is acknowledged once, not per file. Run must have opened their FileData streams
            // first.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // グループの情報を転送コマンドデータのみの形にする
            List<DalleTro.CommandBuilder.FormatCommandFileData> formatCommandFileDataList = new List<DalleTro.CommandBuilder.FormatCommandFileData>();
            // The list keeps the same order as the header's list, so header and data describe the
            // formats in one order.
            foreach (FormatFileData formatFile in formatGroup.Formats)
            {
                formatCommandFileDataList.Add(formatFile.FormatCommandFileData);
            }

            // レイアウトデータをコマンドに変換する
            Stream command = mUsbCommand.GetLayoutCommand(formatCommandFileDataList);

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected group stops the loop in Run; the group's files are still closed by
                // Run's finally.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion 基本レイアウト形式非公開メソッド

        #region 名称検索非公開メソッド

        /// <summary>
        /// 検索データ転送開始（名称）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartSearchNameIndex(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The name index has one start command for both project kinds; only the data command
            // differs.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetSearchNameIndexStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected start leaves the name index unsent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブル形式の名称検索データ転送
        /// </summary>
        /// <param name="searchNameIndexRelativePath">名称検索データのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetSearchNameIndex(string searchNameIndexRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Used for preset-table projects. The file comes from the preset search-name directory
            // chosen in GetSearchNameIndex.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The index file is opened only for the conversion and send, and is closed in the
            // finally below.
            Stream searchNameDataStream = projectArchive.OpenFile(searchNameIndexRelativePath, true);
            try
            {
                // コマンドに変換する
                Stream command = mUsbCommand.GetPresetSearchNameIndexDataCommand(searchNameDataStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(searchNameIndexRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 基本レイアウト形式の名称検索データ転送
        /// </summary>
        /// <param name="searchNameIndexRelativePath">名称検索データのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendLayoutSearchNameIndex(string searchNameIndexRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Layout counterpart: the same exchange, with GetLayoutSearchNameIndexDataCommand
            // building the bytes.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The path was chosen by GetSearchNameIndex for layout projects.
            Stream searchNameDataStream = projectArchive.OpenFile(searchNameIndexRelativePath, true);
            try
            {
                // コマンドに変換する
                Stream command = mUsbCommand.GetLayoutSearchNameIndexDataCommand(searchNameDataStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(searchNameIndexRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion 名称検索非公開メソッド

        #region コード検索非公開メソッド

        /// <summary>
        /// 検索データ転送開始（コード）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartSearchBarcodeIndex(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The barcode index has one start command for both project kinds, like the name index.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetSearchBarcodeIndexStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected start leaves the barcode index unsent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// プリセットテーブル形式のコード検索データ転送
        /// </summary>
        /// <param name="searchBarcodeIndexRelativePath">コード検索データのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendPresetSearchBarcodeIndex(string searchBarcodeIndexRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Preset-table variant. GetPresetSearchBarcodeIndexDataCommand turns the file into the
            // data command.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The barcode index file is opened here and closed right after sending.
            Stream searchBarcodeDataStream = projectArchive.OpenFile(searchBarcodeIndexRelativePath, true);
            try
            {
                // コマンドに変換する
                Stream command = mUsbCommand.GetPresetSearchBarcodeIndexDataCommand(searchBarcodeDataStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(searchBarcodeIndexRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 基本レイアウト形式のコード検索データ転送
        /// </summary>
        /// <param name="searchBarcodeIndexRelativePath">コード検索データのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendLayoutSearchBarcodeIndex(string searchBarcodeIndexRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Layout variant. Only the builder, GetLayoutSearchBarcodeIndexDataCommand, differs
            // from the preset one.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The path comes from GetSearchBarcodeIndex for layout projects.
            Stream searchBarcodeDataStream = projectArchive.OpenFile(searchBarcodeIndexRelativePath, true);
            try
            {
                // コマンドに変換する
                Stream command = mUsbCommand.GetLayoutSearchBarcodeIndexDataCommand(searchBarcodeDataStream);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                projectArchive.CloseFile(searchBarcodeIndexRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion コード検索非公開メソッド

        #region ユーザーテーブル（漢字）非公開メソッド

        /// <summary>
        /// ユーザーテーブル転送開始（漢字）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartKanjiTable(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Sent once, before the kanji group's header and tables.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetKanjiTableStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected start means no kanji table is sent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 漢字テーブルヘッダファイル転送
        /// </summary>
        /// <param name="kanjiTableGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendKanjiTableHeader(TableGroup kanjiTableGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The header lists all tables of the group in the sorted order from
            // GetKanjiTableGroups. It is sent once per group, before any table data.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // グループの情報を転送コマンドデータのみの形にする
            List<DalleTro.CommandBuilder.TableCommandFileData> tableCommandFileDataList = new List<DalleTro.CommandBuilder.TableCommandFileData>();
            // Only the command data of each table is forwarded; file names stay in TableFileData
            // for closing.
            foreach (TableFileData tableFile in kanjiTableGroup.Tables)
            {
                tableCommandFileDataList.Add(tableFile.TableCommandFileData);
            }

            // テーブルヘッダのデータをコマンドに変換する
            Stream command = mUsbCommand.GetKanjiTableHeaderCommand(tableCommandFileDataList);

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 漢字テーブルファイル転送
        /// </summary>
        /// <param name="kanjiTableGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendKanjiTableData(TableGroup kanjiTableGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // progressMin is read once, so every table in the loop gets the same midpoint and the
            // same progressMax target, rather than a share of the slice.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 漢字テーブルを1つ毎に送信する
            foreach (TableFileData tableFile in kanjiTableGroup.Tables)
            {
                // 1つのテーブルをコマンドに変換する
                List<DalleTro.CommandBuilder.TableCommandFileData> tableCommandFileDataList = new List<DalleTro.CommandBuilder.TableCommandFileData>();
                // Each command list holds a single table. The device confirms every table before
                // the next one is converted and sent.
                tableCommandFileDataList.Add(tableFile.TableCommandFileData);
                Stream command = mUsbCommand.GetKanjiTableCommand(tableCommandFileDataList);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

                // 応答データを受信する
                byte[] recData = ReceiveData(timeout, progress, progressMax);

                // 応答を解析する
                PrinterResponses responses = AnalyzeReceiveData(recData);

                // 応答が待機中の場合は送信完了を待つ
                while (responses == PrinterResponses.Wait)
                {
                    // 応答待ち
                    byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                    // 応答待ち応答を解析する
                    responses = AnalyzeReceiveData(recWaitingData);
                }

                // 応答がOKでない場合は例外を返す
                if (responses != PrinterResponses.OK)
                {
                    // A failure on any table stops the loop; tables before it have already been
                    // accepted by the device.
                    throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
                }

                // 進捗を完了にする
                if (progress != null)
                {
                    progress.Value = progressMax;
                }
            }

            // 進捗を完了にする
            if (progress != null)
            {
                // With zero tables the loop does not run, and this assignment is the only one that
                // moves the bar.
                progress.Value = progressMax;
            }
        }

        #endregion ユーザーテーブル（漢字）非公開メソッド

        #region ユーザーテーブル（ネーム）非公開メソッド
        /// <summary>
        /// ネームテーブル転送開始（ネーム）
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartStoreNameTable(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Announces the store-name table; the command comes from
            // GetStoreNameTableStartCommand.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetStoreNameTableStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected start leaves the store-name table unsent.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// ネームテーブルファイル転送
        /// </summary>
        /// <param name="storeNameTableRelativePath">ネームテーブルファイルのプロジェクト相対パス</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendStoreNameTable(string storeNameTableRelativePath, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The slice for the table data begins where the start step ended.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // データファイル名をもとにファイルを開く
            DalleTro.Files.ProjectArchive projectArchive = mProject.ProjectArchive;
            // The single file found by GetStoreNameTable is opened and converted by
            // GetStoreNameTableDataCommand.
            Stream storeNameTableData = projectArchive.OpenFile(storeNameTableRelativePath, true);
            try
            {
                // ネームテーブルのデータをコマンドに変換する
                Stream command = mUsbCommand.GetStoreNameTableDataCommand(storeNameTableData);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);
            }
            finally
            {
                // The table file is closed before the reply is read.
                projectArchive.CloseFile(storeNameTableRelativePath);
            }

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion ユーザーテーブル（ネーム）非公開メソッド

        #region グラフィックテーブル非公開メソッド
        /// <summary>
        /// グラフィックテーブル転送開始
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void StartGraphicTable(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Sent once, before every graphic group.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 開始コマンドストリームを取得
            Stream command = mUsbCommand.GetGraphicTableStartCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがOKでない場合は開始できないので例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected start stops Run before any graphic header is converted.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// グラフィックテーブルヘッダファイル転送
        /// </summary>
        /// <param name="graphicTableGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendGraphicTableHeader(GraphicTableGroup graphicTableGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Sends HeaderData, the converted stream Run built with ChangeGraphicTableFormat, not
            // the raw header file. Run must set it before this call.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // gh1.binデータをコマンドに変換する
            Stream command = mUsbCommand.GetGraphicTableHeaderCommand(graphicTableGroup.HeaderData);

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 開始コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 応答がOKでない場合は例外を返す
            if (responses != PrinterResponses.OK)
            {
                // A rejected header stops Run before the group's graphic files are sent; Run's
                // finally still closes them.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// グラフィックテーブルファイル転送
        /// </summary>
        /// <param name="graphicTableGroup">転送対象のファイル情報</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void SendGraphicTableData(GraphicTableGroup graphicTableGroup, int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // Like the kanji data, each graphic file is sent as its own command, and every file
            // gets the same min, midpoint and max targets.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // グラフィックテーブルを1つ毎に送信する
            foreach (DalleTro.CommandBuilder.GraphicTableFileData graphics in graphicTableGroup.Graphics)
            {
                // 1つのテーブルをコマンドに変換する
                List<DalleTro.CommandBuilder.GraphicTableFileData> graphicTableFileDataList = new List<DalleTro.CommandBuilder.GraphicTableFileData>();
                // One graphic per command, so the device acknowledges each file before the next is
                // sent.
                graphicTableFileDataList.Add(graphics);
                Stream command = mUsbCommand.GetGraphicTableCommand(graphicTableFileDataList);

                // 最初からにする
                command.Seek(0, SeekOrigin.Begin);

                // 装置に送るバイト配列
                byte[] senData = new byte[command.Length];

                // 開始コマンドストリームからバイト配列データを得る
                command.Read(senData, 0, senData.Length);

                // プログレスバーの現在値から進捗最大値までの中間を通知データを送信完了にする
                SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

                // 応答データを受信する
                byte[] recData = ReceiveData(timeout, progress, progressMax);

                // 応答を解析する
                PrinterResponses responses = AnalyzeReceiveData(recData);

                // 応答が待機中の場合は送信完了を待つ
                while (responses == PrinterResponses.Wait)
                {
                    // 応答待ち
                    byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                    // 応答待ち応答を解析する
                    responses = AnalyzeReceiveData(recWaitingData);
                }

                // 応答がOKでない場合は例外を返す
                if (responses != PrinterResponses.OK)
                {
                    // A failure on any graphic file stops the loop; earlier files have already
                    // been accepted.
                    throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
                }

                // 進捗を完了にする
                if (progress != null)
                {
                    progress.Value = progressMax;
                }
            }

            // 進捗を完了にする
            if (progress != null)
            {
                // An empty Graphics array skips the loop, and only this assignment moves the bar.
                progress.Value = progressMax;
            }
        }
        #endregion グラフィックテーブル非公開メソッド

        #region 終了
        /// <summary>
        /// 転送完了
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）</param>
        /// <param name="waitingTimeout">待機中コマンドを受け取れるタイムアウト値（ミリ秒単位）</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">100％完了時のProgressMax比した値</param>
        private void End(int timeout, int waitingTimeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // The closing exchange. Success is signalled by Complete ('E') rather than OK, and
            // Wait replies are tolerated as in the other stages.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 終了コマンドストリームを取得
            Stream command = mUsbCommand.GetEndCommand();

            // 最初からにする
            command.Seek(0, SeekOrigin.Begin);

            // 装置に送るバイト配列
            byte[] senData = new byte[command.Length];

            // 終了コマンドストリームからバイト配列データを得る
            command.Read(senData, 0, senData.Length);

            // 通知データを送信する
            SendData(senData, timeout, progress, (progressMax - progressMin) / 2 + progressMin);

            // 応答データを受信する
            byte[] recData = ReceiveData(timeout, progress, progressMax);

            // 応答を解析する
            PrinterResponses responses = AnalyzeReceiveData(recData);

            // 応答が待機中の場合は送信完了を待つ
            while (responses == PrinterResponses.Wait)
            {
                // 応答待ち
                byte[] recWaitingData = ReceiveDataWaiting(waitingTimeout, progress, progressMax);
                // 応答待ち応答を解析する
                responses = AnalyzeReceiveData(recWaitingData);
            }

            // 流れてきたデータがCompleteでない場合は完了できないので例外を返す
            if (responses != PrinterResponses.Complete)
            {
                // OK is not accepted here. Anything other than Complete, after the Wait replies
                // have been waited out, fails the whole Run.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // 進捗を完了にする
            if (progress != null)
            {
                progress.Value = progressMax;
            }
        }
        #endregion 終了

        #region プロトコル

        /// <summary>
        /// 装置からの応答からコマンドを返す
        /// </summary>
        /// <param name="receiveData">受信したデータ</param>
        /// <returns>応答コマンド</returns>
        private PrinterResponses AnalyzeReceiveData(byte[] receiveData)
        {
            // 受信データがなかったらエラー
            if (receiveData.Length == 0)
            {
                // An empty array is what ReceiveData and ReceiveDataWaiting return when their
                // timeout passes with nothing received, so this is the no-response case.
                throw new System.IO.IOException(Language.ErrorMessage.UsbNoResponseError);
            }

            // 受信した文字（コマンド）を調べる
            byte command = 0;
            // STX、コマンド（'W', 'O', 'N', 'E'など）、ETXの3バイト
            if (receiveData.Length == 3 && receiveData[0] == STX && receiveData[2] == ETX)
            {
                // コマンド
                command = receiveData[1];
            }

            // コマンドを判別できない
            if (command == 0)
            {
                // Anything other than exactly three bytes framed by STX and ETX, or a zero middle
                // byte, ends here. For example, 02 4F 03 yields 'O' (OK), while 02 4F 4F 03 is
                // four bytes and fails.
                throw new System.IO.IOException(Language.ErrorMessage.UsbInvalidResponseError);
            }

            // The byte is cast without checking that it is a defined PrinterResponses member.
            // Callers compare it against the value they expect, so an unknown character fails
            // their check.
            return (PrinterResponses)command;
        }

        /// <summary>
        /// USB受信エリアからデータを取得
        /// </summary>
        private byte[] ReceiveData(int timeout, IProgress progress, int progressMax)
        {
            byte[] recData;

            // 応答を受け取れるようになるまで時間がかかるので何もしない時間を作る
            DalleTro.PrinterInfos.InputDeviceInfo deviceInfo = (mProject == null)? null : mProject.InputDeviceInfo;
            // UsbReceiveWaitTime from the device information is slept, in milliseconds, before
            // polling starts. Without a project or device information there is no pause.
            int usbReceiveWaitTime = (deviceInfo == null)? 0 : deviceInfo.FunctionInfo.UsbReceiveWaitTime;
            if (usbReceiveWaitTime > 0)
            {
                System.Threading.Thread.Sleep(usbReceiveWaitTime);
            }

            // データを受信するまで受信動作をする
            recData = new byte[0];
            // The loop polls ReceiveDataOneTime until some bytes arrive or the elapsed time
            // reaches timeout. An empty array is returned when time runs out.
            int startTime = Environment.TickCount;
            // Starting the elapsed value at int.MinValue guarantees at least one attempt, even
            // with the timeout of 0 used by Run's initial drain call.
            long overflowTime = int.MinValue;
            while ((recData.Length == 0) && (overflowTime < timeout))
            {
                // 受信
                recData = ReceiveDataOneTime(timeout, progress, progressMax);

                // 経過時間を求める
                int nowTime = Environment.TickCount;
                // Elapsed time is computed in long from Environment.TickCount, which wraps from
                // int.MaxValue to int.MinValue. When nowTime is smaller than startTime, the
                // counter has wrapped. For example, startTime 2147483000 and nowTime -2147483000
                // give 647 + 648 = 1295 ms.
                if (startTime <= nowTime)
                {
                    overflowTime = (long)nowTime - (long)startTime;
                }
                else
                {
                    // オーバーフローした場合、
                    // startTimeから2147483647（Tickカウントの最大値）までの時間の次に、
                    // Tickカウントの最小値からnowTimeまでの時間を足すと、経過時間
                    overflowTime = (long)int.MaxValue - (long)startTime + ((long)nowTime - (long)int.MinValue);
                }
            }

            // The result may be empty; AnalyzeReceiveData turns that into UsbNoResponseError.
            return recData;
        }

        /// <summary>
        /// USB受信エリアからデータを取得（待機応答の後）
        /// </summary>
        private byte[] ReceiveDataWaiting(int timeout, IProgress progress, int progressMax)
        {
            // Used after a Wait reply, with the longer WaitingTimeout. It has no initial sleep but
            // otherwise polls exactly like ReceiveData.
            byte[] recData;
            // データを受信したら受信を止める。
            recData = new byte[0];
            int startTime = Environment.TickCount;
            // The int.MinValue start again guarantees at least one poll, whatever the timeout.
            long overflowTime = int.MinValue;
            while ((recData.Length == 0) && (overflowTime < timeout))
            {
                // 受信
                recData = ReceiveDataOneTime(timeout, progress, progressMax);

                // 経過時間を求める
                int nowTime = Environment.TickCount;
                // Same wrap-around handling as in ReceiveData, so a TickCount wrap during a
                // 100-second wait does not end it early.
                if (startTime <= nowTime)
                {
                    overflowTime = (long)nowTime - (long)startTime;
                }
                else
                {
                    // オーバーフローした場合、
                    // startTimeから2147483647（Tickカウントの最大値）までの時間の次に、
                    // Tickカウントの最小値からnowTimeまでの時間を足すと、経過時間
                    overflowTime = (long)int.MaxValue - (long)startTime + ((long)nowTime - (long)int.MinValue);
                }
            }

            return recData;
        }

        /// <summary>
        /// USB転送のタイムアウトエラー
        /// </summary>
        public class TimeoutException : Exception
        {
            #region Exception定型

            /// <summary>
            /// TimeoutException型の生成
            /// </summary>
            public TimeoutException()
                : base()
            {
            }

            /// <summary>
            /// TimeoutException型の生成
            /// </summary>
            /// <param name="message">例外メッセージ文字列</param>
            public TimeoutException(string message)
                : base(message)
            {
            }

            /// <summary>
            /// TimeoutException型の生成
            /// </summary>
            /// <param name="info">シリアル化したオブジェクトのデータ</param>
            /// <param name="context">シリアル化したオブジェクトに関連付けられている文脈情報</param>
            protected TimeoutException(
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// TimeoutException型の生成
            /// </summary>
            /// <param name="message">例外メッセージ文字列</param>
            /// <param name="innerException">内部例外</param>
            public TimeoutException(
                string message,
                Exception innerException)
                : base(message, innerException)
            {
            }
            #endregion
        }

        /// <summary>
        /// Waits for one overlapped read or write to finish. It polls the event every
        /// EventWaitingTime (100 ms), updates progress from the byte count, and returns the number
        /// of bytes transferred. The timeout counts from the last time the count grew, so a slow
        /// but moving transfer never times out; only a stall longer than timeout does.
        /// </summary>
        private unsafe static uint WaitIOCompletion(SafeFileHandle fileHandle, OVERLAPPED* overlapped, ManualResetEvent ioEvent, int dataLength, int timeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin;
            // progressMin is the bar value on entry, so the bytes of this one operation map onto
            // the range from that value to progressMax.
            if (progress == null)
            {
                progressMin = 0;
            }
            else
            {
                progressMin = progress.Value;
            }

            // 最後にデータが来た時間
            int startTime = Environment.TickCount;

            // 転送が終わったかどうか
            bool isComplete = false;

            // 転送データの現在値
            uint numberOfBytesTransferred = 0;

            // 転送が終わったらループを終了する
            while (isComplete == false)
            {
                // The InProcess flag is raised only for the 100 ms wait, and the finally always
                // lowers it, even if WaitOne throws.
                try
                {
                    // ここでは処理中フラグを立てるだけにする。（メッセージ処理自体は呼出側にやってもらう。）
                    MessageUtility.InProcess = true;

                    // ioEventに信号が来るまで待つ
                    isComplete = ioEvent.WaitOne(EventWaitingTime, false);
                }
                finally
                {
                    // 処理終了を伝える
                    MessageUtility.InProcess = false;
                }

                // 現在までに転送されたバイト数を得る
                uint lpNumberOfBytesTransferred = 0;
                // With bWait false, GetOverlappedResult returns at once with the number of bytes
                // transferred so far.
                GetOverlappedResult(fileHandle, overlapped, &lpNumberOfBytesTransferred, false);    // Falseで待たない

                // 最後にデータが来た時間は、転送したバイト数が増えたら最新にする
                if (numberOfBytesTransferred < lpNumberOfBytesTransferred)
                {
                    // タイムアウトのチェック用に最後にデータを受け取った時間をセットする
                    startTime = Environment.TickCount;
                }
                // The count is stored even when it has not grown, so the next comparison uses the
                // latest value.
                numberOfBytesTransferred = lpNumberOfBytesTransferred;

                // 進捗を更新する
                if (progress != null)
                {
                    // Example: dataLength 1000, 250 bytes done, progressMin 200 and progressMax
                    // 300 give 250 * 100 / 1000 + 200 = 225.
                    int progressValue = (int)((long)numberOfBytesTransferred * (progressMax - progressMin) / (double)dataLength) + progressMin;
                    progress.Value = progressValue;
                }

                // 経過時間を求める
                int nowTime = Environment.TickCount;
                long overflowTime;
                // Wrap-around is handled as in ReceiveData, measured from the last moment the byte
                // count grew.
                if (startTime <= nowTime)
                {
                    overflowTime = (long)nowTime - (long)startTime;
                }
                else
                {
                    // オーバーフローした場合、
                    // startTimeから2147483647（Tick.Countの最大値）までの時間の次に、
                    // Tick.Countの最小値からnowTimeまでの時間を足すと、経過時間
                    overflowTime = (long)int.MaxValue - (long)startTime + ((long)nowTime - (long)int.MinValue);
                }

                // リミットの比較
                if (timeout < overflowTime)
                {
                    // 無限待機をやめる
                    CancelIo(fileHandle);

                    // This is the nested UsbTransfer.TimeoutException, not
                    // System.TimeoutException; inside this class the unqualified name resolves to
                    // the nested type, so callers must catch that type. CancelIo, called just
                    // before, stops the pending operation so it does not continue after the method
                    // leaves.
                    throw new TimeoutException();
                }
            }

            // The event was signalled, so this is the count reported by the last
            // GetOverlappedResult call.
            return numberOfBytesTransferred;
        }
        #endregion プロトコル

        #region 構造体など
        /// <summary>
        /// フォーマットファイル情報
        /// </summary>
        private struct FormatFileData
        {
            /// <summary>ファイル名</summary>
            public string FileName;
            /// <summary>フォーマットコマンドのファイルデータ</summary>
            public DalleTro.CommandBuilder.FormatCommandFileData FormatCommandFileData;
        }

        /// <summary>
        /// フォーマットグループ情報
        /// </summary>
        private class FormatGroup
        {
            /// <summary>グループ名。本体側ではフォルダ名になる。</summary>
            public string FolderName;
            /// <summary>フォーマットファイルの情報</summary>
            public FormatFileData[] Formats;
        }

        /// <summary>
        /// テーブルファイル情報
        /// </summary>
        private struct TableFileData
        {
            /// <summary>ファイル名</summary>
            public string FileName;
            /// <summary>テーブルコマンドのファイルデータ</summary>
            public DalleTro.CommandBuilder.TableCommandFileData TableCommandFileData;
        }

        /// <summary>
        /// テーブルグループ情報
        /// </summary>
        private class TableGroup
        {
            /// <summary>テーブルファイルの情報</summary>
            public TableFileData[] Tables;
        }

        /// <summary>
        /// グラフィックテーブルグループ情報
        /// </summary>
        private class GraphicTableGroup
        {
            /// <summary>グラフィックテーブル情報</summary>
            public DalleTro.PrinterInfos.InputDeviceGraphicTableInfo GraphicTableInfo;
            /// <summary>ヘッダファイル名（例：gh1_list.bin）</summary>
            public string FileName;
            /// <summary>ヘッダファイルデータ（オリジナルデータ）</summary>
            public Stream FileData;
            /// <summary>ヘッダファイルデータ（USB転送用に変換したデータ）</summary>
            public Stream HeaderData;
            /// <summary>グラフィックテーブルファイルの情報</summary>
            public DalleTro.CommandBuilder.GraphicTableFileData[] Graphics;
        }

        /// <summary>
        /// ユーザーテーブルの種類
        /// </summary>
        private enum UserTableTypes
        {
            /// <summary>
            /// Also the result for tables without columns in the ternary used by
            /// GetKanjiTableGroups and GetStoreNameTable.
            /// </summary>
            KanjiTable,                 // 漢字テーブル
            /// <summary>
            /// Chosen only when the first column's table number is 90.
            /// </summary>
            StoreNameTable,             // ネームテーブル
        }

        #endregion 構造体など
    }
}
