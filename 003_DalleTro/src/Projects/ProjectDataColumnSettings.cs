/*
 * Holds per-column settings for merge data, a wrap flag and a width keyed by column name, on top
 * of a list of ProjectFileDataColumnSetting entries. The list given to the constructor is stored
 * as is, so the caller and this object share it and changes made here show in the caller's list.
 * Getters search the list by name and fall back to false or 0; setters update the first entry with
 * that name or append a new one, raising IsChanged only on a real change. Clone copies the list
 * entry by entry so the copy can be edited on its own.
 */
namespace DalleTro.Projects {

	/// <summary>
	/// プロジェクトのデータ列の設定
	/// </summary>
	/// <remarks>
	/// 差し込みデータの列の設定を扱う
	/// </remarks>
	public class ProjectDataColumnSettings : System.MarshalByRefObject, System.ICloneable {

		/// <summary>
		/// 差し込みデータの列ごとの設定
		/// </summary>
		/// <remarks>
		/// XMLファイルに書き出す時を
		/// 考慮して、シリアライズ可能な
		/// リストにしている
		/// </remarks>
		private System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting> mFileDataColumnSettings;

		/// <summary>
		/// プロジェクトの設定にある差し込みデータの設定が変更されているか示す値を取得または設定
		/// </summary>
		/// <remarks>
		/// 取得した値や、設定した値は、
		/// 変更が確認された時に、true
		/// </remarks>
		private bool mIsChanged;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileDataColumnSettings">差し込みデータの列ごとの設定</param>
		public ProjectDataColumnSettings(System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting> fileDataColumnSettings) {
			// Null is accepted: getters then return defaults, and the first setter call creates a
			// list.
			this.mFileDataColumnSettings = fileDataColumnSettings;
		}

		/// <summary>
		/// 複製を作成する。
		/// </summary>
		/// <remarks>
		/// MemberwiseCloneは、浅いので、
		/// リストで一部は別途で新規に
		/// 目的のリストを作っている
		/// </remarks>
		/// <returns>複製</returns>
		public object Clone() {
			//MemberwiseCloneは浅いので、
			//一部は別途作る
			ProjectDataColumnSettings result = (ProjectDataColumnSettings)this.MemberwiseClone(false);

			//差し込みデータの列ごとの設定がある場合
			if (this.mFileDataColumnSettings != null) {
				// A fresh list with each entry cloned; when the source list is null, the copy
				// keeps the null that MemberwiseClone carried over. IsChanged is copied as is.
				result.mFileDataColumnSettings = new System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting>();
				// Null entries stay null in their positions, so the copy has the same count and
				// order as the source.
				foreach (DalleTro.Files.ProjectFileDataColumnSetting fileDataColumnSetting in this.mFileDataColumnSettings) {
					//設定が空の場合
					if (fileDataColumnSetting == null) {
						//差し込みデータの列ごとの設定に空を足す
						result.mFileDataColumnSettings.Add(null);
					} else {
						//差し込みデータの列ごとの設定に複製を足す
						result.mFileDataColumnSettings.Add((DalleTro.Files.ProjectFileDataColumnSetting)fileDataColumnSetting.Clone());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 差し込みデータの列ごとの設定を取得
		/// </summary>
		public System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting> FileDataColumnSettings {
			get { return this.mFileDataColumnSettings; }
		}

		/// <summary>
		/// プロジェクトの設定にある差し込みデータの設定が変更されているか示す値を取得または設定
		/// </summary>
		public bool IsChanged {
			get { return this.mIsChanged; }
			set { this.mIsChanged = value; }
		}

		/// <summary>
		/// 列の名前から、列の折り返し設定を取得する
		/// </summary>
		/// <param name="name">列の名前</param>
		/// <returns>列の折り返し設定</returns>
		public bool GetDataColumnWrapMode(string name) {
			bool result = false;
			//差し込みデータのカラムの設定がある場合
			if (this.mFileDataColumnSettings != null) {
				// Linear search using ordinal, case-sensitive string equality; only the first
				// matching entry counts.
				foreach (DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting in this.mFileDataColumnSettings) {
					//カラムの名前が一致する場合
					if (dataColumnSetting.Name == name) {
						result = dataColumnSetting.WrapMode;
						break;
					}
				}
			}
			// false when the list is null, empty or has no column of that name.
			return result;
		}

		/// <summary>
		/// 列の名前から、列の折り返し設定を設定する
		/// </summary>
		/// <param name="name">列の名前</param>
		/// <param name="value">列の折り返し設定</param>
		public void SetDataColumnWrapMode(string name, bool value) {
			//差し込みデータのカラムの設定が空の場合
			if (this.mFileDataColumnSettings == null) {
				this.mFileDataColumnSettings = new System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting>();
			}
			// Only the first entry with the name is updated; a later entry with the same name
			// keeps its old value.
			bool dataColumnFound = false;
			//差し込みデータのカラムの設定で
			foreach (DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting in this.mFileDataColumnSettings) {
				//カラムの名前が一致する場合
				if (dataColumnSetting.Name == name) {
					//値と違う場合
					if (dataColumnSetting.WrapMode != value) {
						//値を設定する
						dataColumnSetting.WrapMode = value;
						// Setting the same value again leaves IsChanged as it was, so it turns
						// true only on a real change; this class never sets it back to false.
						this.IsChanged = true;
					}
					dataColumnFound = true;
					break;
				}
			}
			//カラムの設定が見つからない場合
			if (!dataColumnFound) {
				//新規に
				DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting = new DalleTro.Files.ProjectFileDataColumnSetting();
				//カラムの名前を設定する
				dataColumnSetting.Name = name;
				//値を設定する
				dataColumnSetting.WrapMode = value;
				// For example, SetDataColumnWrapMode with the name Price and true, on an empty
				// list, appends one entry named Price with WrapMode true and marks the settings
				// changed.
				this.mFileDataColumnSettings.Add(dataColumnSetting);
				this.IsChanged = true;
			}
		}
		/// <summary>
		/// 列の名前から、列の幅を取得する
		/// </summary>
		/// <param name="name">列の名前</param>
		/// <returns>列の幅</returns>
		public int GetDataColumnWidth(string name) {
			int result = 0;
			//差し込みデータのカラムの設定がある場合
			if (this.mFileDataColumnSettings != null) {
				foreach (DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting in this.mFileDataColumnSettings) {
					//カラムの名前が一致する場合
					if (dataColumnSetting.Name == name) {
						result = dataColumnSetting.Width;
						break;
					}
				}
			}
			// 0 when nothing matches, which callers can't tell apart from a stored width of 0.
			return result;
		}

		/// <summary>
		/// 列の名前から、列の幅を設定する
		/// </summary>
		/// <param name="name">列の名前</param>
		/// <param name="value">列の幅</param>
		public void SetDataColumnWidth(string name, int value) {
			//差し込みデータのカラムの設定が空の場合
			if (this.mFileDataColumnSettings == null) {
				this.mFileDataColumnSettings = new System.Collections.Generic.List<DalleTro.Files.ProjectFileDataColumnSetting>();
			}
			bool dataColumnFound = false;
			//差し込みデータのカラムの設定で
			foreach (DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting in this.mFileDataColumnSettings) {
				//カラムの名前が一致する場合
				if (dataColumnSetting.Name == name) {
					//値と違う場合
					if (dataColumnSetting.Width != value) {
						//値を設定する
						dataColumnSetting.Width = value;
						this.IsChanged = true;
					}
					dataColumnFound = true;
					break;
				}
			}
			//カラムの設定が見つからない場合
			if (!dataColumnFound) {
				//新規に
				DalleTro.Files.ProjectFileDataColumnSetting dataColumnSetting = new DalleTro.Files.ProjectFileDataColumnSetting();
				//カラムの名前を設定する
				dataColumnSetting.Name = name;
				//値を設定する
				dataColumnSetting.Width = value;
				// A second call with the same name and width then finds this entry and changes
				// nothing.
				this.mFileDataColumnSettings.Add(dataColumnSetting);
				this.IsChanged = true;
			}
		}
	}
}
