/*
 * Represents one external character in a project as two parts: a record (number, numbered folder
 * name, folder path) and an ExChar object that is read from the folder only when it is first
 * needed. Cloning, SaveAs, Remove and renaming all go through GetExChar, so they load the
 * character from RelativePath, which joins the record's path and folder name. The Name and No
 * setters validate the new value and then pass a rename through ChangeFileNameAndSave to
 * ChangeFileName. SetProjectFile puts the record object into the project file.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace DalleTro.Projects {
    /// <summary>
    /// 外字のプロジェクトアイテム
    /// </summary>
    /// <remarks>
    /// 外字はフォルダ(ファイル名)に、サイズごとのビットマップファイルを持つ。
    /// </remarks>
    [Serializable()]
    [TypeConverter(typeof(ProjectExCharConverter))]
    public class ProjectExChar : ProjectBase, IComparable<ProjectExChar> {
        #region 定数

        /// <summary>フォルダ名の書式</summary>
        public const string ExCharFileNameFormat = "#{0:D4}_{1}";

        #endregion

        #region フィールド

        /// <summary>外字のプロジェクトファイル情報</summary>
        private ProjectFileExChar mFileExChar;
        /// <summary>外字</summary>
        private ExChar mExChar;

        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        /// <param name="fileExChar">外字のプロジェクトファイル情報</param>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        public ProjectExChar(ProjectFileExChar fileExChar, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            // The characters are read from the folder the first time GetExChar is called.
            this.mFileExChar = fileExChar;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="no">外字のNo</param>
        /// <param name="name">外字の名前</param>
        /// <param name="projectFinder">プロジェクト内のアイテムを見つけるためのオブジェクト</param>
        public ProjectExChar(int no, string name, ProjectItemFinder projectFinder)
            : base(projectFinder) {
            // A new item starts with its own empty in-memory character instead of reading a
            // folder.
            this.mFileExChar = new ProjectFileExChar();
            this.mExChar = new ExChar(projectFinder);
            this.mFileExChar.No = no;
            // The stored name carries the number prefix, so number 3 with name "A" becomes
            // "#0003_A". A null name stays null, which leaves RelativePath empty.
            this.mFileExChar.Name = name == null ? null
                : string.Format(CultureInfo.InvariantCulture, ExCharFileNameFormat, no, name);
        }

        #endregion

        #region メソッド

        /// <summary>オブジェクトの複製を作成します。</summary>
        public override object Clone() {
            // The copy gets its own record, so renumbering or renaming the clone leaves this
            // item's record alone.
            ProjectExChar result = (ProjectExChar)base.Clone();
            if (this.mFileExChar != null) {
                result.mFileExChar = (ProjectFileExChar)this.mFileExChar.Clone();
            }
            // Going through GetExChar loads this item's character if needed, which also leaves it
            // loaded here. The clone then receives exChar.Clone() rather than the same object.
            ExChar exChar = GetExChar();
            if (exChar != null) {
                result.mExChar = (ExChar)exChar.Clone();
            }
            return result;
        }

        /// <summary>オブジェクトの複製を作成します。</summary>
        /// <remarks>外字の参照を残さない。プロジェクト作成用クローン</remarks>
        public virtual object CloneProject() {
            ProjectExChar result = (ProjectExChar)base.Clone();
            if (this.mFileExChar != null) {
                result.mFileExChar = (ProjectFileExChar)this.mFileExChar.Clone();
                // Path is copied explicitly, so the new record names the same folder whatever the
                // record's own Clone carries.
                result.mFileExChar.Path = this.mFileExChar.Path;
            }
            // The clone reads its character from the folder on its first GetExChar call.
            result.mExChar = null;
            return result;
        }

        /// <summary>オブジェクトを比較する(Noの順)</summary>
        public virtual int CompareTo(ProjectExChar other) {
            return No.CompareTo(other.No);
        }

        /// <summary>この System.Object の文字列表記を返します</summary>
        public override string ToString() {
            // Number 3 named "A" gives "[3] A"; the number is not zero-padded here.
            return "[" + No.ToString(CultureInfo.InvariantCulture) + "] " + Name;
        }

        /// <summary>デフォルトのRelativeDirectoryPathを指定したProjectNameを元に生成する</summary>
        /// <param name="projectName">Projectの名前</param>
        public static string GetDefaultRelativeDirectoryPath(string projectName) {
            string folderName = Project.GetProjectFolderName(projectName);
            return Path.Combine(folderName, PathUtils.ExCharFolder);
        }

        /// <summary>外字を取得する。読み込まれていなければフォルダから読み込む</summary>
        public virtual ExChar GetExChar() {
            if (this.mExChar == null) {
                string folderPath = RelativePath;
                // An item with no path or folder name gets an empty character instead of a read
                // from disk. Either way the object is kept, so later calls return the same
                // instance.
                if (string.IsNullOrEmpty(folderPath)) {
                    this.mExChar = new ExChar(this.mProjectFinder);
                } else {
                    this.mExChar = new ExChar(folderPath, this.mProjectFinder);
                }
            }
            return this.mExChar;
        }

        /// <summary>メモリ上の外字を保存する</summary>
        public virtual void Save() {
            // A character that was never loaded has nothing in memory to write, so the files on
            // disk are left as they are.
            if (this.mExChar != null) {
                this.mExChar.Save(Name);
            }
        }

        /// <summary>外字を指定したフォルダに保存する</summary>
        /// <param name="relativePath">保存フォルダの相対パス</param>
        public virtual void SaveAs(string relativePath) {
            // An unloaded character is read from its old folder first, so its files are written
            // again under the new folder.
            ExChar exChar = GetExChar();
            // Only the parent directory goes into the record, and the folder name is not changed
            // here. For example, "Other\ExChar\#0003_A" stores "Other\ExChar".
            RelativeDirectoryPath = Path.GetDirectoryName(relativePath);
            exChar.SaveAs(relativePath, Name);
        }

        /// <summary>ファイルからの削除</summary>
        public override void Remove() {
            // The character is loaded first so that its own Remove can act on it. Clearing the
            // field afterwards makes a later GetExChar read from the path again.
            GetExChar().Remove();
            this.mExChar = null;
        }

        /// <summary>ファイル名(フォルダ名)を設定する</summary>
        /// <param name="name">ファイル名</param>
        public override void SetFileName(string name) {
            // Stored as given, without the number prefix that the constructor and ChangeFileName
            // add.
            this.mFileExChar.Name = name;
        }

        /// <summary>ファイル名を変更する</summary>
        /// <param name="newNo">0より大きい場合、新しいNoに変更する</param>
        /// <param name="newName">nullでない場合、新しい名前に変更する</param>
        /// <param name="delayed">遅延フラグ</param>
        public void ChangeFileName(int newNo, string newName, bool delayed) {
            // Zero or less keeps the current number, and a null name keeps the current name. This
            // is why the Name setter passes 0 and the No setter passes null. For example, No 3,
            // Name "A" and newNo 12 give "#0012_A".
            int no = newNo <= 0 ? this.No : newNo;
            string name = newName == null ? Name : newName;
            string newFileName = string.Format(CultureInfo.InvariantCulture, ExCharFileNameFormat, no, name);

            // The folder and the files in it are renamed; the files keep their size suffix.
            bool loaded = this.mExChar != null;
            // The loaded flag above records whether the character was in memory before this call,
            // because GetExChar may read it from the old folder.
            ExChar exChar = GetExChar();
            exChar.ChangeFileName(newFileName, name, null, delayed);
            // A character that was loaded only for the rename is dropped once it reports saved, so
            // the item stays unloaded as before. An unsaved one stays in memory.
            if (!loaded && exChar.IsSaved) {
                this.mExChar = null;
            }

            // The record changes only after the rename, because GetExChar above needed the old
            // folder name to find the files.
            this.mFileExChar.No = no;
            this.mFileExChar.Name = newFileName;
            this.IsChanged = true;
        }

        /// <summary>プロジェクトファイルに自分の情報を保存する</summary>
        /// <param name="projectFile">プロジェクトファイル</param>
        public void SetProjectFile(ProjectFile projectFile) {
            projectFile.ExChars.Add(this.mFileExChar);
        }

        #endregion

        #region プロパティ

        /// <summary>外字のプロジェクトファイル情報</summary>
        [Browsable(false)]
        public ProjectFileExChar FileExChar {
            get { return this.mFileExChar; }
        }

        /// <summary>外字(読み込まれている場合のみ)</summary>
        [Browsable(false)]
        public virtual ExChar ExCharReference {
            get { return this.mExChar; }
            // Setting this bypasses loading. Setting null makes the next GetExChar read the folder
            // again.
            set { this.mExChar = value; }
        }

        /// <summary>外字フォルダを格納するフォルダの、プロジェクトフォルダからの相対パス</summary>
        [Browsable(false)]
        public virtual string RelativeDirectoryPath {
            get { return this.mFileExChar.Path; }
            set {
                if (this.mFileExChar.Path != value) {
                    this.mFileExChar.Path = value;
                    this.IsChanged = true;
                }
            }
        }

        /// <value>外字フォルダの、プロジェクトフォルダからの相対パス</value>
        [Browsable(false)]
        public override string RelativePath {
            get {
                string directoryPath = RelativeDirectoryPath;
                string fileName = this.mFileExChar.Name;
                // An empty string, not a partial path, is returned when either part is missing.
                // GetExChar treats that as an item with no folder.
                if (string.IsNullOrEmpty(directoryPath) || string.IsNullOrEmpty(fileName)) {
                    return string.Empty;
                }
                // Path "Proj\ExChar" and folder "#0003_A" give "Proj\ExChar\#0003_A".
                return Path.Combine(directoryPath, fileName);
            }
        }

        /// <summary>ファイル名(フォルダ名、番号付き)</summary>
        [Browsable(false)]
        public override string FileName {
            get { return this.mFileExChar.Name; }
        }

        /// <summary>名前</summary>
        [Browsable(true)]
        public override string Name {
            get { return GetNameWithoutNo(ExCharFileNameFormat, No); }
            set {
                // An unchanged name returns before any check or rename.
                if (Name == value) {
                    return;
                }
                ProjectItemFinder projectFinder = this.ProjectFinder;
                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "Name", false);
                PropertyInputCheck.CheckInputExCharName(value, projectFinder.PrinterInfo, projectFinder.InputDeviceInfo, propDesc);
                // The rename is reached only if the check returns normally; 0 keeps the current
                // number.
                ChangeFileNameAndSave(() => ChangeFileName(0, value, true));
            }
        }

        /// <summary>外字No</summary>
        public virtual int No {
            get { return this.mFileExChar.No; }
            set {
                if (this.mFileExChar.No == value) {
                    return;
                }
                ProjectItemFinder projectFinder = this.ProjectFinder;
                PropertyDescriptor propDesc = TypeDescriptorUtility.GetProperty(this, "No", false);
                PropertyInputCheck.CheckInputExCharNo(value, projectFinder.PrinterInfo, propDesc);
                // The number is first checked against the printer's limits and then against the
                // numbers already used in the project.
                CheckDuplicateNo(projectFinder.Project.IsExistExCharNo(value), propDesc);
                // Null keeps the current name, so only the number prefix of the folder name
                // changes.
                ChangeFileNameAndSave(() => ChangeFileName(value, null, true));
            }
        }

        /// <summary>外字Noを変更可能か否か</summary>
        [Browsable(false)]
        public virtual bool IsEnabledNo {
            get {
                // False when there is no finder, and also for a project that is non-standard,
                // read-only or belongs to another application.
                return this.mProjectFinder != null && this.mProjectFinder.IsStandardProject
                    && !this.mProjectFinder.ReadOnly && !this.mProjectFinder.IsBelongingToOtherApp;
            }
        }

        /// <summary>最小外字No</summary>
        [Browsable(false)]
        public virtual int NoMin {
            get { return 1; }
        }

        /// <summary>最大外字No</summary>
        [Browsable(false)]
        public virtual int NoMax {
            get {
                PrinterInfo printerInfo = this.mProjectFinder == null ? null : this.mProjectFinder.PrinterInfo;
                // Without printer information, the maximum is the current number itself.
                return printerInfo == null ? No : printerInfo.ExCharInfo.EntryMax;
            }
        }

        /// <summary>保存済みであることを表す戻り値を取得します。</summary>
        [Browsable(false)]
        public virtual bool IsSaved {
            // An item that was never loaded reports false even if its folder exists.
            get { return this.mExChar != null && this.mExChar.IsSaved; }
        }

        #endregion
    }
}
