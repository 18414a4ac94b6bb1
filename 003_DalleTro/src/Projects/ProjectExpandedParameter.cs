/*
 * Represents the ExpandedParameter.xml entry of a project, whose content is either an external
 * file given by path or a file already inside the project archive. The
 * ProjectFileExpandedParameter object holds the archive-relative directory; IsSaved reports
 * whether it exists, and RelativePath is built from it plus the fixed file name. SaveAs copies the
 * content into the archive at a new relative path and records that path, Save reuses the current
 * one, and Remove deletes the archived file. Clones get their own copy of the file object.
 */
using System;
using System.ComponentModel;


using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;

namespace DalleTro.Projects {
	/// <summary>
	/// 説明文を管理するプロジェクト
	/// </summary>
	[Serializable]
	public class ProjectExpandedParameter : ProjectBase {

		#region メンバ変数

		/// <summary>プロジェクトファイル</summary>
		protected ProjectFileExpandedParameter mFileExpandedParameter;

		/// <summary>プロジェクトファイルのパス</summary>
		protected string mSourcePath;

		#endregion

		#region 構築/消滅

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sourcePath">プロジェクトファイルのパス</param>
		/// <param name="projectFinder">プロジェクト検索クラス</param>
		public ProjectExpandedParameter(string sourcePath, ProjectItemFinder projectFinder)
			 : base(projectFinder) {
			// Used for content not yet in the archive; without a file object IsSaved is false and
			// RelativePath is empty until SaveAs runs.
			mSourcePath = sourcePath;
			mFileExpandedParameter = null;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileExpandedParameter">プロジェクトファイル</param>
		/// <param name="projectFinder">プロジェクト検索クラス</param>
		public ProjectExpandedParameter(ProjectFileExpandedParameter fileExpandedParameter, ProjectItemFinder projectFinder)
			 : base(projectFinder) {
			// Used for an entry already stored in the archive; no external source is set, so
			// SaveAs reads the archived copy.
			mSourcePath = string.Empty;
			mFileExpandedParameter = fileExpandedParameter;
		}

		#endregion

		#region プロジェクトオブジェクト クローン

		/// <summary>
		/// プロジェクトアイテムのクローンを作成する
		/// </summary>
		public override object Clone() {
			ProjectExpandedParameter ret = (ProjectExpandedParameter)base.Clone();
			if (this.mFileExpandedParameter != null) {
				// The clone gets its own copy of the file object, so later path changes on one
				// instance do not affect the other.
				ret.mFileExpandedParameter = (ProjectFileExpandedParameter)this.mFileExpandedParameter.Clone();
			}
			return ret;
		}


		#region 説明文の状態を解除したクローン作成

		/// <summary>
		/// プロジェクトの状態を解除したクローンを作成する
		/// </summary>
		public object CloneProject() {
			ProjectExpandedParameter ret;
			ret = (ProjectExpandedParameter)base.Clone();
			if (this.mFileExpandedParameter != null) {
				ret.mFileExpandedParameter = (ProjectFileExpandedParameter)this.mFileExpandedParameter.Clone();
			}
			return ret;
		}

		#endregion

		#endregion

		#region 公開プロパティ

		/// <summary>
		/// プロジェクトファイル
		/// </summary>
		[Browsable(false)]
		public ProjectFileExpandedParameter FileExpandedParameter {
			get {
				return mFileExpandedParameter;
			}
		}

		/// <summary>
		/// プロジェクトファイルのパス
		/// </summary>
		[Browsable(false)]
		public string SourcePath {
			get {
				return mSourcePath;
			}
			set {
				mSourcePath = value;
			}
		}

		/// <summary>
		/// プロジェクトに登録されている相対パス
		/// </summary>
		public override string RelativePath {
			get {
				string retval = string.Empty;
				// Path.Combine joins the directory with ExpandedParameter.xml; with no file object
				// or an empty directory the result is an empty string.
				string dir = this.RelativeDirectoryPath;
				if (string.IsNullOrEmpty(dir)) {
					retval = string.Empty;
				} else {
					retval = System.IO.Path.Combine(dir, this.FileName);
				}
				return retval;
			}
		}

		/// <summary>
		/// プロジェクト検索クラス
		/// </summary>
		public override DalleTro.Finder.ProjectItemFinder ProjectFinder {
			get {
				return base.ProjectFinder;
			}
			set {
				base.ProjectFinder = value;
			}
		}

		/// <summary>
		/// 相対パスのディレクトリ部分
		/// </summary>
		[Browsable(false)]
		public string RelativeDirectoryPath {
			get {
				string retval = string.Empty;
				if (this.mFileExpandedParameter != null) {
					retval = this.mFileExpandedParameter.Path;
				}
				return retval;
			}
			set {
				string relativeDirectoryPath = string.Empty;
				if (this.mFileExpandedParameter != null) {
					relativeDirectoryPath = this.mFileExpandedParameter.Path;
				}

				// Assigning the current value does nothing, so assigning an empty string to an
				// unsaved instance creates no file object; any other value creates one on demand.
				if (relativeDirectoryPath != value) {
					if (this.mFileExpandedParameter == null) {
						this.mFileExpandedParameter = new ProjectFileExpandedParameter();
					}
					this.mFileExpandedParameter.Path = value;
				}
			}
		}

		/// <summary>
		/// プロジェクトが保存されたかどうか
		/// </summary>
		[Browsable(false)]
		public bool IsSaved {
			get {
				bool ret;
				if (this.mFileExpandedParameter == null) {
					ret = false;
				} else {
					ret = true;
				}
				return ret;
			}
		}
		#region デフォルトの相対パスを取得

		/// <summary>
		/// デフォルトの相対パスを取得する
		/// </summary>
		/// <param name="projectName">プロジェクト名</param>
		public static string GetDefaultRelativeDirectoryPath(string projectName) {
			string projectFolderName = DalleTro.Projects.Project.GetProjectFolderName(projectName);
			string retval = System.IO.Path.Combine(projectFolderName, PathUtils.ExpandedParameterFolder);
			return retval;
		}

		#endregion

		#region ファイル名を取得

		/// <summary>
		/// ファイル名を取得する
		/// </summary>
		public override string FileName {
			get {
				return "ExpandedParameter.xml";
			}
		}
		#endregion

		#region 説明文を保存

		/// <summary>
		/// 説明文を保存する
		/// </summary>
		public void Save() {
			// An unsaved instance has an empty RelativePath, so Save does nothing until SaveAs has
			// run once.
			if (!string.IsNullOrEmpty(this.RelativePath)) {
				SaveAs(this.RelativePath);
			}
		}

		#endregion

		#region 説明文を保存

		/// <summary>
		/// 説明文に名前をつけて保存する 
		/// </summary>
		public void SaveAs(string relativePath) {

			try {
				ProjectArchive arc = this.mProjectFinder.ProjectArchive;
				// 説明文のソースファイルのパス
				string tmpSourcePath = string.Empty;

				// An existing external file takes priority; otherwise the content stored in the
				// archive at RelativePath is copied out first. mSourcePath is never cleared here,
				// so later saves still prefer the external file while it exists.
				if (!string.IsNullOrEmpty(this.mSourcePath) && System.IO.File.Exists(this.mSourcePath)) {
					// ソースが外部にあなる場合
					tmpSourcePath = this.mSourcePath;
				} else {
					// ソースがPrc内にある場合
					 
					string tmpDir = arc.TemporaryDirectory;
					string file = System.IO.Path.Combine(tmpDir, "ExpandedParameter.xml");
					// This copy has to be made before RemoveFile below; when saving to the same
					// relative path, the removal would otherwise delete the only source.
					arc.CopyFileTo(this.RelativePath, file);
					tmpSourcePath = file;
				}

				// 既存ファイルを削除
				arc.RemoveFile(relativePath);

				// 一時ディレクトリにファイルが存在するなら、削除しておく
				string tmpPathFile = System.IO.Path.Combine(arc.TemporaryDirectory, GetRelativePathWoProjectName(relativePath));
				// A leftover file at the same place in the temporary directory is deleted before
				// the copy; its location drops the first path segment, as
				// GetRelativePathWoProjectName does.
				if (System.IO.File.Exists(tmpPathFile)) {
					System.IO.File.Delete(tmpPathFile);
				}

				// コピ−先にコピーする
				arc.CopyFileFrom(tmpSourcePath, relativePath, GetRelativePathWoProjectName(relativePath), this.RelativePath);

				// 相対パス情報を更新する
				if (this.mFileExpandedParameter == null) {
					// The new path is recorded only after the copy succeeds, so a failed save
					// leaves RelativePath unchanged.
					this.mFileExpandedParameter = new ProjectFileExpandedParameter(relativePath);
				} else {
					this.mFileExpandedParameter.SetRelativePath(relativePath);
				}
			} catch (Exception tex) {
				// Any failure is rethrown as InvalidOperationException with FileSaveError, keeping
				// the original as the inner exception.
				throw new InvalidOperationException(ErrorMessage.FileSaveError, tex);
			}
		}
		#endregion

		#region プロジェクト名を除いた相対パス部分を取得する

		/// <summary>
		/// プロジェクト名を除いた相対パス部分を取得する
		/// </summary>
		/// <param name="relativePath">相対パス</param>
		/// <returns>プロジェクト名を除いた相対パス部分</returns>
		public static string GetRelativePathWoProjectName(string relativePath) {
			string ret = string.Empty;
			string path = relativePath;

			if (!string.IsNullOrEmpty(path)) {
				char[] separator = new char[] { '\\', '/' };
				// Drops everything up to and including the first \ or /:
				// "Proj\ExpandedParameter\ExpandedParameter.xml" becomes
				// "ExpandedParameter\ExpandedParameter.xml". With no separator IndexOfAny gives
				// -1, so Substring(0) returns the whole path; null or empty input returns an empty
				// string.
				int vpos = path.IndexOfAny(separator);
				ret = path.Substring(vpos + 1);
			}
			return ret;
		}
		#endregion

		#region デフォルトの相対ディレクトリパスを取得する(プロジェクト名は含まない)

		/// <summary>
		/// デフォルトの相対ディレクトリパスを取得する(プロジェクト名は含まない)
		/// </summary>
		public static string GetDefaultRelativeDirectoryPathWoProjectName() {
			return PathUtils.ExpandedParameterFolder;
		}

		#endregion

		#region 説明文(XML)ファイルをアーカイブから削除

		/// <summary>
		/// プロジェクトを削除する
		/// </summary>
		public override void Remove() {
			try {
				ProjectArchive arc = this.mProjectFinder.ProjectArchive;
				string path = this.RelativePath;
				// Every exception from here is swallowed, so Remove never reports failure to its
				// caller.
				arc.RemoveFile(path);
			} catch {
			}
		}

		#endregion

		#region プロジェクトファイルを設定をする

		/// <summary>
		/// プロジェクトファイルを設定をする
		/// </summary>
		/// <param name="projectFile">該当のプロジェクトファイルオブジェクト</param>
		public void SetProjectFile(ProjectFile projectFile) {
			// The project file only receives a file object that already exists; an unsaved
			// instance throws ArgumentNullException instead.
			if (this.mFileExpandedParameter != null) {
				projectFile.ExpandedParameter = this.mFileExpandedParameter;
			} else {
				throw new ArgumentNullException();
			}
		}

		#endregion
		#endregion
	}
}
