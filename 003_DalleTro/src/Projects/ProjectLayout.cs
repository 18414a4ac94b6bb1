/*
 * Wraps one project layout entry for a label-design project. It pairs the serializable file record
 * (number, name, folder, search keys, categories) with an optional in-memory Layout that is opened
 * on demand. Most operations either act on the loaded Layout or, when none is loaded, go straight
 * to the project archive through the record's relative path. Several members load the Layout only
 * for the duration of one call: they remember LayoutReference, call GetLayout, and reset
 * LayoutReference to null afterwards if it was null before, so the temporary load is closed again.
 * Number, name, search and category changes go through input checks and raise IsChanged so that
 * the project can persist the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;


namespace DalleTro.Projects {
	[Serializable]
	[TypeConverter(typeof(ProjectLayoutConverter))]
	public class ProjectLayout : ProjectBase, IComparable<ProjectLayout> {
		/// <summary>
		/// File name pattern of a numbered layout: number 7 and name "Label" give "#0007_Label".
		/// The Name getter strips this prefix back off.
		/// </summary>
		public const string LayoutFileNameFormat = "#{0:D4}_{1}";

		/// <summary>
		/// Per-layout record that SetProjectFile adds to the project file group, so it is the
		/// persisted side of this object.
		/// </summary>
		protected ProjectFileLayout mFileLayout;
		/// <summary>
		/// Loaded layout content; null until GetLayout, LayoutObjectForPreview or LayoutReference
		/// supplies one.
		/// </summary>
		private Layout mLayout;

		#region コンストラクタ

		/// <summary>
		/// Builds a new empty Layout from the settings. A positive number is folded into the stored
		/// name through LayoutFileNameFormat; a number of zero or less keeps the name unchanged,
		/// and a null name stays null.
		/// </summary>
		public ProjectLayout(int no, string name, LayoutSettings settings, ProjectItemFinder projectFinder) : base(projectFinder) {
			mFileLayout = new ProjectFileLayout();
			mLayout = new Layout(settings, this, projectFinder);

			mFileLayout.No = no;
			if (name == null) {
				mFileLayout.Name = null;
			} else if (no > 0) {
				mFileLayout.Name = String.Format(CultureInfo.InvariantCulture, LayoutFileNameFormat, no, name);
			} else {
				mFileLayout.Name = name;
			}
		}

		/// <summary>
		/// Wraps a record that was read from the project file without loading its content, so the
		/// Layout is opened later on demand.
		/// </summary>
		public ProjectLayout(ProjectFileLayout fileLayout, ProjectItemFinder projectFinder) : base(projectFinder) {
			mFileLayout = fileLayout;
			mLayout = null;
		}

		/// <summary>
		/// Creates an entry for an existing Layout, optionally copying the record of a base entry.
		/// The layout finder is rebuilt so that its items resolve against this entry and not
		/// against the base.
		/// </summary>
		public ProjectLayout(int no, string fileName, Layout layout, ProjectLayout baseProjectLayout) : base(layout.ProjectFinder) {
			var baseFileLayout = (baseProjectLayout == null) ? null : baseProjectLayout.mFileLayout;

			if (baseFileLayout == null) {
				mFileLayout = new ProjectFileLayout();
			} else {
				mFileLayout = (ProjectFileLayout)baseFileLayout.Clone();
				mFileLayout.Path = String.Empty; // 基本レイアウトパスにするとファイル取得時の優先順が変わるので。
			}
			mLayout = layout;
			if (mLayout != null) mLayout.ConstructLayoutFinder(this);
			mFileLayout.No = no;
			mFileLayout.Name = fileName;
		}

		/// <summary>
		/// Copy constructor. If the source had no loaded layout, GetLayout loads one only to clone
		/// it, and the finally block closes it on the source again so that the source is left as it
		/// was.
		/// </summary>
		public ProjectLayout(ProjectLayout copySource) : base(copySource) {
			var copySourceFileLayout = copySource.mFileLayout;
			mFileLayout = ((copySourceFileLayout == null) ? null : (ProjectFileLayout)copySourceFileLayout.Clone());
			var copySourceLayoutReference = copySource.LayoutReference;
			try {
				var layout = copySource.GetLayout();
				if (layout == null) {
					mLayout = null;
				} else {
					// The cloned Layout gets a finder bound to this copy, and its delegates are
					// cleared and then set again so that they attach to the clone rather than to
					// the source.
					mLayout = (Layout)layout.Clone();
					mLayout.ConstructLayoutFinder(this);
					ClearDelegate();
					SetDelegate();
				}
			} finally {
				if (copySourceLayoutReference == null) copySource.LayoutReference = null;
			}
		}

		/// <summary>
		/// Deep clone that also clones the layout content, loading it temporarily from the archive
		/// if needed and closing it again afterwards on this instance.
		/// </summary>
		public override object Clone() {
			var clone = (ProjectLayout)base.Clone();

			if (mFileLayout != null) clone.mFileLayout = (ProjectFileLayout)mFileLayout.Clone();
			var layoutReference = LayoutReference;
			try {
				var layout = GetLayout();
				if (layout != null) {
					clone.mLayout = (Layout)layout.Clone();
					clone.mLayout.ConstructLayoutFinder(clone);
					clone.ClearDelegate();
					clone.SetDelegate();
				}
			} finally {
				if (layoutReference == null) LayoutReference = null;
			}
			return clone;
		}

		/// <summary>
		/// Clones only the record and carries its folder path explicitly; the clone has no loaded
		/// layout and opens its own copy when one is requested.
		/// </summary>
		public virtual object CloneProject() {
			var clone = (ProjectLayout)base.Clone();

			if (mFileLayout != null) {
				clone.mFileLayout = (ProjectFileLayout)mFileLayout.Clone();
				clone.mFileLayout.Path = mFileLayout.Path;
			}
			clone.mLayout = null;
			return clone;
		}

		/// <summary>
		/// Two negative numbers are ordered by name, case-insensitively in the current culture. Any
		/// other pair is ordered by number alone, so a negative number sorts before every positive
		/// one.
		/// </summary>
		public int CompareTo(ProjectLayout other) {
			if ((No < 0) && (other.No < 0)) {
				return String.Compare(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
			} else if (No < other.No) {
				return -1;
			} else if (No == other.No) {
				return 0;
			} else {
				return 1;
			}
		}

		#endregion

		#region プロパティ

		[Browsable(false)]
		public ProjectFileLayout FileLayout {
			get { return mFileLayout; }
		}

		[Browsable(false)]
		public override string RelativePath {
			// Returns empty when either the folder or the name is missing. Otherwise, for example,
			// folder "P\G" with name "#0007_Label" gives "P\G\#0007_Label" followed by the layout
			// extension for the project type.
			get {
				var relativePath = RelativeDirectoryPath;
				var layoutName = mFileLayout.Name;
				if (String.IsNullOrEmpty(relativePath) || String.IsNullOrEmpty(layoutName)) return String.Empty;

				var pathUtils = PathUtils.GetInstanceForProject(ProjectFinder.Project);

				relativePath = Path.Combine(relativePath, layoutName);
				relativePath += pathUtils.LayoutExtension(mProjectFinder.IsPresetTableProject);

				return relativePath;
			}
		}

		#region レイアウトデータ関連プロパティ

		[Browsable(false)]
		public Layout LayoutReference {
			get { return mLayout; }
			// Setting null releases the current layout: QR bitmaps of barcode items are disposed
			// when the layout holds QR resources, and the layout is closed. A new layout is bound
			// to this entry's project finder and gets its layout finder rebuilt.
			set {
				if ((value == null) && (mLayout != null)) {
					if (mLayout.IsQRResource) {
						for (int i = 0; i < mLayout.AllItems.Count;i++) {
							var item = mLayout.AllItems[i];
							var barcode = item as LayoutItemBarcode;
							if (barcode != null) barcode.DisposeQRBitmap();
						}
					}
					mLayout.Close();
				}
				mLayout = value;
				if (mLayout != null) {
					mLayout.ProjectFinder = mProjectFinder;
					mLayout.ConstructLayoutFinder(this);
				}
			}
		}

		/// <summary>
		/// Closes and drops the loaded layout without the barcode bitmap handling done by the
		/// LayoutReference setter.
		/// </summary>
		public void LayoutFilesClose() {
			if (mLayout != null) mLayout.Close();
			mLayout = null;
		}

		[Browsable(false)]
		public Layout LayoutObjectForPreview {
			get {
				// Opens the layout with the final argument set to true and caches it in mLayout,
				// so later calls to GetLayout return this same instance.
				if (mLayout == null) mLayout = Layout.Open(RelativePath, this, mProjectFinder, true);
				return mLayout;
			}
		}

		public override ProjectItemFinder ProjectFinder {
			get { return base.ProjectFinder; }
			set {
				// The loaded layout follows the finder change so that both refer to the same
				// project.
				base.ProjectFinder = value;
				if (mLayout != null) mLayout.ProjectFinder = mProjectFinder;
			}
		}

		[Browsable(false)]
		public bool IsContentsChanged {
			get {
				// Only loaded content can report changes, so an unloaded layout always reads as
				// unchanged here.
				bool isChanged = false;
				if (mLayout != null) {
					if (mLayout.IsChanged) isChanged = true;
				}
				return isChanged;
			}
		}

		[Browsable(false)]
		public bool IsOnEditMode {
			get {
				if (mLayout == null) return false;
				return mLayout.IsOnEditMode;
			}
		}

		[Browsable(false)]
		public bool IsOnOpenLayoutDesignWindow {
			get {
				if (mLayout == null) return false;
				return mLayout.IsOnOpenLayoutDesignWindow;
			}
		}

		#endregion

		[Browsable(false)]
		public PrinterInfo PrinterInfo {
			get {
				var projectFinder = ProjectFinder;
				if (projectFinder == null) return null;
				return projectFinder.PrinterInfo;
			}
		}

		[Browsable(false)]
		public InputDeviceInfo InputDeviceInfo {
			get {
				if (mProjectFinder == null) return null;
				return mProjectFinder.InputDeviceInfo;
			}
		}

		#region レイアウト番号／レイアウト名

		#region Name

		[LocalizedDisplayName("DisplayNameLayoutName")]
		[Browsable(true)]
		public override string Name {
			// Strips the "#NNNN_" prefix built from the current number. With No 7 and stored name
			// "#0007_Label" this gives "Label"; a stored name without that exact prefix is
			// returned whole.
			get {
				string fileName = FileName;
				if (fileName == null) return null;
				string fmt = String.Format(CultureInfo.InvariantCulture, LayoutFileNameFormat, No, String.Empty);
				return (fileName.StartsWith(fmt, StringComparison.Ordinal)) ? fileName.Substring(fmt.Length) : fileName;
			}
			set {
				// The value is checked first and then applied as a file rename. Outside the
				// finder's temporary layout the rename is delayed and the project and archive are
				// saved. A CancelChangingFileNameException quietly abandons the change.
				if (Name == value) return;
				var finder = ProjectFinder;
				var property = TypeDescriptorUtility.GetProperty(this, "Name", false);
				PropertyInputCheck.CheckInputLayoutName(value, PrinterInfo, InputDeviceInfo, property);
				try {
					var delayed = ((object)this != finder.TemporaryLayout);
					ChangeFileName(null, 0, value, delayed);
					if (delayed) finder.Project.SaveProjectAndArchive();
				} catch (CancelChangingFileNameException) {
				}
			}
		}

		#endregion

		/// <summary>レイアウトファイル名を取得する。</summary>
		public override string FileName { get { return mFileLayout.Name; } }

		#region No

		[LocalizedDisplayName("DisplayNameLayoutNo")]
		public virtual int No {
			get { return mFileLayout.No; }
			set {
				// Rejects a number that is already used by another layout unless this entry is the
				// finder's temporary layout, then renames the file so that the prefix carries the
				// new number.
				if (mFileLayout.No == value) return;
				var finder = ProjectFinder;
				var property = TypeDescriptorUtility.GetProperty(this, "No", false);
				PropertyInputCheck.CheckInputLayoutNo(value, InputDeviceInfo, property);
				if ((finder != null) && ((object)this != finder.TemporaryLayout) && finder.IsExistLayoutNo(value)) {
					string parameterName = PropertyInputCheck.GetParameterName(property);
					string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
					throw new ArgumentException(message);
				}
				try {
					var delayed = ((object)this != finder.TemporaryLayout);
					ChangeFileName(null, value, null, delayed);
					if (delayed) finder.Project.SaveProjectAndArchive();
				} catch (CancelChangingFileNameException) {
				}
			}
		}

		[Browsable(false)]
		public bool IsEnabledNo {
			// Numbers are editable only in a standard, writable project that does not belong to
			// another application.
			get {
				if (mProjectFinder == null) return false;
				return ((mProjectFinder.IsStandardProject) && (!(mProjectFinder.ReadOnly)) && (!mProjectFinder.IsBelongingToOtherApp));
			}
		}

		#endregion

		#region プロパティ

		[Browsable(false)]
		public virtual int NoMax {
			// Without input device information the range collapses to NoMin, so only the number 1
			// is allowed.
			get {
				var inputDeviceInfo = InputDeviceInfo;
				return (inputDeviceInfo == null) ? NoMin : inputDeviceInfo.FormatInfo.PrintFormatNoMax;
			}
		}

		[Browsable(false)]
		public virtual int NoMin {
			get { return 1; }
		}

		#endregion

		#endregion

		#region 検索名／検索バーコード

		#region SearchName

		[LocalizedCategory("DisplayNameLayoutCategorySearch")]
		[LocalizedDisplayName("DisplayNameLayoutSearchName")]
		public virtual string SearchName {
			get {
				// When the device has no name search this reads as empty, but the stored value is
				// kept and is not cleared.
				var layoutSearchName = (InputDeviceInfo != null && InputDeviceInfo.FunctionInfo.IsAvailableNameSearch) ? mFileLayout.SearchName : string.Empty;
				return layoutSearchName;
			}
			set {
				if (mFileLayout.SearchName != value) {
					var property = TypeDescriptorUtility.GetProperty(this, "SearchName", false);
					PropertyInputCheck.CheckInputSearchName(value, PrinterInfo, InputDeviceInfo, property);
					mFileLayout.SearchName = value;
					IsChanged = true;
				}
			}
		}

		[Browsable(false)]
		public bool IsEnabledSearchName {
			get { return true; }
		}

		#endregion

		#region SearchBarcode

		[LocalizedCategory("DisplayNameLayoutCategorySearch")]
		[LocalizedDisplayName("DisplayNameLayoutSearchBarcode")]
		public virtual string SearchBarcode {
			get {
				var layoutSearchBarCode = (InputDeviceInfo != null && InputDeviceInfo.FunctionInfo.IsAvailableBarcodeSearch) ? mFileLayout.SearchBarcode : string.Empty;
				return layoutSearchBarCode;
			}
			set {
				// The new value is stored and flagged as changed before it is validated. A
				// validation failure is rethrown as a WarningException, and a value already used
				// by another layout raises SearchBarcodeDuplicationException; in both cases the
				// new value stays stored.
				if (mFileLayout.SearchBarcode != value) {
					mFileLayout.SearchBarcode = value;
					IsChanged = true;
					var property = TypeDescriptorUtility.GetProperty(this, "SearchBarcode", false);
					try {
						PropertyInputCheck.CheckInputLayoutSearchBarcode(value, PrinterInfo, InputDeviceInfo, property);
					} catch (Exception e) {
						throw new WarningException(e.Message, e);
					}
					var finder = ProjectFinder;
					if (finder != null) {
						IList<ProjectLayout> layouts = finder.GetProjectLayoutBySearchBarcode(value);
						// The lookup can return this entry itself, so it is removed before testing
						// for duplicates.
						layouts.Remove(this);
						if (layouts.Count > 0) {
							string parameterName = PropertyInputCheck.GetParameterName(property);
							string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
							throw new SearchBarcodeDuplicationException(message);
						}
					}
				}
			}
		}

		[Browsable(false)]
		public bool IsEnabledSearchBarcode {
			get { return false; } // ReadOnly でなくても変更不可。
		}

		#endregion

		#region SearchBarcodeFieldName, SearchBarcodeStartStopChar, IsEnabledSearchBarcodeStartStopChar

		[LocalizedCategory("DisplayNameLayoutCategorySearch")]
		[LocalizedDisplayName("DisplayNameLayoutSearchBarcodeFieldName")]
		[TypeConverter(typeof(SearchBarcodeFieldNameConverter))]
		public string SearchBarcodeFieldName {
			get {
				var layoutSearchBarCodeFieldName = (InputDeviceInfo != null && InputDeviceInfo.FunctionInfo.IsAvailableBarcodeSearch) ? mFileLayout.SearchBarcodeFieldName : string.Empty;
				return layoutSearchBarCodeFieldName;
			}
			// Goes through ChangeSearchBarcodeFieldName with the current value as the expected old
			// value, so the search barcode is recomputed along with the field name.
			set { ChangeSearchBarcodeFieldName(null, SearchBarcodeFieldName, value); }
		}

		[Browsable(false)]
		public bool IsEnabledSearchBarcodeFieldName {
			get {
				// The field name can only be chosen while the layout content is loaded, because
				// the field list comes from it.
				return !(LayoutReference == null);
			}
		}

		[Browsable(false)]
		public bool SearchBarcodeStartStopChar { get { bool bStartStopChar = false; return bStartStopChar; } }

		[Browsable(false)]
		public bool IsEnabledSearchBarcodeStartStopChar {
			get {
				var layout = LayoutReference;
				if (layout == null) return false;
				// Reports the barcode item's own start/stop setting; it is false when no layout is
				// loaded or the named item is not a barcode.
				var field = layout.GetItem(SearchBarcodeFieldName) as LayoutItemBarcode;
				if (field == null) return false;
				return field.StartStopChar;
			}
		}

		#endregion

		#endregion

		#region 管理分類

		#region Category

		[Browsable(false)]
		public string Category {
			get { return mFileLayout.Category; }
			set { mFileLayout.Category = value; IsChanged = true; }
		}

		[LocalizedCategory("DisplayNameLayoutCategoryCategory")]
		[LocalizedDisplayName("DisplayNameLayoutCategoryLarge")]
		[TypeConverter(typeof(CategoryNameLargeConverter))]
		public string CategoryLarge {
			get {
				var names = mFileLayout.Categories;
				if (names.Count <= 0) return string.Empty;
				return names[0];
			}
			// Pads the category list with empty strings up to the large level, and on a change
			// drops every deeper level. For example ["A","B","C"] set to "X" becomes ["X"].
			set {
				var names = mFileLayout.Categories;
				while (names.Count <= 0) names.Add(String.Empty);
				if (names[0] != value) {
					names[0] = value;
					while (names.Count > 1) names.RemoveAt(names.Count - 1);
					IsChanged = true;
				}
			}
		}

		[LocalizedCategory("DisplayNameLayoutCategoryCategory")]
		[LocalizedDisplayName("DisplayNameLayoutCategoryMiddle")]
		[TypeConverter(typeof(CategoryNameMiddleConverter))]
		public string CategoryMiddle {
			get {
				var names = mFileLayout.Categories;
				if (names.Count <= 1) return string.Empty;
				return names[1];
			}
			// The same pattern one level down: ["A","B","C"] with the middle level set to "X"
			// becomes ["A","X"].
			set {
				var names = mFileLayout.Categories;
				while (names.Count <= 1) names.Add(String.Empty);
				if (names[1] != value) {
					names[1] = value;
					while (names.Count > 2) names.RemoveAt(names.Count - 1);
					IsChanged = true;
				}
			}
		}

		[LocalizedCategory("DisplayNameLayoutCategoryCategory")]
		[LocalizedDisplayName("DisplayNameLayoutCategorySmall")]
		[TypeConverter(typeof(CategoryNameSmallConverter))]
		public string CategorySmall {
			get {
				var names = mFileLayout.Categories;
				if (names.Count <= 2) return string.Empty;
				return names[2];
			}
			// Pads up to the third level and drops any levels beyond it when the value changes.
			set {
				var names = mFileLayout.Categories;
				while (names.Count <= 2) names.Add(String.Empty);
				if (names[2] != value) {
					names[2] = value;
					while (names.Count > 3) names.RemoveAt(names.Count - 1);
					IsChanged = true;
				}
			}
		}

		#endregion

		[Browsable(false)]
		public string ContainerMaster {
			get { return mFileLayout.ContainerMaster; }
			set { mFileLayout.ContainerMaster = value; IsChanged = true; }
		}

		#endregion

		#region ファイル名

		/// <summary>レイアウトファイルの格納パスを取得する。</summary>
		[Browsable(false)]
		public string RelativeDirectoryPath {
			get { return mFileLayout.Path; }
			set {
				var path = mFileLayout.Path;
				if (path != value) {
					mFileLayout.Path = value;
					IsChanged = true;
				}
			}
		}

		#endregion

		#region 読み取り専用

		[Browsable(true)]
		[LocalizedDisplayName("DisplayNameReadOnly")]
		[TypeConverter(typeof(BoolTypeConverter))]
		public override bool ReadOnly {
			get { return base.ReadOnly; }
			set {
				base.ReadOnly = value;
			}
		}

		protected override bool InternalReadOnly {
			get {
				// Uses the loaded layout's path when there is one. A lookup that throws is treated
				// as not read-only.
				var relativePath = (mLayout == null) ? RelativePath : mLayout.RelativePath;
				if (string.IsNullOrEmpty(relativePath)) return base.InternalReadOnly;
				try {
					var projectArchive = mProjectFinder.ProjectArchive;
					var archiveFileInfo = projectArchive.GetFileInfo(relativePath);
					return archiveFileInfo.IsReadOnly;
				} catch {
					return false;
				}
			}
			set {
				// Loads the layout temporarily when needed, and sets the archive flag only for a
				// layout that has already been saved.
				var layoutReference = LayoutReference;
				try {
					var layout = GetLayout();
					if (layout.IsSaved) {
						var projectArchive = mProjectFinder.ProjectArchive;
						projectArchive.SetReadOnly(layout.RelativePath, value);
					}
				} finally {
					if (layoutReference == null) LayoutReference = null;
				}
			}
		}

		protected override bool IsInternalBelongingToOtherApp {
			get {
				// A file whose extension differs from the layout extension of this project type is
				// treated as belonging to another application.
				var relativePath = (mLayout == null) ? RelativePath : mLayout.RelativePath;
				if (string.IsNullOrEmpty(relativePath)) return base.InternalReadOnly;
				var ext = Path.GetExtension(relativePath);
				var pathUtils = PathUtils.Default;
				return !(string.Compare(ext, pathUtils.LayoutExtension(mProjectFinder.IsPresetTableProject), StringComparison.OrdinalIgnoreCase) == 0);
			}
		}

		[Browsable(false)]
		public bool IsEnabledReadOnly {
			get {
				// A missing archive counts as available, while a read-only archive file disables
				// the setting. After that the layout file must exist and must not belong to
				// another application.
				var projectArchive = mProjectFinder == null ? null : mProjectFinder.ProjectArchive;
				var archivePath = projectArchive == null ? null : projectArchive.ArchivePath;
				bool isAvailable = string.IsNullOrEmpty(archivePath) ? false : File.Exists(archivePath);
				if (isAvailable) {
					var archiveFileInfo = new FileInfo(archivePath);
					isAvailable = (archiveFileInfo.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly;
				} else {
					isAvailable = true;
				}
				if (isAvailable) isAvailable = IsFileExists;
				if (isAvailable) isAvailable = !IsBelongingToOtherApp;
				return isAvailable;
			}
		}

		[Browsable(false)]
		public bool IsFileExists {
			get {
				// Without loaded content, existence means the archive can return file information
				// for the path; with loaded content it is the layout's saved state.
				if (mLayout == null) {
					var relativePath = RelativePath;
					if (string.IsNullOrEmpty(relativePath)) return false;
					try {
						mProjectFinder.ProjectArchive.GetFileInfo(relativePath);
						return true;
					} catch {
						return false;
					}
				}
				return mLayout.IsSaved;
			}
		}

		#endregion

		[LocalizedDisplayName("DisplayNameSheetRotation")]
		[TypeConverter(typeof(SheetRotationTypesConverter))]
		public SheetRotationTypes SheetRotation {
			get {
				var layout = LayoutReference;
				// With no loaded layout this reads as no rotation, and writes are ignored.
				return (layout == null) ? SheetRotationTypes.Rotation0 : layout.Settings.SheetRotation;
			}
			set {
				var layout = LayoutReference;
				if (layout != null) layout.Settings.SheetRotation = value;
			}
		}

		#endregion

		#region ToString

		/// <summary>プロジェクト項目の文字列を返す。</summary>
		public override string ToString() {
			string text = "[" + No + "] " + Name;
			return text;
		}

		#endregion

		#region フォルダー名の集合

		/// <summary>
		/// Builds the folder path of a layout group beneath the project's default directory.
		/// </summary>
		public static string GetDefaultRelativeDirectoryPath(string projectName, string groupName) {
			string relativePath = ProjectGroup.GetDefaultDirectoryRelativePath(projectName);
			relativePath = Path.Combine(relativePath, groupName);
			return relativePath;
		}

		#endregion

		#region レイアウトデータ ファイルファイル操作

		#region 必要に応じてレイアウトを作成する。

		public Layout GetLayout() {
			if (mLayout == null) {
				// Opens the layout for editing and falls back to opening it with the final
				// argument set to true when access is denied.
				try {
					mLayout = Layout.Open(RelativePath, this, mProjectFinder, false);
				} catch (UnauthorizedAccessException) {
					mLayout = Layout.Open(RelativePath, this, mProjectFinder, true);
				}
				// A layout belonging to another application is converted to the project's printer
				// when either the printer number or the input device type differs. Both change
				// flags are then cleared so that this conversion alone is not treated as an edit.
				if (IsBelongingToOtherApp) {
					var finderDeviceInfo = ProjectFinder.DeviceInfo;
					var layoutDeviceInfo = mLayout.Settings.DeviceInfo;
					if ((finderDeviceInfo.PrinterInfo.No != layoutDeviceInfo.PrinterInfo.No) || (finderDeviceInfo.InputDeviceInfo.DeviceTypeString != layoutDeviceInfo.InputDeviceInfo.DeviceTypeString)) {
						ChangePrinter(finderDeviceInfo);
						IsChanged = false;
						mLayout.IsChanged = false;
					}
				}
			}
			return mLayout;
		}

		#endregion

		/// <summary>レイアウトファイルを保存する。</summary>
		public void Save() {
			// Only loaded content that has changed is written.
			if ((mLayout != null) && (mLayout.IsChanged)) mLayout.Save();
		}

		#region プロジェクト保存の置き換え

		/// <summary>レイアウトファイルの保存する。必要に応じてレイアウトファイルを開く。</summary>
		/// <param name="relativePath">指定するレイアウトファイルのパス。</param>
		public void SaveAs(string relativePath) {
			Layout layout;
			var layoutReference = LayoutReference;
			var orgRelativePath = RelativePath;
			// With no current path the layout is loaded so that it can be written. Otherwise only
			// an already loaded layout is used, and an unloaded one is copied inside the archive.
			if (String.IsNullOrEmpty(orgRelativePath)) {
				layout = GetLayout();
			} else {
				layout = layoutReference;
			}
			// The record's folder is updated before writing, so RelativePath already points at the
			// target folder.
			RelativeDirectoryPath = Path.GetDirectoryName(relativePath);
			var projectArchive = mProjectFinder.ProjectArchive;
			if (layout == null) {
				projectArchive.CreateFileToSaveAs(orgRelativePath, relativePath); // 作成のみで内容の取得は行わない。次回の取得時にデータが戻されるのを防ぐ。(編集中に戻す動作は適していない)
			} else {
				layout.SaveAs(relativePath); // これはレイアウトの編集中に使用される。
			}
			// Closes a layout that this call loaded itself.
			if (layoutReference == null) LayoutReference = null;
		}

		public void SaveAs(string relativePath, bool readOnly) {
			SaveAs(relativePath);
			var projectArchive = mProjectFinder.ProjectArchive;
			// Applies the read-only flag to the copy once it has been written.
			projectArchive.SetReadOnly(relativePath, readOnly);
		}

		#endregion

		public void SaveBackup(ProjectArchive projectArchive) {
			if (mLayout != null) mLayout.SaveBackup(projectArchive);
		}

		/// <summary>
		/// Loads the layout if needed, writes the backup, copies the current read-only state onto
		/// it, and closes the layout again if it was not loaded before.
		/// </summary>
		public void SaveBackupAs(ProjectArchive projectArchive, string relativePath) {
			var layoutReference = LayoutReference;
			GetLayout();
			mLayout.SaveBackupAs(projectArchive, relativePath);
			projectArchive.SetReadOnly(relativePath, InternalReadOnly);
			if (layoutReference == null) {
				if (mLayout != null) mLayout.Close();
				mLayout = null;
			}
		}

		public override void Remove() {
			// An unloaded layout is removed by deleting its archive file; a loaded one removes
			// itself and is dropped.
			if (mLayout == null) {
				var relativePath = RelativePath;
				if (!String.IsNullOrEmpty(relativePath)) mProjectFinder.ProjectArchive.RemoveFile(relativePath);
			} else {
				mLayout.Remove();
				mLayout = null;
			}
		}

		public void SetDelegate() {
			if (mLayout != null) mLayout.SetDelegateAll();
		}

		public void ClearDelegate() {
			if (mLayout != null) mLayout.ClearDelegateAll();
		}

		#endregion

		/// <summary>ヘッダ名、番号を設定する。</summary>
		public void SetLayoutNoAndName(int no, string name, bool delayed) {
			// The temporary layout skips the duplicate number check. Both values are validated
			// before anything is changed, so an invalid pair leaves the record untouched.
			var finder = ProjectFinder;
			bool isTemp = ((finder == null) ? false : ((object)this == finder.TemporaryLayout));
			var noProperty = TypeDescriptorUtility.GetProperty(this, "No", false);
			var nameProperty = TypeDescriptorUtility.GetProperty(this, "Name", false);
			if ((finder != null) && (!isTemp) && (finder.IsExistLayoutNo(no))) {
				string parameterName = PropertyInputCheck.GetParameterName(noProperty);
				string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, parameterName);
				throw new ArgumentException(message);
			}
			var printerInfo = PrinterInfo;
			var inputDeviceInfo = InputDeviceInfo;
			PropertyInputCheck.CheckInputLayoutNo(no, inputDeviceInfo, noProperty);
			PropertyInputCheck.CheckInputLayoutName(name, printerInfo, inputDeviceInfo, nameProperty);
			mFileLayout.No = no;
			ChangeFileName(null, no, name, delayed); // ファイル名の変更
			IsChanged = true;
		}

		public override void SetFileName(string name) {
			mFileLayout.Name = name;
		}

		#region レイアウトファイル名変更

		public virtual void ChangeFileName(string newRelativeDirectoryName, int newLayoutNo, string newLayoutName, bool delayed) {
			string completeLayoutName;
			// With no new number and no new name the file name is kept. Otherwise missing parts
			// come from the current values: No 7, name "Label" and a new number of 12 give
			// "#0012_Label".
			if (newLayoutNo <= 0 && newLayoutName == null) {
				completeLayoutName = null;
			} else {
				int layoutNo = (newLayoutNo <= 0) ? No : newLayoutNo;
				string layoutName = (newLayoutName == null) ? Name : newLayoutName;
				completeLayoutName = String.Format(
					CultureInfo.InvariantCulture, LayoutFileNameFormat, layoutNo, layoutName);
			}
			var pathUtils = PathUtils.Default;
			string extension = pathUtils.LayoutExtension(mProjectFinder.IsPresetTableProject);
			var layout = LayoutReference;
			// Without loaded content the archive renames the file directly; an empty path means
			// there is nothing to rename. A loaded layout performs the rename itself.
			if (layout == null) {
				var oldRelativePath = RelativePath;
				if (!String.IsNullOrEmpty(oldRelativePath)) {
					var newRelativePath = Layout.MakeRelativePath(oldRelativePath, newRelativeDirectoryName, completeLayoutName, extension);
					ProjectFinder.ProjectArchive.ChangeFileName(oldRelativePath, newRelativePath, delayed);
				}
			} else {
				layout.ChangeFileName(newRelativeDirectoryName, completeLayoutName, extension, delayed);
			}
			// The record is updated only after the rename call returns, so a cancelling exception
			// leaves the old values in place.
			if (newRelativeDirectoryName != null) RelativeDirectoryPath = newRelativeDirectoryName;
			if (newLayoutNo > 0) {mFileLayout.No = newLayoutNo; IsChanged = true;}
			if (completeLayoutName != null) {mFileLayout.Name = completeLayoutName; IsChanged = true;}
		}

		#endregion

		#region CheckError

		// レイアウト編集中に編集して失敗したものは IValueTrigger でないため、改めてチェックしてエラーの項目を確認させる。
		public IDictionary<string, string> CheckError() {
			// Works on a clone so that loading and checking leave this entry untouched. The clone
			// is registered as a fresh finder's temporary layout, the case that the number and
			// name code tests to skip duplicate checks and the project save.
			var results = new Dictionary<string, string>();
			var layout = (ProjectLayout)Clone();
			var layoutDesigner = layout.GetLayout(); // レイアウトを編集するメソッドに入っていないので取得する。
			var projectFinder = layout.ProjectFinder;
			if (projectFinder != null) {
				var finder = new ProjectItemFinder(projectFinder.Project);
				finder.TemporaryLayout = layout;
				layout.ProjectFinder = finder;
			}
			// Each field item is edited in design mode, and fields that end in an error are
			// reported by name with their message.
			foreach (var item in layoutDesigner.UserItems_Q) {
				var fieldItem = item as LayoutItemField;
				if (fieldItem != null) {
					var field = fieldItem.GetEditField(LayoutItem.EditMode.Design);
					if (field.Result == EditField.EditResultType.Error) {
						results[fieldItem.Name] = field.ErrorMessage;
					}
				}
			}
			return results;
		}

		#endregion

		#region ChangePrinter

		public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo) {
			// Loads the layout and converts its content first, then fits the search keys to the
			// new device.
			GetLayout();
			OperationMessageCollection messages = mLayout.ChangePrinter(newDeviceInfo);

			var newPrinterInfo = newDeviceInfo.PrinterInfo;
			var newInputDeviceFunctionInfo = newDeviceInfo.InputDeviceInfo.FunctionInfo;
			var encoding = newPrinterInfo.Encoding;
			// The search name is cut to the device's byte limit, or cleared when name search is
			// unsupported.
			if (newInputDeviceFunctionInfo.IsAvailableNameSearch) {
				mFileLayout.SearchName = newPrinterInfo.TrimByte(mFileLayout.SearchName, newInputDeviceFunctionInfo.SearchNameLengthMax, true);
			} else {
				mFileLayout.SearchName = String.Empty;
			}
			// A search barcode longer in bytes than the new maximum under the new printer encoding
			// is cleared together with its field name, not cut; the same happens when barcode
			// search is unsupported.
			if (newInputDeviceFunctionInfo.IsAvailableBarcodeSearch) {
				int byteCount = encoding.GetByteCount(mFileLayout.SearchBarcode);
				if (byteCount > newInputDeviceFunctionInfo.SearchBarcodeLengthMax) {
					mFileLayout.SearchBarcode = String.Empty;
					mFileLayout.SearchBarcodeFieldName = String.Empty;
				}
			} else {
				mFileLayout.SearchBarcode = String.Empty;
				mFileLayout.SearchBarcodeFieldName = String.Empty;
			}
			mLayout.RefreshLayout();
			// ChangePrinter が複数回呼ばれるとき1回目で ProjectFinder を整えてから2回目に ToString() を呼ぶと Project を参照できず、メッセージが分かり難いので、ここで設定する。
			SetMessageFileInfo(messages);
			return messages;
		}

		protected virtual void SetMessageFileInfo(OperationMessageCollection messages) {
			messages.SetFileInfo(MessageFileTypes.Layout, ToString());
		}

		#endregion

		// 適用税率を変更する。
		public void ChangeTaxRate(decimal newTaxRate, decimal newTaxRate2) {
			// Refused for read-only layouts and for layouts belonging to another application.
			if (ReadOnly || IsBelongingToOtherApp) {
				string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.UnauthorizedAccessError, RelativePath);
				throw new UnauthorizedAccessException(message);
			}
			// When the layout is not loaded, the settings are read and written in the archive file
			// directly, and the rates are written only when UsedRateType equals
			// UsedRateTypes.Layout.
			if (mLayout == null) {
				//レイアウトが開かれていなければ取得順序優先度のみチェック
				string realTimeDataStr = LayoutFile.getValueSettingsDirectly(RelativePath, ProjectFinder.ProjectArchive, "UsedRateType");
				if (realTimeDataStr.Equals(UsedRateTypes.Layout.ToString())) {	//プロジェクト/レイアウトのみ取得
					LayoutFile.ChangeSettingsDirectly(RelativePath, ProjectFinder.ProjectArchive, "TaxRate", newTaxRate);
					LayoutFile.ChangeSettingsDirectly(RelativePath, ProjectFinder.ProjectArchive, "TaxRate2", newTaxRate2);
				}
			} else {
				mLayout.ChangeTaxRate(newTaxRate, newTaxRate2);
			}

		}

		// リアルタイム印字を変更する。
		public void ChangeRealTimePrinting(bool newValue)
		{
			// Refused under the same conditions as the tax rate change; an unloaded layout is
			// changed directly in its archive file.
			if (ReadOnly || IsBelongingToOtherApp) {
				string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.UnauthorizedAccessError, RelativePath);
				throw new UnauthorizedAccessException(message);
			}
			if (mLayout == null) {
				LayoutFile.ChangeDateTimeItemDirectly(RelativePath, ProjectFinder.ProjectArchive, "RealTimeData", newValue);
			} else {
				mLayout.ChangeRealTimePrinting(newValue);
			}
		}

		#region 検索バーコードフィールド名の変更

		/// <summary>検索バーコードフィールド名の変更を行って、検索バーコードの確認を行う。</summary>
		public void ChangeSearchBarcodeFieldName(UndoTransaction undoTransaction, string oldValue, string newValue) {
			// Acts only when the caller's old value matches the stored one and actually differs
			// from the new one. The search barcode is recomputed first, and a warning from that
			// step is held back until the field name change has run, through the undo transaction
			// when one is given.
			if ((mFileLayout.SearchBarcodeFieldName == oldValue) && (oldValue != newValue)) {
				System.ComponentModel.WarningException warning = null;
				try {
					UpdateSearchBarcode(newValue, this.SearchBarcodeStartStopChar, false);
				} catch (System.ComponentModel.WarningException e) {
					warning = e;
				}
				var command = new LayoutChangeItemFieldCommand(mFileLayout, "SearchBarcodeFieldName", newValue);
				bool changed = (undoTransaction == null) ? command.Execute() : undoTransaction.ExecuteCommand(command);
				if (changed) IsChanged = true;
				if (warning != null) throw warning;
			}
		}

		#endregion

		public static string GetSearchBarcodeString(LayoutItemField searchBarcodeField, bool startStopChar) {
			EncodedString text;
			bool hasError;
			// Text fields are encoded directly, joined fields are built through the design-mode
			// join edit, and any other type or any failure gives empty text.
			var encoding = searchBarcodeField.Encoding;
			try {
				switch (searchBarcodeField.DataType) {
				case DataTypes.Text:
					text = new EncodedString(encoding);
					text.Append(searchBarcodeField.Text);
					break;
				case DataTypes.Joined:
					text = EditField.EditJoin(searchBarcodeField, searchBarcodeField.LayoutFinder, LayoutItem.EditMode.Design, 1, null, out hasError);
					break;
				default:
					text = new EncodedString(encoding);
					break;
				}
			} catch {
				text = new EncodedString(encoding);
			}
			string str;
			if (searchBarcodeField == null) {
				str = String.Empty;
			} else {
				// Fixed-length fields are padded to their length with the fill setting first.
				if (!searchBarcodeField.VariableLength) text = EditField.EditFilling(text, searchBarcodeField.Filling, searchBarcodeField.Length);
				LayoutItemBarcode searchBarcode = searchBarcodeField as LayoutItemBarcode;
				if (searchBarcode == null) {
					str = text.ToString();
				} else {
					var barcodeText = text;
					if (barcodeText.ByteCount > 0) {
						// 検索時の OCRフォントバーコード除去処理
						barcodeText = EditBarcodeOcr.PostEditBarcodeField(barcodeText, searchBarcode, false);
					}

					// Start and stop characters are removed by their encoded byte length. For
					// example "*123*" with "*" as both start and stop character becomes "123*" and
					// then "123"; Math.Max keeps the length at zero or more for short text.
					if (!startStopChar) {
						if (searchBarcode.StartStopChar) {
							if (!String.IsNullOrEmpty(searchBarcode.StartChar)) {
								int byteCount = encoding.GetByteCount(searchBarcode.StartChar);
								int length = Math.Max(barcodeText.ByteCount - byteCount, 0);
								barcodeText = barcodeText.Substring(byteCount, length);
							}
							if (!String.IsNullOrEmpty(searchBarcode.StopChar)) {
								int byteCount = encoding.GetByteCount(searchBarcode.StopChar);
								int length = Math.Max(barcodeText.ByteCount - byteCount, 0);
								barcodeText = barcodeText.Substring(0, length);
							}
						}
					}
					str = barcodeText.ToString();
				}
			}
			return str;
		}

		public void UpdateSearchBarcode(bool force) {
			UpdateSearchBarcode(SearchBarcodeFieldName, SearchBarcodeStartStopChar, force);
		}

		/// <summary>
		/// Does nothing without loaded content. A missing or non-field item, or a failure while
		/// building the string, yields an empty search barcode.
		/// </summary>
		protected void UpdateSearchBarcode(string fieldName, bool startStopChar, bool force) {
			var layout = LayoutReference;
			if (layout == null) return;
			LayoutItemField searchBarcodeField;
			if (string.IsNullOrEmpty(fieldName)) {
				searchBarcodeField = null;
			} else {
				searchBarcodeField = layout.GetItem(fieldName) as LayoutItemField;
			}
			string newSearchBarcode;
			try {
				if (searchBarcodeField == null) {
					newSearchBarcode = string.Empty;
				} else {
					newSearchBarcode = GetSearchBarcodeString(searchBarcodeField, startStopChar);
				}
			} catch {
				newSearchBarcode = string.Empty;
			}
			string storedValue;
			// With force set and an unchanged value, the stored barcode is cleared so that the
			// setter sees a change and runs its validation and duplicate check again.
			if (force && (SearchBarcode == newSearchBarcode)) {
				storedValue = mFileLayout.SearchBarcode;
				mFileLayout.SearchBarcode = string.Empty;
			} else {
				storedValue = null;
			}
			try {
				SearchBarcode = newSearchBarcode;
			} catch (System.ComponentModel.WarningException) {
				throw;
			} catch {
				if (storedValue != null) mFileLayout.SearchBarcode = storedValue;
				throw;
			}
		}

		#region プロジェクトファイルグループ関連

		public virtual void SetProjectFile(ProjectFileGroup projectFileGroup) {
			// Categories beyond the finder's depth are dropped: a limit of 2 leaves at most 3
			// entries, so Count - 1 never exceeds the limit. The record is then added to the
			// group, and its preset list is cleared.
			var limit = (ProjectFinder == null) ? int.MaxValue : ProjectFinder.CategoryRecursiveCount;
			while (limit < mFileLayout.Categories.Count - 1) mFileLayout.Categories.RemoveAt(mFileLayout.Categories.Count - 1);
			projectFileGroup.Layouts.Add(mFileLayout);
			mFileLayout.Presets.Clear();
		}

		#endregion
	}
}
