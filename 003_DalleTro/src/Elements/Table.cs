using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;

using DalleTro;
using DalleTro.PrinterInfos;
using DalleTro.Finder;

namespace DalleTro.Elements
{
	#region Tableクラス
	/// <summary>
	/// 入力装置の各データの基底クラス
	/// </summary>
	[Serializable]
	public abstract class Table : MarshalByRefObject, ICloneable
	{

	#region コンストラクタ
		/// <summary>
		/// A null finder leaves the cached device info null; the DeviceInfo getter then looks it up
		/// from the loaded printer number and input device type on first read.
		/// </summary>
		public Table(ProjectItemFinder projectFinder)
		{
			DeviceInfo deviceInfo = (projectFinder == null) ? null : projectFinder.DeviceInfo;
			this.mProjectFinder = projectFinder;
			this.mDeviceInfo = deviceInfo;
		}
	#endregion

	#region 派生クラスを作る場合の参考用（ここから）

	#region テーブル固有のタブページ位置
		/// <summary>
		/// Any table that is not a StringTable is treated as always allowing master edit, so this
		/// returns true.
		/// </summary>
		public virtual bool getIsEnabledMasterEdit()
		{
			StringTable stringTable = this as StringTable;
			return (stringTable == null) ? true : stringTable.IsEnableMasterEdit;
		}
		/// <summary>
		/// Only a StringTable stores this flag; for any other table the call does nothing.
		/// </summary>
		public virtual void setIsEnabledMasterEdit(bool value)
		{
			StringTable stringTable = this as StringTable;
			if (stringTable != null)
				stringTable.IsEnableMasterEdit = value;
		}
		/// <summary>
		/// Passes the value to the StringTable method of the same name, which its name says skips
		/// the settings-enable step; other tables ignore it.
		/// </summary>
		public virtual void setIsEnableMasterEditWithoutSettingsEnable(bool value)
		{
			StringTable stringTable = this as StringTable;
			if (stringTable != null)
				stringTable.setIsEnableMasterEditWithoutSettingsEnable(value);
		}
	#endregion

	#region クローン
		/// <summary>
		/// Makes a shallow copy, so the clone shares the finder and device info references with
		/// this table. Passing false to MarshalByRefObject.MemberwiseClone gives the copy a new
		/// remoting identity instead of the original's.
		/// </summary>
		public virtual object Clone()
		{
			return (Table)this.MemberwiseClone(false);
		}
	#endregion
	#region テーブルの変更
		/// <summary>
		/// Only replaces the cached device info and returns an empty message collection. The
		/// DeviceInfo getter throws the cache away if its printer number or device type differs
		/// from LoadedPrinterNo or LoadedInputDeviceType, so those values must match newDeviceInfo
		/// for it to stay in use.
		/// </summary>
		public virtual OperationMessageCollection ChangePrinter(DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
		{
			OperationMessageCollection retValue = new OperationMessageCollection();
			this.mDeviceInfo = newDeviceInfo;
			return retValue;
		}
	#endregion
	#region ファイル関連
		/// <summary>ファイル名を変更します</summary>
		/// <param name="newFileName">新しいファイル名（nullの場合は変更しません）</param>
		/// <param name="newExtension">新しいファイル名の拡張子(nullの場合は変更しません）</param>
		/// <param name="delayed">even if file can be changed immediately, its operation is delayed until execute method that change table data is called when its value is true</param>
		public abstract void ChangeFileName(string newFileName, string newExtension, bool delayed);
		/// <summary>
		/// Keeps the directory and fills each null argument from the old path. For example,
		/// "tables\a.csv" with "b" and null gives "tables\b.csv". The extension is joined on as
		/// given, so a new one must include its leading dot.
		/// </summary>
		public static string MakeRelativePath(string oldRelativePath, string newFileName, string newExtension)
		{
			string Directory = Path.GetDirectoryName(oldRelativePath);
			string save_FileName = (newFileName == null) ? Path.GetFileNameWithoutExtension(oldRelativePath) : newFileName;
			string save_Extension = (newExtension == null) ? Path.GetExtension(oldRelativePath) : newExtension;
			return Path.Combine(Directory, save_FileName + save_Extension);
		}
	#endregion

	#region テーブル情報
		/// <summary>使用データ数の最大値を返します</summary>
		/// <returns>使用データ数の最大値、取得できないと0</returns>
		public int RecordCountMax
		{
			get
			{
				// Returns 0 when there is no input device info or no table info. Otherwise the
				// table info gives the count for the table number that is loaded.
				InputDeviceTableInfo tableInfo = (InputDeviceInfo == null)? null : InputDeviceInfo.TableInfo;
				return (tableInfo == null)? 0 : tableInfo.GetRecordCount(LoadedTableNo);
			}
		}
	#endregion

	#region 入力チェック
		/// <summary>登録Noとして使えるかどうか調べます</summary>
		public virtual void CheckRegistrationNo(string inputValue, bool allowEmpty)
		{
			// Fetches the RegistrationNo property descriptor of TableRecord and passes it to the
			// shared input check. The check also gets the loaded table number and the digit count
			// for the record number from the table info.
			System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(typeof(DalleTro.Elements.TableRecord));
            System.ComponentModel.PropertyDescriptor property = properties.Find("RegistrationNo", false);
			PropertyInputCheck.CheckInputTableRegistrationNo(inputValue, allowEmpty, LoadedTableNo, InputDeviceInfo.TableInfo.RecordNoDigit, InputDeviceInfo, property);
		}
	#endregion

    #region キーボード番号変換
        /// <summary>
        /// Maps table numbers between the two numbering schemes. With expansion, 11 to 99 gain 100
        /// and 100 becomes 80, so 25 becomes 125. Without it, anything above 100 loses 100 and 80
        /// becomes 100, so 125 becomes 25 and 80 becomes 100. Numbers 1 to 10 pass through
        /// unchanged, and 11 to 100 round-trip.
        /// </summary>
        public static int ConvertTableNumber(int tableNumber, bool isTableExpansion99)
        {
            if (isTableExpansion99)
            {
                if (tableNumber > 10 && tableNumber < 100)
                    tableNumber += 100;
                else if (tableNumber == 100)
                    tableNumber = 80;
            }
            else
            {
                if (tableNumber > 100)
                    tableNumber -= 100;
                else if (tableNumber == 80)
                    tableNumber = 100;
            }
            return tableNumber;
        }
    #endregion

	#endregion




	#region 派生クラスを作る場合の参考用（ここまで）


    #region Table最上位のプロパティー
    #region テーブル番号/プリンター
        public abstract int LoadedPrinterNo
        { get; }
        public abstract string LoadedInputDeviceType
        { get; }
        /// <summary>テーブル番号</summary>
        public abstract int LoadedTableNo
        { get; set; }
    #endregion
    #region 読み込んだファイル情報
        /// <summary>読み込んだファイルの情報</summary>
        public abstract string RelativePath
        { get; }
    #endregion
    #region データの統計情報
        /// <summary>データ数の最高値</summary>
        public abstract int MaxRecordNo
        { get; }
    #endregion
    #region 入力装置の変更
        /// <summary>入力装置情報を取得／設定します</summary>
        /// 失敗するとnullが返ります
        public InputDeviceInfo InputDeviceInfo
        {
            // Goes through the DeviceInfo getter, so the cache is checked first; returns null when
            // no device info is available.
            get
            {
                DeviceInfo deviceInfo = this.DeviceInfo;
                return (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo;
            }
            // Writes into the current DeviceInfo object rather than into this table; the value is
            // dropped when there is no device info.
            set
            {
                DeviceInfo deviceInfo = this.DeviceInfo;
                if (deviceInfo == null)
                    return;
                deviceInfo.InputDeviceInfo = value;
            }
        }
    #endregion
    #endregion
    #region Tableの全操作可能プロパティー
    #region 更新フラグ（テーブルのみ）
        /// <summary>テーブルが変更されたかどうか示す値を取得／設定します</summary>
        public abstract bool IsChanged
        { get; set; }
        /// <summary>プロジェクトを取得／設定します</summary>
        public virtual ProjectItemFinder ProjectFinder
        {
            get { return this.mProjectFinder; }
            set { this.mProjectFinder = value; }
        }
        /// <summary>
        /// The finder is not serialized, so after deserialization it is null until ProjectFinder is
        /// set again.
        /// </summary>
        [NonSerialized]
        private ProjectItemFinder mProjectFinder = null;
    #endregion
    #region getMaxLength
        /// <summary>値の最大長を返します</summary>
        public abstract int GetMaxLength(int dataColumnIndex);
    #endregion
    #region その他
        /// <summary>マクロではタグを除いた値を取得し、その他ではマクロ単発をそのまま取得する</summary>
        public abstract string GetRegistrationData(int tableNo, int registrationNo);
    #endregion
    #endregion
    #region Tableのtableデータベース操作
        /// <summary>編集中のテーブルを閉じます</summary>
        public abstract void Close();
        /// <summary>編集中のテーブルを保存します</summary>
        /// <param name="tableName">テーブル名</param>
        public abstract void Save(string tableName);
        /// <summary>編集中のテーブルを指定したテーブル名で保存します</summary>
        /// <param name="relativePath">プロジェクトの相対パス</param>
        /// <param name="tableName">テーブル名</param>
        public abstract void SaveAs(string relativePath, string tableName);
        /// <summary>編集中のテーブルのファイルデータを返します</summary>
        public abstract byte[] GetFileData(string tableName);
    #endregion
    #region Tableのtableファイル操作
        /// <summary>ファイルを削除します</summary>
        public abstract void Remove();
    #endregion
    #region Tableのメソッド
        /// <summary>現在のテーブルの全データで登録Noがかぶっているものがあるか調べます</summary>
        public abstract int CheckDuplicateRegisterNo();
    #endregion
    #region Table辞書的なメソッド（指定したフォーマットの指定した文字コードの）
        /// <summary>CSVレコード（カンマで区切ったテキスト）で情報を返します</summary>
        public abstract IList<string[]> GetCommandCsvFormatData(string tableName, bool checkError, char returnCode, out int recordCount);
        /// <summary>固定長レコードで情報を返します</summary>
        public abstract IList<string[]> GetCommandFixedFormatData(string tableName, bool checkError, char returnCode, out int recordCount);
        /// <summary>TAB区切りレコードで情報を返します</summary>
        public abstract IList<string[]> GetCommandTabDelimitedFormatData(string tableName, bool checkError, char returnCode, out int recordCount);
        /// <summary>XMLデータを返します</summary>
        public abstract string GetCommandXmlFormatData(int tableNo, string tableName, int registrationNoLength, bool isEnableMasterEdit, bool checkError, char returnCode, out int recordCount);
        /// <summary>エクスポートのファイルを取得</summary>
        public abstract IList<string[]> GetExportFormatData(Encoding encoding);
    #endregion


    #region プロパティ
		/// <summary>
		/// テーブルのプリンター情報を取得します
		/// </summary>
		/// <returns>プリンター情報</returns>
		public DeviceInfo DeviceInfo
		{
			// Reads the loaded printer number and device type first, so a cached value is checked
			// against the table's current state on every access.
			get
			{
				int printerNo = this.LoadedPrinterNo;
				string inputDeviceType = this.LoadedInputDeviceType;

				// A stale cache, one that was made for another printer or device type, is cleared
				// so that it is looked up again below.
				if (mDeviceInfo != null)
					if (mDeviceInfo.PrinterInfo.No != printerNo || mDeviceInfo.InputDeviceInfo.DeviceTypeString != inputDeviceType)
						this.mDeviceInfo = null;
				if (mDeviceInfo == null)
					this.mDeviceInfo = DeviceInfo.GetDeviceInfo(printerNo, inputDeviceType);

				return mDeviceInfo;
			}
		}
		/// <summary>
		/// The device info is not serialized either; after deserialization the getter rebuilds it
		/// from the loaded printer number and device type.
		/// </summary>
		[NonSerialized]
		private DeviceInfo mDeviceInfo = null;

		/// <summary>テーブルのプリンター情報を取得します（失敗するとnullが返ります）</summary>
		public PrinterInfo PrinterInfo
		{
			// Returns null when no device info is available; otherwise returns the printer part of
			// it.
			get { DeviceInfo deviceInfo = this.DeviceInfo; return (deviceInfo == null) ? null : deviceInfo.PrinterInfo; }
		}


    #endregion
    #endregion
	}
	#endregion
}
