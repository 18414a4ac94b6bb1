/*
 * Represents one registered graphic in a project as two parts: a record (number, numbered file
 * name, folder path) and a Graphic holding the bitmap, which is read from RelativePath only when
 * it is first needed. While the graphic is unloaded, SaveAs, Remove and renaming work directly on
 * the project archive. Once it is loaded, they go through the Graphic object. The Name and No
 * setters validate the new value and then pass a rename through ChangeFileNameAndSave to
 * ChangeFileName. EditGraphic exports the image to a temporary bitmap file, and SetGraphic reads a
 * bitmap file back into it.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace DalleTro.Projects {
    /// <summary>
    /// グラフィック(登録イメージ)のプロジェクトアイテム
    /// </summary>
    [Serializable()]
    public class ProjectGraphic : ProjectBase, IComparable<ProjectGraphic> {
        #region 定数

        /// <summary>ファイルのファイル名書式</summary>
        public const string GraphicFileNameFormat = "#{0:D4}_{1}";

        #endregion

        #region フィールド

        /// <summary>グラフィックのプロジェクトファイル情報</summary>
        private ProjectFileGraphic mFileGraphic;
        /// <summary>グラフィック</summary>
        private Graphic mGraphic;

        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        /// <param name="fileGraphic">グラフィックのプロジェクトファイル情報</param>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        public ProjectGraphic(ProjectFileGraphic fileGraphic, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            // The graphic itself is read from Path the first time GetGraphic is called.
            this.mFileGraphic = fileGraphic;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="no">グラフィックのNo</param>
        /// <param name="name">グラフィックの名前</param>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        public ProjectGraphic(int no, string name, ProjectItemFinder projectFinder)
            : this(no, name, projectFinder, new Graphic(projectFinder)) {
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="no">グラフィックのNo</param>
        /// <param name="name">グラフィックの名前</param>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        /// <param name="bitmap">グラフィックのビットマップ</param>
        public ProjectGraphic(int no, string name, ProjectItemFinder projectFinder, Bitmap bitmap)
            : this(no, name, projectFinder, new Graphic(bitmap, projectFinder)) {
        }

        /// <summary>
        /// Both public number-and-name constructors end here. They differ only in whether the
        /// Graphic starts empty or from a given bitmap.
        /// </summary>
        private ProjectGraphic(int no, string name, ProjectItemFinder projectFinder, Graphic graphic)
            : base(projectFinder) {
            this.mFileGraphic = new ProjectFileGraphic();
            this.mGraphic = graphic;
            this.mFileGraphic.No = no;
            // As with tables, the stored name carries the number prefix ("#0007_Logo") and the
            // Name getter strips it again. A null name stays null until the project names it.
            this.mFileGraphic.Name = name == null ? null
                : string.Format(CultureInfo.InvariantCulture, GraphicFileNameFormat, no, name);
        }

        #endregion

        #region メソッド

        /// <summary>オブジェクトの複製を作成します。</summary>
        public override object Clone() {
            // The copy gets its own record, so renumbering or renaming the clone leaves this
            // item's record alone.
            ProjectGraphic result = (ProjectGraphic)base.Clone();
            if (this.mFileGraphic != null) {
                result.mFileGraphic = (ProjectFileGraphic)this.mFileGraphic.Clone();
            }
            // The clone gets its own copy of the image, loading it first if needed.
            Graphic graphic = GetGraphic();
            if (graphic != null) {
                result.mGraphic = (Graphic)graphic.Clone();
            }
            return result;
        }

        /// <summary>オブジェクトの複製を作成します。</summary>
        /// <remarks>グラフィックの参照を残さない。プロジェクト作成用クローン</remarks>
        public virtual object CloneProject() {
            ProjectGraphic result = (ProjectGraphic)base.Clone();
            if (this.mFileGraphic != null) {
                result.mFileGraphic = (ProjectFileGraphic)this.mFileGraphic.Clone();
                // Path is copied explicitly, so the new record names the same folder whatever the
                // record's own Clone carries.
                result.mFileGraphic.Path = this.mFileGraphic.Path;
            }
            // The clone reads its image from the file on its first GetGraphic call.
            result.mGraphic = null;
            return result;
        }

        /// <summary>オブジェクトを比較する(Noの順)</summary>
        public virtual int CompareTo(ProjectGraphic other) {
            // Orders by number only; two items with the same number compare as equal.
            return No.CompareTo(other.No);
        }

        /// <summary>この System.Object の文字列表記を返します</summary>
        public override string ToString() {
            // Number 7 named "Logo" gives "[7] Logo"; the number is not zero-padded here.
            return "[" + No.ToString(CultureInfo.InvariantCulture) + "] " + Name;
        }

        /// <summary>デフォルトのRelativeDirectoryPathを指定したProjectNameを元に生成する</summary>
        /// <param name="projectName">Projectの名前</param>
        public static string GetDefaultRelativeDirectoryPath(string projectName) {
            string folderName = Project.GetProjectFolderName(projectName);
            // The folder path is the project folder name joined with the graphic folder name.
            return Path.Combine(folderName, PathUtils.GraphicFolder);
        }

        /// <summary>グラフィックを取得する。読み込まれていなければファイルから読み込む</summary>
        public virtual Graphic GetGraphic() {
            if (this.mGraphic == null) {
                string filePath = RelativePath;
                // Without a file path an empty Graphic is created. Either way the object is kept,
                // so later calls return the same instance.
                if (string.IsNullOrEmpty(filePath)) {
                    this.mGraphic = new Graphic(this.mProjectFinder);
                } else {
                    this.mGraphic = new Graphic(filePath, this.mProjectFinder);
                }
            }
            return this.mGraphic;
        }

        /// <summary>グラフィックを編集するための一時ビットマップファイルを作成する</summary>
        /// <returns>一時ファイル。破棄すると削除される</returns>
        public TemporaryBitmapFile EditGraphic() {
            // A graphic with no file name yet uses the graphic folder name as the temporary file's
            // name.
            string name = string.IsNullOrEmpty(FileName) ? PathUtils.GraphicFolder : FileName;
            // GetGraphic loads the image first if needed. The last argument is true when the item
            // is read-only or belongs to another application.
            return new TemporaryBitmapFile(GetGraphic().Bitmap, name, ReadOnly || IsBelongingToOtherApp);
        }

        /// <summary>ビットマップファイルの画像をグラフィックに設定する</summary>
        /// <param name="filePath">ビットマップファイルのパス</param>
        public void SetGraphic(string filePath) {
            // The file is read into memory first so that it is not kept locked.
            using (Bitmap bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(filePath)))) {
                // GetGraphic loads or creates the Graphic before its bitmap is replaced. The local
                // bitmap is disposed when the using block ends.
                GetGraphic().Bitmap = bitmap;
            }
            // IsChanged is set only after the new image is in place, so a failed file read leaves
            // the flag as it was.
            this.IsChanged = true;
        }

        /// <summary>メモリ上のグラフィックを保存する</summary>
        public virtual void Save() {
            // An unloaded graphic has nothing in memory to write, so its archive file is left as
            // it is.
            if (this.mGraphic != null) {
                this.mGraphic.Save();
            }
        }

        /// <summary>グラフィックを指定した相対パスに保存する</summary>
        /// <param name="relativePath">保存ファイルの相対パス</param>
        public virtual void SaveAs(string relativePath) {
            // The old path must be read before RelativeDirectoryPath changes, because RelativePath
            // is built from it.
            string oldPath = RelativePath;
            // Only the parent directory goes into the record; a relativePath inside "New\Graphic"
            // stores "New\Graphic". The file name in the record is not changed here.
            RelativeDirectoryPath = Path.GetDirectoryName(relativePath);
            if (this.mGraphic == null) {
                // An unloaded graphic is copied as it is inside the archive.
                if (!string.IsNullOrEmpty(oldPath)) {
                    // Reached only when there was an old path. An unloaded item with no path
                    // writes nothing at all.
                    this.ProjectFinder.ProjectArchive.CreateFileToSaveAs(oldPath, relativePath);
                }
            } else {
                // A loaded graphic writes from memory instead of copying the archive entry.
                this.mGraphic.SaveAs(relativePath);
            }
        }

        /// <summary>ファイルからの削除</summary>
        public override void Remove() {
            // An unloaded graphic is removed straight from the archive without being read. An item
            // with no path removes nothing.
            if (this.mGraphic == null) {
                string filePath = RelativePath;
                if (!string.IsNullOrEmpty(filePath)) {
                    this.mProjectFinder.ProjectArchive.RemoveFile(filePath);
                }
            } else {
                this.mGraphic.Remove();
                // Clearing the field makes a later GetGraphic read from RelativePath again.
                this.mGraphic = null;
            }
        }

        /// <summary>ファイル名を設定する</summary>
        /// <param name="name">ファイル名</param>
        public override void SetFileName(string name) {
            // Stored as given, without the number prefix that the constructor and ChangeFileName
            // add.
            this.mFileGraphic.Name = name;
        }

        /// <summary>ファイル名を変更する</summary>
        /// <param name="newNo">0より大きい場合、新しいNoに変更する</param>
        /// <param name="newName">nullでない場合、新しい名前に変更する</param>
        /// <param name="delayed">遅延フラグ</param>
        public void ChangeFileName(int newNo, string newName, bool delayed) {
            // Zero or less keeps the current number and null keeps the current name. For example,
            // No 7, Name "Logo" and newName "Mark" give "#0007_Mark".
            int no = newNo <= 0 ? this.No : newNo;
            string name = newName == null ? Name : newName;
            string newFileName = string.Format(CultureInfo.InvariantCulture, GraphicFileNameFormat, no, name);

            // An unloaded graphic is not read for a rename; its archive entry is renamed in place.
            if (this.mGraphic == null) {
                string filePath = RelativePath;
                if (!string.IsNullOrEmpty(filePath)) {
                    // The new path is built from the old file path and the new numbered name.
                    string newFilePath = Graphic.MakeRelativePath(filePath, newFileName, null);
                    ProjectFinder.ProjectArchive.ChangeFileName(filePath, newFilePath, delayed);
                }
            } else {
                // A loaded graphic renames through its own object.
                this.mGraphic.ChangeFileName(newFileName, null, delayed);
            }

            // The record is updated after the rename, so RelativePath above still named the old file.
            this.mFileGraphic.No = no;
            // The numbered form is stored, so FileName and RelativePath now give the renamed file.
            this.mFileGraphic.Name = newFileName;
            this.IsChanged = true;
        }

        /// <summary>プロジェクトファイルに自分の情報を保存する</summary>
        /// <param name="projectFile">プロジェクトファイル</param>
        public void SetProjectFile(ProjectFile projectFile) {
            // The list receives this item's record object itself, not a copy.
            projectFile.Graphics.Add(this.mFileGraphic);
        }

        #endregion

        #region プロパティ

        /// <summary>グラフィックのプロジェクトファイル情報</summary>
        [Browsable(false)]
        public ProjectFileGraphic FileGraphic {
            get { return this.mFileGraphic; }
        }

        /// <summary>グラフィック(読み込まれている場合のみ)</summary>
        [Browsable(false)]
        public virtual Graphic GraphicReference {
            get { return this.mGraphic; }
            // Setting this bypasses loading. Setting null makes the next GetGraphic read the file
            // again.
            set { this.mGraphic = value; }
        }

        /// <summary>グラフィックファイルの格納フォルダの、プロジェクトフォルダからの相対パス</summary>
        [Browsable(false)]
        public virtual string RelativeDirectoryPath {
            get { return this.mFileGraphic.Path; }
            set {
                // IsChanged is set only when the path really differs.
                if (this.mFileGraphic.Path != value) {
                    this.mFileGraphic.Path = value;
                    this.IsChanged = true;
                }
            }
        }

        /// <value>プロジェクトフォルダからの相対パス</value>
        [Browsable(false)]
        public override string RelativePath {
            get {
                string directoryPath = RelativeDirectoryPath;
                string fileName = this.mFileGraphic.Name;
                // If either part is missing the result is empty, which GetGraphic, SaveAs, Remove
                // and ChangeFileName treat as no file.
                if (string.IsNullOrEmpty(directoryPath) || string.IsNullOrEmpty(fileName)) {
                    return string.Empty;
                }
                // The record holds the name without an extension, so it is added here. For
                // example, "Proj\Graphic" and "#0007_Logo" give "Proj\Graphic\#0007_Logo" plus
                // that extension.
                return Path.Combine(directoryPath, fileName) + PathUtils.Default.GraphicExtension;
            }
        }

        /// <summary>ファイル名 (番号付き、拡張子なし)</summary>
        [Browsable(false)]
        public override string FileName {
            get { return this.mFileGraphic.Name; }
        }

        /// <summary>名前</summary>
        [Browsable(true)]
        public override string Name {
            get { return GetNameWithoutNo(GraphicFileNameFormat, No); }
            set {
                // An unchanged name returns before any check or rename.
                if (Name == value) {
                    return;
                }
                ProjectItemFinder projectFinder = this.ProjectFinder;
                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "Name", false);
                PropertyInputCheck.CheckInputGraphicName(value, projectFinder.PrinterInfo, projectFinder.InputDeviceInfo, propDesc);
                // The rename is reached only if the name check returns normally; 0 keeps the
                // current number.
                ChangeFileNameAndSave(() => ChangeFileName(0, value, true));
            }
        }

        /// <summary>グラフィックNo</summary>
        public virtual int No {
            get { return this.mFileGraphic.No; }
            set {
                if (this.mFileGraphic.No == value) {
                    return;
                }
                ProjectItemFinder projectFinder = this.ProjectFinder;
                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "No", false);
                // Graphic numbers are checked against the input device information, not the
                // printer, and then against the numbers already used in the project.
                PropertyInputCheck.CheckInputGraphicNo(value, projectFinder.InputDeviceInfo, propDesc);
                CheckDuplicateNo(projectFinder.Project.IsExistGraphicNo(value), propDesc);
                // Null keeps the current name, so only the number prefix of the file name changes.
                ChangeFileNameAndSave(() => ChangeFileName(value, null, true));
            }
        }

        /// <summary>グラフィックNoを変更可能か否か</summary>
        [Browsable(false)]
        public virtual bool IsEnabledNo {
            get {
                // False when there is no finder, and also for a project that is non-standard,
                // read-only or belongs to another application.
                return this.mProjectFinder != null && this.mProjectFinder.IsStandardProject
                    && !this.mProjectFinder.ReadOnly && !this.mProjectFinder.IsBelongingToOtherApp;
            }
        }

        /// <summary>最小グラフィックNo</summary>
        [Browsable(false)]
        public virtual int NoMin {
            get { return 1; }
        }

        /// <summary>最大グラフィックNo</summary>
        [Browsable(false)]
        public virtual int NoMax {
            get {
                InputDeviceInfo inputDeviceInfo = this.mProjectFinder == null ? null : this.mProjectFinder.InputDeviceInfo;
                // Without input device information, the maximum is the current number itself.
                return inputDeviceInfo == null ? No : inputDeviceInfo.FunctionInfo.GraphicEntryMax;
            }
        }

        /// <summary>保存済みであることを表す戻り値を取得します。</summary>
        [Browsable(false)]
        public virtual bool IsSaved {
            // True only for a loaded graphic that has a path of its own. An unloaded one reports
            // false even if its file exists.
            get { return this.mGraphic != null && !string.IsNullOrEmpty(this.mGraphic.RelativePath); }
        }

        #endregion
    }
}
