/*
 * Wraps a ProjectFileTableImportSettings and records whether the import settings were edited
 * through it. ExistingDataHandling reads from and writes to the wrapped object, and it sets
 * IsChanged only when the new value differs. IsChanged is never cleared here, so callers reset it.
 * Clone gives the copy its own clone of the wrapped settings.
 */
namespace DalleTro.Projects {
    using System;
	using DalleTro.Files;

    /// <summary>
    /// プロジェクトの取り込みに関する各種設定を格納するクラスです。
    /// </summary>
	public class ProjectTableImportSettings : MarshalByRefObject, ICloneable {

		/// <summary>
		/// ファイルの取り込みに関する情報を格納するインスタンス
		/// </summary>
        private ProjectFileTableImportSettings mFileTableImportSettings;

		/// <summary>
		/// 変更があったかどうかを格納するインスタンス
		/// </summary>
		private bool mIsChanged = false;

		/// <summary>
		/// クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="fileTableImportSettings">データベースファイルの取り込みに関する各種設定</param>
        public ProjectTableImportSettings(ProjectFileTableImportSettings fileTableImportSettings) {
            // The object is held by reference, so changes made through this class are visible to
            // whoever passed it in.
            this.mFileTableImportSettings = fileTableImportSettings;
		}

		/// <summary>
		/// ProjectTableImportSettingsを複製する
		/// </summary>
		/// <returns>コピーされた新しいオブジェクト</returns>
		public object Clone() {
			// The memberwise copy also carries over the current IsChanged value.
			ProjectTableImportSettings retInfo = (ProjectTableImportSettings)MemberwiseClone(false);
			if (this.mFileTableImportSettings != null) {
				// A null wrapped object stays null in the copy.
				retInfo.mFileTableImportSettings = (ProjectFileTableImportSettings)this.mFileTableImportSettings.Clone();
			}
			return retInfo;
		}

		/// <summary>
		/// ファイルの取り込みに関する情報を格納するインスタンス
		/// </summary>
		public ProjectFileTableImportSettings FileTableImportSettings {
			get { return this.mFileTableImportSettings; }
		}

        /// <summary>
        /// 変更有無を取得、または設定します。
        /// </summary>
        public bool IsChanged {
            get {
                return this.mIsChanged;
            }
            set {
                this.mIsChanged = value;
            }
        }

        /// <summary>
        /// 既存データとの更新方法を取得または設定します。
        /// </summary>
        public ExistingDataHandlingType ExistingDataHandling {
            get {
                return mFileTableImportSettings.ExistingDataHandling;
            }
            set {
                ExistingDataHandlingType lastExistingDataHandllingType = mFileTableImportSettings.ExistingDataHandling;
                if (lastExistingDataHandllingType != value) {
                    mFileTableImportSettings.ExistingDataHandling = value;
                    // Setting the same value again leaves the change flag as it was.
                    mIsChanged = true;
                }
            }
        }
	}
}
