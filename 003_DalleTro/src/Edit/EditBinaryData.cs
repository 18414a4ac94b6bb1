/*
 * Turns a binary data layout item into an edit result that holds both the raw bytes and their
 * text, decoded with the item's encoding. Instances are made only through the two static
 * factories. GetPreEditResult copies the item's bytes directly. GetEditResult checks the data type
 * and, for text or binary data, runs a nested pre-edit on a second instance and copies its text,
 * bytes and result. Failures are not thrown to the caller; they are recorded in Result and
 * ErrorMessage, and GetEditResult also empties Text and Data.
 */
using System;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.Edit
{
	/// <summary>
	/// バイナリデータの編集を行い、編集の結果を保持します。
	/// </summary>
	public class EditBinaryData : EditField
	{
		#region プロパティ
		/// <summary>
		/// 編集後のバイナリデータ
		/// </summary>
		private byte[] mData;
		#endregion

		#region 初期化と解放
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="binaryData">データ項目</param>
		/// <param name="mode">編集モード</param>
		protected EditBinaryData(LayoutItemBinaryData binaryData, LayoutItem.EditMode mode)
			: base(binaryData, mode)
		{
			// Data starts as an empty array, and every later assignment either replaces null with
			// an empty array or copies a non-null array, so callers never see null.
			mData = new byte[0];
		}

		/// <summary>
		/// 編集後のバイナリデータを取得します。
		/// </summary>
		public byte[] Data
		{
			get { return mData; }
		}

		#endregion

		#region メソッド
		/// <summary>
		/// バイナリデータ項目を取得し、テキスト属性と複数の属性値の定義を編集を行う
		/// ことにより、バイナリデータ項目を作り、初期化ファイルの値を受け取った後の
		/// 設定状態と、現在の印字データが持っている値から結果を計算し、内部に保持して
		/// から、返します。
		/// </summary>
		/// <param name="binaryData">データ項目</param>
		/// <param name="mode">編集モード</param>
		/// <returns>編集結果</returns>
		public static EditBinaryData GetPreEditResult(LayoutItemBinaryData binaryData, LayoutItem.EditMode mode)
		{
			EditBinaryData binData = new EditBinaryData(binaryData, mode);
			binData.PerformPreEdit();
			return binData;
		}

		/// <summary>
		/// バイナリデータ項目を取得し、テキスト属性と複数の属性値の定義を編集を行う
		/// ことにより、バイナリデータ項目を作り、初期化ファイルの値を受け取った後の
		/// 設定状態と、現在の印字データが持っている値から結果を計算し、内部に保持して
		/// から、返します。
		/// </summary>
		/// <param name="binaryData">データ項目</param>
		/// <param name="mode">編集モード</param>
		/// <returns>編集結果</returns>
		public static EditBinaryData GetEditResult(LayoutItemBinaryData binaryData, LayoutItem.EditMode mode)
		{

			EditBinaryData binData = new EditBinaryData(binaryData, mode);
			binData.PerformEdit();
			return binData;
		}

		/// <summary>
		/// 実寸印刷時のみに、引数で指定した内容に変更します。
		/// </summary>
		protected void PerformPreEdit()
		{
			try
			{
				LayoutItemBinaryData binData = (LayoutItemBinaryData)Field;
				System.Text.Encoding en = binData.Encoding;

				DataTypes dt = binData.DataType;
				switch (dt)
				{
					case DataTypes.BinaryData:
						// A null byte array is treated as empty, which decodes to Text "". With an
						// ASCII encoding, the bytes 0x41,0x42 give Text "AB". This branch does not
						// assign Result.
						mData = binData.BinaryData;
						if (mData == null)
						{
							mData = new byte[0];
						}
						this.Text = en.GetString(mData);
						break;
					// Any other data type yields empty text and bytes with a Normal result.
					default:
						this.Text = string.Empty;
						mData = new byte[0];
						this.Result = EditResultType.Normal;
						break;
				}
			}
			catch (Exception ex)
			{
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}
		}

		/// <summary>
		/// 引数で指定した内容に変更します。
		/// </summary>
		protected void PerformEdit()
		{
			LayoutItemBinaryData binData = (LayoutItemBinaryData)Field;

			try
			{
				DataTypes dt = binData.DataType;
				switch (dt)
				{
					case DataTypes.Text:	//テキスト
					case DataTypes.BinaryData:	//バイナリデータ
						// Text items also go through the pre-edit, where they fall into its
						// default branch. Text becomes empty with a Normal result, and the check
						// after the try then turns that into NoData.
						EditBinaryDataText(binData, this.Mode);
						break;
					default:
						//サポートしないデータなので、例外を投げる。			
						throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
				}
			}
			catch (DumpInputDefaultValueRequiredException)
			{
				// A missing default input value is reported as its own result type rather than as
				// an error, with the text and bytes cleared.
				this.Text = string.Empty;
				mData = new byte[0];
				this.Result = EditResultType.DumpDefaultInputValue;
			}
			catch (Exception ex)
			{
				this.Text = string.Empty;
				mData = new byte[0];
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}

			// A successful edit that ends with empty text is reported as NoData; Error and
			// DumpDefaultInputValue results are left as they are.
			if (string.IsNullOrEmpty(this.Text) 
				&& this.Result == EditResultType.Normal)
			{
				this.Result = EditResultType.NoData;
			}
		}


		/// <summary>
		/// バイナリデータ項目を取得し、テキスト属性と複数の属性値の定義を編集を行う
		/// ことにより、バイナリデータ項目を作り、初期化ファイルの値を受け取った後の
		/// 設定状態と、現在の印字データが持っている値から結果を計算し、内部に保持して
		/// から、返します。
		/// </summary>
		/// <param name="binaryData">データ項目</param>
		/// <param name="mode">編集モード</param>
		private void EditBinaryDataText(LayoutItemBinaryData binaryData, LayoutItem.EditMode mode)
		{
			// The nested pre-edit runs on a separate instance. If it failed, its message is
			// rethrown, so the general handler in PerformEdit clears Text and Data and records
			// Error with the same message.
			EditBinaryData bt = EditBinaryData.GetPreEditResult(binaryData, mode);
			this.Text = bt.Text;
			mData = bt.Data;
			this.Result = bt.Result;
			if (this.Result == EditResultType.Error)
			{
				throw new InvalidOperationException(bt.ErrorMessage);
			}
		}
		#endregion
	}
}
