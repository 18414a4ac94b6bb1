/*
 * Implements the transfer steps of FtpTransfer as a copy into a directory on a local or mapped
 * drive. Prepare checks the drive, offers to create a missing destination directory and then runs
 * the base preparation. The overridden hooks list, delete and write files against the one
 * destination directory given at construction, and PutFile creates any subfolder a file needs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.IO;
using DalleTro.Language;
using System.Globalization;

namespace DalleTro.Transfer
{
    /// <summary>
    /// ファイル転送（ローカルディスクコピー）
    /// </summary>
    public class FtpLocalDiskTransfer : FtpTransfer
    {
        #region メンバ変数

        /// <summary>
        /// 転送先のディレクトリ
        /// </summary>
        string mDestinationDirectoryPath;

        #endregion
        #region コンストラクタ

        /// <summary>
        /// ファイル転送（ローカルディスクコピー）を作成します。
        /// </summary>
        /// <param name="destinationDirectoryPath">転送先のディレクトリパス</param>
        /// <param name="deleteFiles">ディレクトリ内の全てのファイルを削除して転送を開始するか</param>
        public FtpLocalDiskTransfer(string destinationDirectoryPath, bool deleteFiles)
            : base(deleteFiles)
        {
            // The destination is stored as given; it is first checked in Prepare.
            mDestinationDirectoryPath = destinationDirectoryPath;
        }

        /// <summary>
        /// ファイル転送（ローカルディスクコピー）を作成します。初期コピー対象が指定されたプロジェクトか選択されたディレクトリかによって転送するファイルを絞る機能付きです
        /// </summary>
        /// <param name="sourceDirectoryRelativePath">転送元のディレクトリパス（ルートからの相対パス）。nullは相対パスの指定なし</param>
        /// <param name="destinationDirectoryPath">転送先のディレクトリパス</param>
        /// <param name="project">転送対象のプロジェクト</param>
        /// <param name="deleteFiles">ディレクトリ内の全てのファイルを削除して転送を開始するか</param>
        public FtpLocalDiskTransfer(string sourceDirectoryRelativePath, string destinationDirectoryPath,
            Projects.Project project, bool deleteFiles)
            : base(sourceDirectoryRelativePath, project, deleteFiles)
        {
            mDestinationDirectoryPath = destinationDirectoryPath;
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// サーバー証明書が信用できるかどうか
        /// </summary>
        public override bool IsServerCertificateTrusted
        {
            // A local copy involves no server certificate, and this property always answers false.
            get { return false; }
        }

        #endregion
        #region メソッド

        /// <summary>
        /// 転送の準備をします
        /// </summary>
        /// <returns>True:準備が完了しました<para/>
        /// False:準備がキャンセルされました</returns>
        public override bool Prepare()
        {
            // GetDrive throws ArgumentException when the path does not start with a drive name,
            // before any other check.
            DriveInfo drive = GetDrive(mDestinationDirectoryPath);

            if (!drive.IsReady)
            {
                // A drive that is not ready, such as an empty removable drive, stops preparation
                // with an exception naming the drive.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DriveIsNotReady, drive.Name);
                throw new InvalidOperationException(message);
            }

            if (!Directory.Exists(mDestinationDirectoryPath))
            {
                // ディレクトリがないときは作成するかユーザー確認する
                DialogResult result = MessageBox.Show(MessageString.FolderCreationConfirmation, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Answering No leaves the directory uncreated and returns false, and base.Prepare
                // is not run.
                if (result != DialogResult.Yes)
                {
                    return false;
                }

                Directory.CreateDirectory(mDestinationDirectoryPath);
            }

            // The base preparation runs only after the destination directory exists.
            bool result2 = base.Prepare();

            return result2;
        }

        /// <summary>
        /// 指定したフォルダーからドライブを取得します。
        /// フォルダーパスがドライブ名で始まる最初のドライブを返します。
        /// 見つからない場合は例外になります。
        /// </summary>
        /// <param name="folderPath">フォルダーパス</param>
        /// <returns>見つかったドライブ</returns>
        public static DriveInfo GetDrive(string folderPath)
        {
            DriveInfo returnValue = null;

            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in drives)
            {
                // Drive names end with a separator, so a path like d:\labels\out matches the drive
                // named D:\ because case is ignored; a relative path or a UNC path such as
                // \\host\share matches no drive.
                if (folderPath.StartsWith(drive.Name, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = drive;
                    break;
                }
            }

            // No matching drive makes the lookup fail with ArgumentException rather than returning
            // null.
            if (returnValue == null)
            {
                throw new ArgumentException(ErrorMessage.InvalidFolderSpecified);
            }

            return returnValue;
        }

        /// <summary>
        /// ファイルパスが長すぎないかチェックします
        /// </summary>
        /// <param name="fileName"></param>
        protected override void CheckFilePath(string fileName)
        {
            // Only the file name part is kept and joined to the destination root, so the length
            // checked is that of the root plus the name.
            string name = System.IO.Path.GetFileName(fileName);
            string path = System.IO.Path.Combine(mDestinationDirectoryPath, name);
            PathUtils.CheckPathLength(path);   // 長すぎるパスの場合はエラーになる
        }

        /// <summary>
        /// 指定ディレクトの全てのファイル名を取得します
        /// </summary>
        /// <param name="isRemoveDirectory">削除するファイルを検索するならtrue</param>
        /// <returns>ファイル名</returns>
        protected override string[] GetFiles(bool isRemoveDirectory)
        {
            // A missing destination gives an empty list instead of an exception.
            if (!Directory.Exists(mDestinationDirectoryPath))
            {
                return new string[0];
            }

            // Only files directly in the destination are listed; subdirectories and their files
            // are not included.
            string[] fullNames = Directory.GetFiles(mDestinationDirectoryPath, "*", SearchOption.TopDirectoryOnly);
            int length = fullNames.Length;
            string[] names = new string[length];

            for (int i = 0; i < length; i++)
            {
                // フルパスからファイル名のみを取得
                names[i] = System.IO.Path.GetFileName(fullNames[i]);
            }

            return names;
        }

        /// <summary>
        /// ファイルを削除します
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        protected override void DeleteFile(string fileName)
        {
            string path = Path.Combine(mDestinationDirectoryPath, fileName);
            FileAttributes fileAttributes = File.GetAttributes(path);

            // 読み取り専用属性を削除する。これをしないと以下の例外がでる
            // アクセスが拒否されました。
            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // XOR clears the bit only because the test above proved it set; other attributes
                // stay, so ReadOnly plus Archive becomes Archive.
                File.SetAttributes(path, fileAttributes ^ FileAttributes.ReadOnly);
            }

            File.Delete(path);
        }

        /// <summary>
        /// フォルダを作成します
        /// </summary>
        /// <param name="directoryName">フォルダ名</param>
        protected override void MakeDirectory(string directoryName)
        {
        }

        /// <summary>
        /// ファイルを転送します
        /// </summary>
        /// <param name="addDirectory">追加するディレクトリのパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="sourceStream">転送するファイルのストリーム</param>
        protected override void PutFile(string addDirectory, string fileName, Stream sourceStream)
        {
            // The subfolder applies to this file only; the destination root stays as it is.
            string directoryPath = mDestinationDirectoryPath;
            // A null or empty subfolder writes straight into the destination root.
            if (!string.IsNullOrEmpty(addDirectory))
            {
                directoryPath = Path.Combine(mDestinationDirectoryPath, addDirectory);
            }

            string path = Path.Combine(directoryPath, fileName);

            if (!Directory.Exists(directoryPath))
            {
                // Missing subfolders, nested ones included, are created here on demand.
                Directory.CreateDirectory(directoryPath);
            }

            // 上書きコピー場合はReadOnlyのチェックを外す
            // テストによって転送先がすでにReadOnlyでもコピーできる事がわかったので以下の処理は不要だが、
            // 一応残しておく
            if (File.Exists(path))
            {
                FileAttributes fileAttributes = File.GetAttributes(path);

                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(path, fileAttributes ^ FileAttributes.ReadOnly);
                }

                File.Delete(path);
            }

            // 転送
            using (FileStream destinationStream = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                // ストリームの先頭にシーク
                sourceStream.Seek(0, SeekOrigin.Begin);

                // 8KBごとにファイルを転送する
                byte[] byteArray = new byte[8192];

                // The copy starts from position 0 whatever the stream's current position, so the
                // source must support seeking. Blocks of up to 8192 bytes are copied until Read
                // returns 0; a 20000-byte source is copied as 8192, 8192 and 3616 bytes.
                int readSize = sourceStream.Read(byteArray, 0, byteArray.Length);

                while (readSize > 0)
                {
                    // Only readSize bytes are written, so the shorter last block does not repeat
                    // stale buffer data.
                    destinationStream.Write(byteArray, 0, readSize);
                    readSize = sourceStream.Read(byteArray, 0, byteArray.Length);
                }
            }
        }

        #endregion
    }
}
