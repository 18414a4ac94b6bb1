/*
 * Produces a split-result field by taking its parent field's pre-edit or edit text, trimming
 * spaces and cutting out the integer part, the decimal part, or the integer part rounded on the
 * first decimal digit. A parent error is rethrown with the parent's name and ends as this field's
 * Error result, and a missing parent also ends as an error. Pre-edit can also copy the parent's
 * external character info into a caller's list when the parent implements IEditExChar. In Command
 * mode for a price item, edit returns blanks of the price's field length.
 */
namespace DalleTro.Edit
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text;
	using DalleTro.Elements;
	using DalleTro.PrinterInfos;

	/// <summary>
	/// 一部分切り出し(整数部・小数部)編集クラス
	/// </summary>
	public class EditSplitResult : EditField
	{
		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="splitResult">一部分切り出し項目</param>
		/// <param name="mode">モード</param>
		public EditSplitResult(LayoutItemSplitResult splitResult, LayoutItem.EditMode mode)
			: base(splitResult, mode)
		{
		}
		#endregion

		#region 編集

		/// <summary>
		/// 事前編集結果取得
		/// </summary>
		/// <param name="splitResult">一部分切り出し項目</param>
		/// <param name="mode">モード</param>
		/// <param name="exCharInfos">親項目の外字情報を追加するリスト(不要ならnull)</param>
		/// <returns>事前編集結果</returns>
		public static EditSplitResult GetPreEditResult(LayoutItemSplitResult splitResult, LayoutItem.EditMode mode, IList<EditExCharInfo> exCharInfos)
		{
			EditSplitResult ret = new EditSplitResult(splitResult, mode);
			ret.PerformPreEdit(exCharInfos);
			return ret;
		}

		/// <summary>
		/// 編集結果取得
		/// </summary>
		/// <param name="splitResult">一部分切り出し項目</param>
		/// <param name="mode">モード</param>
		/// <returns>編集結果</returns>
		public static EditSplitResult GetEditResult(LayoutItemSplitResult splitResult, LayoutItem.EditMode mode)
		{
			EditSplitResult ret = new EditSplitResult(splitResult, mode);
			// A null price means the Command blank branch is never taken here; PerformEdit is
			// public so that a caller holding a price item can pass it.
			ret.PerformEdit(null);
			return ret;
		}

		/// <summary>
		/// 事前編集実行。親項目の事前編集結果から切り出します。
		/// </summary>
		/// <param name="exCharInfos">親項目の外字情報を追加するリスト(不要ならnull)</param>
		protected void PerformPreEdit(IList<EditExCharInfo> exCharInfos)
		{
			try {
				LayoutItemSplitResult splitResult = (LayoutItemSplitResult)this.Field;
				// Uses the parent's pre-edit for the same mode, and GetParent throws when no
				// parent is set.
				EditField parentEdit = GetParent(splitResult).GetPreEditField(this.Mode);
				TakeParentResult(splitResult, parentEdit);
				IEditExChar editExChar = parentEdit as IEditExChar;
				if (exCharInfos != null && editExChar != null) {
					// Items are appended to the caller's list, not replaced, so repeated calls add
					// the parent's entries again.
					foreach (EditExCharInfo info in editExChar.ExCharInfos) {
						exCharInfos.Add(info);
					}
				}
			} catch (Exception ex) {
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}
		}

		/// <summary>
		/// 編集実行。親項目の編集結果から切り出します。
		/// </summary>
		/// <param name="price">この項目を参照する価格項目(なければnull)</param>
		public void PerformEdit(LayoutItemPrice price)
		{
			LayoutItemSplitResult splitResult = (LayoutItemSplitResult)this.Field;
			try {
				LayoutItemField parent = GetParent(splitResult);
				// 価格項目のコマンドでは、値は印字時に与えられるので全空白とする
				if (this.Mode == LayoutItem.EditMode.Command && price != null && price.FieldType == FieldTypes.Price) {
					this.Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, price.FieldLength, price.Encoding);
					this.Result = EditResultType.Normal;
				} else {
					TakeParentResult(splitResult, parent.GetEditField(this.Mode));
				}
			} catch (Exception ex) {
				// Unlike the other edit classes in this document, an error here leaves empty text
				// rather than padded blanks.
				this.Text = string.Empty;
				this.Result = EditResultType.Error;
				this.ErrorMessage = ex.Message;
			}

			if (string.IsNullOrEmpty(this.Text) && this.Result == EditResultType.Normal) {
				this.Result = EditResultType.NoData;
			}
		}

		// 親項目を取得する
		private static LayoutItemField GetParent(LayoutItemSplitResult splitResult)
		{
			LayoutItemField parent = splitResult.Parent;
			if (parent == null) {
				throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
			}
			return parent;
		}

		// 親項目の編集結果から切り出した値と結果種別を取り込む
		private void TakeParentResult(LayoutItemSplitResult splitResult, EditField parentEdit)
		{
			if (parentEdit.Result == EditResultType.Error) {
				string fieldName = splitResult.Parent.Name.TrimStart(' ');
				string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditReferenceFieldDataError, fieldName, parentEdit.ErrorMessage);
				throw new InvalidOperationException(message);
			}
			// Only spaces are trimmed, so a blank-padded parent yields empty text; with a Normal
			// parent, PerformEdit then reports NoData.
			string text = (parentEdit.Text ?? string.Empty).Trim(' ');
			this.Text = (text.Length == 0) ? string.Empty : TextSplit(text, splitResult.Type);
			// The parent's result kind, such as Input, carries over unchanged.
			this.Result = parentEdit.Result;
		}

		/// <summary>
		/// 数値の文字列から整数部・小数部を切り出します。
		/// </summary>
		/// <param name="text">数値の文字列(小数点は「.」、整数部は「,」区切り可)</param>
		/// <param name="type">切り出しタイプ</param>
		/// <returns>整数部、小数部、または小数第1位を四捨五入した整数部。「,」区切りはそのまま残します。</returns>
		public static string TextSplit(string text, LayoutItemSplitResult.SplitResultTypes type)
		{
			if (text == null) {
				return string.Empty;
			}
			// Split at the first separator; with a separator of ".", "1,234.56" gives integer part
			// "1,234" and decimal part "56".
			int pos = text.IndexOf(LayoutItemPrice.DecimalSeparator, StringComparison.Ordinal);
			string integerPart = (pos < 0) ? text : text.Substring(0, pos);
			string decimalPart = (pos < 0) ? string.Empty : text.Substring(pos + LayoutItemPrice.DecimalSeparator.Length);

			switch (type) {
				case LayoutItemSplitResult.SplitResultTypes.DecimalPart:
					return decimalPart;

				case LayoutItemSplitResult.SplitResultTypes.IntegerPartRoundNearest:
					// Only the first decimal digit decides, so 0.49 gives 0 and 0.5 gives 1.
					if (decimalPart.Length > 0 && '5' <= decimalPart[0] && decimalPart[0] <= '9') {
						return RoundUp(integerPart);
					}
					return integerPart;

				case LayoutItemSplitResult.SplitResultTypes.IntegerPart:
				default:
					return integerPart;
			}
		}

		// 整数部の数字に1を加える(「,」区切りは保つ。数字と「,」以外を含むときはそのまま)
		private static string RoundUp(string integerPart)
		{
			StringBuilder builder = new StringBuilder(integerPart);
			// Walks from the last character leftward, skipping commas and carrying while digits
			// are 9; for example, "9,999" becomes "0,000" before the prefix below is added.
			for (int i = builder.Length - 1; i >= 0; i--) {
				char c = builder[i];
				if (c == ',') {
					continue;
				}
				// Reaching a character other than a digit or comma during the carry returns the
				// input unchanged, so "-9" stays "-9".
				if (c < '0' || '9' < c) {
					return integerPart;
				}
				if (c < '9') {
					builder[i] = (char)(c + 1);
					return builder.ToString();
				}
				builder[i] = '0';
			}
			// The carry ran past the first character, so "9,999" becomes "10,000" and an empty
			// integer part becomes "1".
			return "1" + builder.ToString();
		}
		#endregion
	}
}
