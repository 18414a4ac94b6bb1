/*
 * Wraps a layout file's input display settings so that each change made through the properties is
 * recorded as an undoable command and marks the object as changed. Each setter compares the new
 * value, opens an input transaction from the finder's undo manager, applies the change through
 * SetFieldValue and commits in a finally block. The finder also supplies printer and input device
 * information. The supported values for each display format come from the type converter of the
 * matching property. CheckAll validates the current formats against those lists, and SetLayoutFile
 * hands the wrapped settings to a layout file.
 */
namespace DalleTro.Elements
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Collections.Generic;
	
	using DalleTro.Files;
	using DalleTro.Finder;
	using DalleTro.Language;
	using DalleTro.PrinterInfos;
	using DalleTro.Undo;

	/// <summary>
	/// レイアウト入力表示の処理を実行するクラスです。
	/// </summary>
	[Serializable()]
	public class LayoutInputDisplayOption : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// レイアウトファイルの入力表示オプション。
		/// </summary>
		private LayoutFileInputDisplayOption mLayoutFileInputDisplayOption;

		/// <summary>
		/// 検索クラスの参照。
		/// </summary>
		[NonSerialized()]
		private LayoutItemFinder mLayoutFinder;

		/// <summary>
		/// 更新フラグ。
		/// </summary>
		[NonSerialized()]
		private bool mIsChanged;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="layoutFinder">レイアウトアイテムファインダ</param>
		public LayoutInputDisplayOption(LayoutItemFinder layoutFinder)
		{
			// Starts from a fresh option object whose three formats are Preview and whose two
			// movie flags are false, so a new instance begins unchanged.
			mLayoutFinder = layoutFinder;
			mLayoutFileInputDisplayOption = new LayoutFileInputDisplayOption();
			mIsChanged = false;
		}

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="layoutFinder">レイアウトアイテムファインダ</param>
		/// <param name="fileInputDisplayOption">レイアウトファイル入力表示</param>
		public LayoutInputDisplayOption(LayoutItemFinder layoutFinder, LayoutFileInputDisplayOption fileInputDisplayOption)
		{
			// Keeps the given instance itself, not a copy, so changes made here also appear to any
			// other holder of it; a null argument makes the property getters and setters throw.
			mLayoutFinder = layoutFinder;
			mLayoutFileInputDisplayOption = fileInputDisplayOption;
			mIsChanged = false;
		}

		/// <summary>
		/// 値の複製
		/// </summary>
		/// <returns>値の複製を返します</returns>
		public object Clone()
		{
			LayoutInputDisplayOption layoutInputDisplayOption;
			// The copy keeps the same finder and change flag; the block below gives it its own
			// option object, so setting a value on the clone does not alter this one.
			layoutInputDisplayOption =  (LayoutInputDisplayOption) this.MemberwiseClone(false);

			if (this.mLayoutFileInputDisplayOption != null)
			{
				layoutInputDisplayOption.mLayoutFileInputDisplayOption = (LayoutFileInputDisplayOption) this.mLayoutFileInputDisplayOption.Clone();
			}

			return layoutInputDisplayOption;
		}
	
		/// <summary>
		/// 検索クラスです。
		/// </summary>
		public LayoutItemFinder LayoutFinder
		{
			get
			{
				return this.mLayoutFinder;
			}
			set
			{
				this.mLayoutFinder = value;
			}
		}

		/// <summary>
		/// プリンタ情報を取得します。
		/// </summary>
		public PrinterInfo PrinterInfo
		{
			get
			{
				// Null when no finder is attached, which includes the state after deserialization
				// because the finder field is not serialized.
				return this.mLayoutFinder == null ? null : this.mLayoutFinder.Settings.PrinterInfo;
			}
		}

		/// <summary>
		/// 入力装置情報を取得します。
		/// </summary>
		public InputDeviceInfo InputDeviceInfo
		{
			get
			{
				return this.mLayoutFinder == null ? null : this.mLayoutFinder.Settings.InputDeviceInfo;
			}
		}

		/// <summary>
		/// メディア画像の表示モードを取得または設定します。
		/// </summary>
		/// <value>メディア画像の表示モードを示す値</value>
		public MediaDisplayFormats MediaImageDisplayFormat
		{
			get
			{
				return this.mLayoutFileInputDisplayOption.MediaImageDisplayFormat;
			}
			set
			{
				// Setting the current value again returns here without opening a transaction, so
				// no empty undo step is recorded and IsChanged stays as it was.
				if (this.mLayoutFileInputDisplayOption.MediaImageDisplayFormat != value)
				{
					LayoutInputUndoTransaction undoTransaction;
					string propertyName;
					
					// Null when there is no finder or no undo manager; SetFieldValue then applies
					// the change directly, without undo.
					undoTransaction = this.StartTransaction();
					propertyName = "MediaImageDisplayFormat";

					try
					{
						// The name passed is that of the public field in
						// LayoutFileInputDisplayOption that holds this setting.
						this.SetFieldValue(undoTransaction, this.mLayoutFileInputDisplayOption, "MediaImageDisplayFormat", value);
					}
					finally
					{
						// Runs even when the change throws, so a started transaction is still
						// handed on for commit, tagged with this property's name.
						this.CommitTransaction(undoTransaction, propertyName);
					}
				}
			}
		}

		/// <summary>
		/// メディア動画の表示モードを取得または設定します。
		/// </summary>
		/// <value>メディア動画の表示モードを示す値</value>
		public MediaDisplayFormats MediaMovieDisplayFormat
		{
			get
			{
				return this.mLayoutFileInputDisplayOption.MediaMovieDisplayFormat;
			}
			set
			{
				if (this.mLayoutFileInputDisplayOption.MediaMovieDisplayFormat != value)
				{
					LayoutInputUndoTransaction undoTransaction;
					string propertyName;
					
					undoTransaction = this.StartTransaction();
					propertyName = "MediaMovieDisplayFormat";					

					try
					{
						this.SetFieldValue(undoTransaction, this.mLayoutFileInputDisplayOption, "MediaMovieDisplayFormat", value);
					}
					finally
					{
						this.CommitTransaction(undoTransaction, propertyName);
					}
				}
			}
		}

		/// <summary>
		/// メディア動画の自動再生設定を取得または設定します。
		/// </summary>
		/// <value>メディア動画を自動再生する場合はtrue</value>
		public bool MediaMovieAutoPlay
		{
			get
			{
				return this.mLayoutFileInputDisplayOption.MediaMovieAutoPlay;
			}
			set
			{
				// The boolean flags follow the same compare, record and commit steps as the format
				// properties.
				if (this.mLayoutFileInputDisplayOption.MediaMovieAutoPlay != value)
				{
					LayoutInputUndoTransaction undoTransaction;
					string propertyName;
					
					undoTransaction = this.StartTransaction();
					propertyName = "MediaMovieAutoPlay";

					try
					{
						this.SetFieldValue(undoTransaction, this.mLayoutFileInputDisplayOption, "MediaMovieAutoPlay", value);
					}
					finally
					{
						this.CommitTransaction(undoTransaction, propertyName);
					}
				}
			}
		}

		/// <summary>
		/// メディア動画の音声再生を取得または設定します。
		/// </summary>
		/// <value>メディア動画の音声を再生する場合はtrue</value>
		public bool MediaMoviePlaySound
		{
			get
			{
				return this.mLayoutFileInputDisplayOption.MediaMoviePlaySound;
			}
			set
			{
				if (this.mLayoutFileInputDisplayOption.MediaMoviePlaySound != value)
				{
					LayoutInputUndoTransaction undoTransaction;
					string propertyName;
					
					undoTransaction = this.StartTransaction();
					propertyName = "MediaMoviePlaySound";

					try
					{
						this.SetFieldValue(undoTransaction, this.mLayoutFileInputDisplayOption, "MediaMoviePlaySound", value);
					}
					finally
					{
						this.CommitTransaction(undoTransaction, propertyName);
					}
				}
			}
		}

		/// <summary>
		/// メディアWebの表示モードを取得または設定します。
		/// </summary>
		/// <value>メディアWebの表示モードを示す値</value>
		public MediaDisplayFormats MediaWebDisplayFormat
		{
			get
			{
				return this.mLayoutFileInputDisplayOption.MediaWebDisplayFormat;
			}
			set
			{
				if (this.mLayoutFileInputDisplayOption.MediaWebDisplayFormat != value)
				{
					LayoutInputUndoTransaction undoTransaction;
					string propertyName;
					
					undoTransaction = this.StartTransaction();
					propertyName = "MediaWebDisplayFormat";
					
					try
					{
						this.SetFieldValue(undoTransaction, this.mLayoutFileInputDisplayOption, "MediaWebDisplayFormat", value);
					}
					finally
					{
						this.CommitTransaction(undoTransaction, propertyName);
					}
				}
			}
		}

		
		/// <summary>
		/// サポートされているメディア画像のみを含む表示形式のリストを取得します。
		/// </summary>
		/// <value>サポートされているメディア画像の表示形式のリストを格納するコレクション</value>
		public MediaDisplayFormats[] SupportedMediaImageDisplayFormats
		{
			get
			{
				// The name must match a property of this class, since the lookup goes through that
				// property's descriptor and converter.
				return GetSupportedMediaDisplayFormats("MediaImageDisplayFormat");
			}
		}

		/// <summary>
		/// サポートされているメディア動画のみを含む表示形式のリストを取得します。
		/// </summary>
		/// <value>サポートされているメディア動画の表示形式のリストを格納するコレクション</value>
		public MediaDisplayFormats[] SupportedMediaMovieDisplayFormats
		{
			get
			{
				return GetSupportedMediaDisplayFormats("MediaMovieDisplayFormat");
			}
		}

		/// <summary>
		/// サポートされているメディアWebのみを含む表示形式のリストを取得します。
		/// </summary>
		/// <value>サポートされているメディアWebの表示形式のリストを格納するコレクション</value>
		public MediaDisplayFormats[] SupportedMediaWebDisplayFormats
		{
			get
			{
				return GetSupportedMediaDisplayFormats("MediaWebDisplayFormat");
			}
		}

		/// <summary>
		/// 現在のLayoutInputDisplayOptionが更新されたかどうかを示す値を取得または設定します。
		/// </summary>
		/// <value>現在のLayoutInputDisplayOptionが更新された場合にtrueを示す値そうでない場合はfalseを示す値</value>
		public bool IsChanged
		{
			get
			{
				return mIsChanged;
			}
			set
			{
				// Only SetFieldValue sets the flag within this class and nothing here clears it,
				// so resetting it to false is left to callers.
				mIsChanged = value;
			}
		}

		/// <summary>
		/// 指定した表示モードに関連付けられたUIのサポートされている値を取得します。
		/// </summary>
		/// <param name="name">名前</param>
		/// <value>値を格納する配列</value>
		protected MediaDisplayFormats[] GetSupportedMediaDisplayFormats(string name)
		{
			TypeConverter converter;
			ICollection values;
			List<MediaDisplayFormats> formats = new List<MediaDisplayFormats>();

			// Looks up the named property on this instance; the converter attached to that
			// property decides which formats are offered.
			PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, name, false);
			converter = property == null ? null : property.Converter;
			
			if (converter != null)
			{
				// Create a context object so that we can try to retrieve the list of supported values.
				TypeDescriptorContext context = new TypeDescriptorContext(null, this, property);
				// A converter without a standard value list yields an empty result rather than
				// every value of the enum.
				if (converter.GetStandardValuesSupported(context))
				{
					values = (ICollection)(converter.GetStandardValues(context));
				}
				else
				{
					values = null;
				}
			}
			else
			{
				values = null;
			}

			if (values != null)
			{
				foreach (object v in values)
				{
					// Entries of other types are dropped, so a standard value list of [Preview, a
					// string] returns only [Preview].
					if (v is MediaDisplayFormats)
					{
						formats.Add((MediaDisplayFormats) v);
					}
				}
			}

			// An empty array, not null, comes back when the property, its converter or its
			// standard values are missing.
			return formats.ToArray();
		}

		/// <summary>
		/// 記録の開始。
		/// </summary>
		protected LayoutInputUndoTransaction StartTransaction()
		{
			LayoutUndoManager undoManager;
			LayoutInputUndoTransaction undoTransaction;
			
			undoManager = this.LayoutFinder == null ? null : this.LayoutFinder.UndoManager;
			// No transaction is opened when either the finder or its undo manager is missing; the
			// setters treat null as applying without undo.
			undoTransaction = undoManager == null ? null : undoManager.StartInputTransaction();

			return undoTransaction;
		}

		/// <summary>
		/// 記録を完了します。
		/// </summary>
		/// <param name="undoTransaction">記録するトランザクション</param>		
		/// <param name="propertyName">プロパティ名</param>		
		protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, string propertyName)
		{
			if (undoTransaction == null)
			{
				return;
			}

			// The transaction is tagged with this object and the property name before the checks
			// below, so it carries the tags even when the commit is skipped.
			undoTransaction.SelectedObject = this;
			undoTransaction.PropertyName = propertyName;

			LayoutItemFinder finder = this.LayoutFinder;
			
			if (finder == null)
			{
				return;
			}
			
			// The undo manager is read again here rather than kept from StartTransaction, so a
			// finder or manager removed in between skips the commit.
			LayoutUndoManager undoManager = finder.UndoManager;
			
			if (undoManager == null)
			{
				return;
			}
			
			undoManager.CommitTransaction(undoTransaction);
		}
				
		/// <summary>
		/// オブジェクトのフィールド値を設定します。
		/// </summary>
		/// <param name="undoTransaction">記録するトランザクション</param>
		/// <param name="target">指定したプロパティまたは配列を含みます</param>
		/// <param name="fieldName">フィールド名</param>
		/// <param name="value">更新値</param>        
		protected void SetFieldValue(LayoutInputUndoTransaction undoTransaction, object target, string fieldName, object value)
		{
			bool success;
			// The command carries the target object, field name and new value; when a transaction
			// exists, the command runs inside it so it can be undone.
			LayoutInputChangeItemFieldCommand command = new LayoutInputChangeItemFieldCommand(target, fieldName, value);

			if (undoTransaction == null)
			{
				success = command.Execute();
			}
			else
			{
				success = undoTransaction.ExecuteCommand(command);
			}

			// A failed command leaves IsChanged untouched, so only changes that were actually
			// applied mark the object as modified.
			if (success)
			{
				this.mIsChanged = true;
			}
		}

		/// <summary>
		/// 保存しているレイアウトファイルに表示形式を反映します。
		/// </summary>
		/// <param name="layoutFileInput">更新するレイアウトファイル</param>
		public void SetLayoutFile(LayoutFileInput layoutFileInput)
		{
			// Assigns this object's option instance by reference, so edits made afterwards through
			// this wrapper also show up in the layout file.
			layoutFileInput.DisplayOption = this.mLayoutFileInputDisplayOption;
		}

		/// <summary>
		/// プリンタ情報を変更します。
		/// </summary>
		/// <param name="newDeviceInfo">プリンタの新しいデバイス情報</param>
		public void ChangePrinter(DeviceInfo newDeviceInfo)
		{
		}

		/// <summary>
		/// 表示モードに設定された不正な値を検出するために使用できます。表示モードの値が不正である場合、ArgumentExceptionがスローされます。
		/// </summary>
		public void CheckAll()
		{
			// All three formats and their supported lists are read first; a missing type converter
			// surfaces here as an empty list.
			MediaDisplayFormats mediaImageDisplayFormat = this.MediaImageDisplayFormat;
			MediaDisplayFormats mediaMovieDisplayFormat = this.MediaMovieDisplayFormat;
			MediaDisplayFormats mediaWebDisplayFormat = this.MediaWebDisplayFormat;
			MediaDisplayFormats[] supportedMIDF = this.SupportedMediaImageDisplayFormats;
			MediaDisplayFormats[] supportedMMDF = this.SupportedMediaMovieDisplayFormats;
			MediaDisplayFormats[] supportedMWDF = this.SupportedMediaWebDisplayFormats;

			// An empty image list throws at once; an empty movie or web list fails below because
			// no value can match it.
			if (supportedMIDF.Length <= 0)
			{
				throw new ArgumentException(ErrorMessage.DisplayModeInvalid, "MediaDisplayFormat");
			}

			bool enabled = true;

			// Each check runs only if the one before it passed, so an unsupported movie format
			// skips the web check and leads to the exception below. The two movie flags are not
			// validated.
			if (enabled)
			{
				enabled = false;
				foreach (MediaDisplayFormats value in supportedMIDF)
				{
					if (mediaImageDisplayFormat == value)
					{
						enabled = true;
						break;
					}
				}
			}
			if (enabled)
			{
				enabled = false;
				foreach (MediaDisplayFormats value in supportedMMDF)
				{
					if (mediaMovieDisplayFormat == value)
					{
						enabled = true;
						break;
					}
				}
			}
			if (enabled)
			{
				enabled = false;
				foreach (MediaDisplayFormats value in supportedMWDF)
				{
					if (mediaWebDisplayFormat == value)
					{
						enabled = true;
						break;
					}
				}
			}

			// Every failure throws the same message with the parameter name MediaDisplayFormat,
			// whichever of the three formats failed the check.
			if (!enabled)
			{
				throw new ArgumentException(ErrorMessage.DisplayModeInvalid, "MediaDisplayFormat");
			}
		}
	}
}
