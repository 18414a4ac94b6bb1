/*
 * Edits the smart-display setting of a layout input. Its data lives in a
 * LayoutFileInputSmartDisplay, and it reaches the rest of the layout through a LayoutItemFinder.
 * Each change made through FieldName or DisplayMode opens an undo transaction, runs change
 * commands through SetFieldValue, and commits in a finally block; without a finder or undo manager
 * the commands run directly. Display modes are the standard values of the DisplayMode property's
 * type converter, and both the FieldName setter and CheckAll hold DisplayMode to that list. The
 * finder and the change flag are not serialized, so after deserialization LayoutFinder is null
 * until it is set again.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

using DalleTro.Language;

#endregion

namespace DalleTro.Elements
{
	
	#region LayoutInputSmartDisplay Class
	
	[Serializable]
	public class LayoutInputSmartDisplay : MarshalByRefObject, ICloneable
	{

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of LayoutInputSmartDisplay.
		/// </summary>
		public LayoutInputSmartDisplay(LayoutItemFinder layoutFinder)
		{
			mLayoutFinder = layoutFinder;
			mLayoutFileInputSmartDisplay = new LayoutFileInputSmartDisplay();
			mIsChanged = false;
		}

		/// <summary>
		/// Initializes a new instance of LayoutInputSmartDisplay.
		/// </summary>
		public LayoutInputSmartDisplay(LayoutItemFinder layoutFinder, LayoutFileInputSmartDisplay fileInputSmartDisplay)
		{
			mLayoutFinder = layoutFinder;
			// The given file object is used as is, so edits through this instance change it.
			mLayoutFileInputSmartDisplay = fileInputSmartDisplay;
			mIsChanged = false;
		}
		
		#endregion

		#region ICloneable メンバ
		
		public object Clone()
		{
			// MemberwiseClone(false) gives the clone its own remoting identity. The finder and
			// flags are copied as field values, while the file data is replaced below by its own
			// Clone, so the copy does not hold the original's file object.
			LayoutInputSmartDisplay result = (LayoutInputSmartDisplay)MemberwiseClone(false);

			// .. レイアウトファイルの格納領域はコピーしておく ..
			if (mLayoutFileInputSmartDisplay != null)
			{
				result.mLayoutFileInputSmartDisplay = (LayoutFileInputSmartDisplay)mLayoutFileInputSmartDisplay.Clone();
			}

			return result;
		}
		#endregion
		
		#region Property
		
		/// <summary>
		/// ファインダを取得/設定します。
		/// </summary>
		public LayoutItemFinder LayoutFinder
		{
			get {return mLayoutFinder;}
			set {mLayoutFinder = value;}
		}

		/// <summary>
		/// プリンタ情報を取得します。
		/// </summary>
		public PrinterInfo PrinterInfo
		{
			get
			{
				PrinterInfo result;
				
				if (mLayoutFinder == null)
				{
					result = null;
				}
				else
				{
					result = mLayoutFinder.Settings.PrinterInfo;
				}

				return result;
			}
		}

		/// <summary>
		/// 入力デバイス情報を取得します。
		/// </summary>
		public InputDeviceInfo InputDeviceInfo
		{
			get
			{
				InputDeviceInfo result;
				
				if (mLayoutFinder == null)
				{
					result = null;
				}
				else
				{
					result = mLayoutFinder.Settings.InputDeviceInfo;
				}

				return result;
			}
		}
		
		public string FieldName
		{
			get
			{
				// .. 表示用データ情報名を設定してください ..
				string result = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mLayoutFileInputSmartDisplay.FieldName, mLayoutFinder);
				// Without a finder, the converted name is returned unfiltered. With a finder, it
				// is returned only when it names a field that may be shown: a scan-data-set field
				// must be referred to and any other field must allow display. Anything else,
				// including a missing item, gives an empty string.
				if (mLayoutFinder != null)
				{
					// .. 指定したデータ情報はすでに存在していますか? ..
					bool isLayoutField;
					LayoutItem layoutItemState = mLayoutFinder.GetLayoutItem(result);
					if (layoutItemState is LayoutItemField)
					{
						if (layoutItemState is LayoutItemScanDataSetField)
						{
							isLayoutField = ((LayoutItemScanDataSetField)layoutItemState).IsReferredTo;
						}
						else
						{
							isLayoutField = ((LayoutItemField)layoutItemState).IsAllowDisplay;
						}
					}
					else
					{
						isLayoutField = false;
					}

					// .. データ情報がないときは "なし" を返します ..
					if (!isLayoutField)
					{
						result = string.Empty;
					}
				}

				return result;
			}
			set
			{
				// .. 付加データ情報名を設定してください ..
				string fileName = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(value, mLayoutFinder);
				// Compared on the file-side name, so setting the field that is already stored does
				// nothing and opens no transaction.
				if (mLayoutFileInputSmartDisplay.FieldName != fileName)
				{
					// .. 変更します ..
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					string propertyName = "FieldName";
					try
					{
						// .. 付加データ情報を変更します ..
						SetFieldValue(
							undoTransaction,
							mLayoutFileInputSmartDisplay,
							propertyName,
							fileName);

						// .. 使用できない表示方法に設定しているときはチェックをする ..
						DisplayModeTypes oldValue = DisplayMode;
						// Read after FieldName has changed, so the supported list reflects the new
						// field. The current mode is kept if it is supported; otherwise the first
						// supported mode is taken, and DontCare is used if none are supported. For
						// example, supported {A, B} with current C gives A.
						DisplayModeTypes[] validValues = SupportedDisplayModes;

						DisplayModeTypes newValue;
						if (validValues.Length <= 0)
						{
							newValue = DisplayModeTypes.DontCare;
						}
						else
						{
							bool isValidDisplayMode = false;
							foreach (DisplayModeTypes validValue in validValues)
							{
								if (oldValue == validValue)
								{
									isValidDisplayMode = true;
									break;
								}
							}

							if (isValidDisplayMode)
							{
								newValue = oldValue;
							}
							else
							{
								newValue = validValues[0];
							}
						}

						SetFieldValue(
							undoTransaction,
							mLayoutFileInputSmartDisplay,
							"DisplayMode",
							newValue);
					}
					finally
					{
						// Committed in finally under the name FieldName, so the transaction is
						// finished even if a command throws; both changes share this one
						// transaction.
						CommitTransaction(
							undoTransaction, propertyName);
					}
				}
			}
		}
		
		public DisplayModeTypes DisplayMode
		{
			get
			{
				return mLayoutFileInputSmartDisplay.DisplayMode;
			}
			set
			{
				// .. 付加データ情報表示方法を設定してください ..
				if (mLayoutFileInputSmartDisplay.DisplayMode != value)
				{
					// .. 変更します ..
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					string propertyName = "DisplayMode";
					try
					{
						// .. 付加データ情報表示方法を変更します ..
						SetFieldValue(
							undoTransaction,
							mLayoutFileInputSmartDisplay,
							propertyName,
							value);
					}
					finally
					{
						CommitTransaction(
							undoTransaction, propertyName);
					}
				}
			}
		}

		/// <summary>
		/// サポートする表示方法を取得します。
		/// </summary>
		public DisplayModeTypes[] SupportedDisplayModes
		{
			get
			{
				List<DisplayModeTypes> modeList = new List<DisplayModeTypes>();

				TypeConverter converter;
				// A missing descriptor, a missing converter, or no standard values each lead to an
				// empty array, never null; values that are not DisplayModeTypes are skipped.
				PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(this, "DisplayMode", false);
				if (propertyDescriptor == null)
				{
					converter = null;
				}
				else
				{
					converter = propertyDescriptor.Converter;
				}

				ICollection validValues;
				if (converter == null)
				{
					validValues = null;
				}
				else
				{
					TypeDescriptorContext context = new TypeDescriptorContext(null, this, propertyDescriptor);

					bool result = converter.GetStandardValuesSupported(context);
					if (result)
					{
						validValues = converter.GetStandardValues(context);
					}
					else
					{
						validValues = null;
					}
				}

				// ..コンバーターを作成できないときは空配列を返します ..
				if (validValues != null)
				{
					foreach (object validValue in validValues)
					{
						if (validValue is DisplayModeTypes)
						{
							modeList.Add((DisplayModeTypes)validValue);
						}
					}
				}

				return modeList.ToArray();
			}
        }

		/// <summary>
		/// Gets or sets a flag value that the vaule was changed.
		/// </summary>
		public bool IsChanged
		{
			// Set to true by SetFieldValue and ChangeReferenceFieldName when a command succeeds;
			// within this class only construction and this setter make it false.
			get {return mIsChanged;}
			set {mIsChanged = value;}
		}

		#endregion

		#region Method

		/// <summary>
		/// トランザクション処理を開始します。
		/// </summary>
		/// <returns>実施した UNDO トランザクションへの参照</returns>
		/// <exception cref="System.ObjectDisposedException">本オブジェクトまたは UNDO マネージャが解放されている</exception>
		protected LayoutInputUndoTransaction StartTransaction()
		{
			// Returns null when there is no finder or undo manager; SetFieldValue and
			// CommitTransaction both handle that null.
			LayoutUndoManager undoManager = LayoutFinder == null ? null : LayoutFinder.UndoManager;
			LayoutInputUndoTransaction result = undoManager == null ? null : undoManager.StartInputTransaction();

			return result;
		}

		/// <summary>
		/// トランザクション処理を完了します。
		/// </summary>
		/// <param name="undoTransaction">完了するトランザクションインスタンスへの参照</param>
		/// <param name="propertyName">変更したプロパティ名</param>
		/// <exception cref="System.ArgumentException">指定したトランザクションに対応するトランザクションが存在しない</exception>
		/// <exception cref="System.ObjectDisposedException">本オブジェクトまたは　UNDO マネージャが解放されている</exception>
		protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, string propertyName)
		{
			if (undoTransaction == null)
			{
				return;
			}

			// The selected object and property name are recorded on the transaction even when no
			// undo manager is left to commit it.
			undoTransaction.SelectedObject = this;
			undoTransaction.PropertyName = propertyName;

			if (LayoutFinder == null)
			{
				return;
			}

			LayoutUndoManager undoManager = LayoutFinder.UndoManager;
			if (undoManager == null)
			{
				return;
			}

			undoManager.CommitTransaction(undoTransaction);
		}

		/// <summary>
		/// フィールドの値を設定します。
		/// </summary>
		/// <param name="undoTransaction">実行するトランザクションへの参照</param>
		/// <param name="target">フィールド値を変更するオブジェクトへの参照</param>
		/// <param name="fieldName">フィールド名への参照</param>
		/// <param name="value">変更しているフィールドの値への参照</param>
		/// <exception cref="System.ArgumentNullException">target null 参照</exception>
		/// <exception cref="System.ArgumentException">未定義の fieldName,保護メンバの fiedName</exception>
		/// <exception cref="System.ObjectDisposedException">本オブジェクトが解放されている</exception>
		protected void SetFieldValue(LayoutInputUndoTransaction undoTransaction, object target, string fieldName, object value)
		{
			bool result;
			LayoutInputChangeItemFieldCommand undoCommand = new LayoutInputChangeItemFieldCommand(target, fieldName, value);
			if (undoTransaction == null)
			{
				// With no transaction, the command runs at once and is not recorded for undo.
				result = undoCommand.Execute();
			}
			else
			{
				result = undoTransaction.ExecuteCommand(undoCommand);
			}

			// Only a command that reports success marks the object as changed.
			if (result)
			{
				mIsChanged = true;
			}
		}

		/// <summary>
		/// レイアウトファイルにオブジェクトを格納します。
		/// </summary>
		/// <param name="layoutFileInput">格納先のレイアウトファイルオブジェクトへの参照</param>
		/// <exception cref="System.ArgumentNullException">layoutFile に null 参照</exception>
		/// <exception cref="System.ObjectDisposedException">本オブジェクトが解放されている</exception>
		public void SetLayoutFile(LayoutFileInput layoutFileInput)
		{
			// Adds this object's file data to the layout file's Items; a null layoutFileInput
			// throws.
			layoutFileInput.Items.Add(mLayoutFileInputSmartDisplay);
		}

		/// <summary>
		/// データ情報一覧を取得します。
		/// </summary>
		/// <returns>データ情報列挙子への参照</returns>
		public IList<LayoutItemField> GetDataSourceFields()
		{
			List<LayoutItemField> result = new List<LayoutItemField>();

			// .. 表示用データ情報名を設定してください ..
			LayoutItemField smartDisplayField = mLayoutFinder == null ? null : mLayoutFinder.GetLayoutItem(FieldName) as LayoutItemField;
			// The result is empty when there is no finder or FieldName does not resolve to a
			// field, including when the getter has hidden it as an empty string. Otherwise the
			// selected field comes first, followed by its data-source fields, each added once as
			// judged by List.Contains.
			if (smartDisplayField != null)
			{
				// .. 選択されているデータ情報にデータ列のデータ情報一覧を加えます ..
				result.Add(smartDisplayField);

				IList<LayoutItemField> fieldList = smartDisplayField.GetDataSourceFields();
				foreach (LayoutItemField layoutField in fieldList)
				{
					// .. 重複でなければ格納します ..
					if (!result.Contains(layoutField))
					{
						result.Add(layoutField);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// プリンタを変更します。
		/// </summary>
		/// <param name="newDeviceInfo">新たなプリンタ情報への参照</param>
		public void ChangePrinter(DeviceInfo newDeviceInfo)
		{
		}

		/// <summary>
		/// スマート表示項目オブジェクトを直接表示オブジェクトに変換します。
		/// </summary>
		/// <returns>直接表示オブジェクトへの参照</returns>
		public LayoutInputDisplay ConvertToInputDisplay(DeviceInfo newDeviceInfo)
		{
			// FieldName is the filtered display name; when the lookup finds no field, null is
			// returned.
			string fieldName = FieldName;
			LayoutItemField targetField = mLayoutFinder.GetLayoutItem(fieldName) as LayoutItemField;
			if (targetField == null)
			{
				return null;
			}

			LayoutInputDisplay result = new LayoutInputDisplay(mLayoutFinder);

			// .. スマート表示の表示行をすべて活かします ..
			int lineCount = newDeviceInfo.InputDeviceInfo.LcdInfo.LcdRowCount;
			// A device with zero LCD rows yields null.
			if (lineCount == 0)
			{
				return null;
			}

			for (int index = 0; index < lineCount; index++)
			{
				result.AddInputDispLine(index);
			}

			// .. 最初行に値を設定します ..
			LayoutInputDisplayLine inputDisplayLine = result.Lines[0];

			// .. データ情報を表示するように設定 ..
			inputDisplayLine.FieldName = fieldName;

			// .. 開始位置 ..
			inputDisplayLine.StartPos = 1;

			// .. 有効桁数 ..
			inputDisplayLine.Count = targetField.FieldLength;

			// .. 埋込 ..
			inputDisplayLine.Filling = FillingTypes.NotFill;

			return result;
		}

		/// <summary>
		/// 指定したフィールドが表示フィールドか判定できます。
		/// </summary>
		/// <param name="field">検査するフィールドへの参照</param>
		/// <returns>指定したフィールドが表示フィールドか</returns>
		public bool IsDisplayField(LayoutItemField field)
		{
			// Compares file-side names, so the result is not affected by the display filtering in
			// the FieldName getter.
			bool result = (mLayoutFileInputSmartDisplay.FieldName == field.FileFieldName);

			return result;
		}
		
		#endregion

		#region View

		/// <summary>
		/// レイアウトファイルの記述すべてを確認し、問題がある場合は例外を返します。
		/// </summary>
		/// <exception cref="ArgumentException">レイアウトファイルは無効です。</exception>
		public void CheckAll()
		{
			// .. 付加データ情報名を検査します ..
			string fieldName = FieldName;
			// An empty name also results when the stored field exists but is not displayable,
			// because the getter filters it out.
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentException(
					ErrorMessage.SmartDisplayFieldNotSelected,
					"FieldName");
			}

			// .. サポートしていない表示方法に設定しているとき ..
			DisplayModeTypes currentDisplayMode = DisplayMode;
			DisplayModeTypes[] validDisplayModes = SupportedDisplayModes;
				
			// With no supported modes, only DontCare passes. With supported modes, DontCare is
			// always accepted and any other mode must be in the list.
			if (validDisplayModes.Length <= 0)
			{
				if (currentDisplayMode != DisplayModeTypes.DontCare)
				{
					throw new ArgumentException(
						ErrorMessage.DisplayModeInvalid,
						"DisplayMode");
				}
			}
			else if (currentDisplayMode != DisplayModeTypes.DontCare)
			{
				bool isValidDisplayMode = false;
				foreach (DisplayModeTypes validDisplayMode in validDisplayModes)
				{
					if (currentDisplayMode == validDisplayMode)
					{
						isValidDisplayMode = true;
						break;
					}
				}

				if (!isValidDisplayMode)
				{
					throw new ArgumentException(
						ErrorMessage.DisplayModeInvalid,
						"DisplayMode");
				}
			}
		}
		
		#endregion

		#region 関数

		/// <summary>
		/// 変更参照記述変更を処理します。
		/// </summary>
		/// <param name="undoTransaction">UNDO トランザクションオブジェクトへの参照</param>
		/// <param name="oldValue">旧フィールド名</param>
		/// <param name="newValue">新フィールド名</param>
		public void ChangeReferenceFieldName(UndoTransaction undoTransaction, string oldValue, string newValue)
		{
			// Matches the raw file-side name and rewrites it only when it equals oldValue. The
			// command runs in the caller's transaction, or directly when that is null, and marks
			// the object changed on success.
			if (mLayoutFileInputSmartDisplay.FieldName == oldValue)
			{
				bool result;
				LayoutChangeItemFieldCommand undoCommand = new LayoutChangeItemFieldCommand(mLayoutFileInputSmartDisplay, "FieldName", newValue);
				if (undoTransaction == null)
				{
					result = undoCommand.Execute();
				}
				else
				{
					result = undoTransaction.ExecuteCommand(undoCommand);
				}

				if (result)
				{
					mIsChanged = true;
				}
			}
		}

		#endregion

		#region Private Member
		
		/// <summary>
		/// The only serialized state; the finder and change flag below are NonSerialized and come
		/// back as null and false after deserialization.
		/// </summary>
		private LayoutFileInputSmartDisplay mLayoutFileInputSmartDisplay;
		[NonSerialized]
		private LayoutItemFinder mLayoutFinder;

		[NonSerialized]
		private bool mIsChanged;
        
		#endregion

	}
	
	#endregion
	
}
