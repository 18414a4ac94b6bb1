/*
 * Builds the value a join field takes in a layout edit and keeps it twice: as encoded data in
 * mData, using the item's Encoding, and as Text on the base EditField. GetPreEditResult and
 * GetEditResult each make a new instance and run one pass on it. The pre-edit pass copies only the
 * item's own text or binary data. The edit pass dispatches on DataType: text and binary reuse a
 * pre-edit instance, Joined builds data through EditField.EditJoin and collects extended-character
 * infos, and ExChar resolves a single extended character. Any exception in the edit pass becomes
 * an Error result with a space-filled blank of FieldLength.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Elements;
using DalleTro.Finder;
namespace DalleTro.Edit
{
    /// <summary>
    /// 集合フィールド
    /// </summary>
    public class EditJoinField : EditField, IEditExChar
    {
        #region フィールドの宣言
        /// <summary>
        /// 拡張文字情報リスト
        /// </summary>
        private IList<EditExCharInfo> mExCharInfos;

        /// <summary>編集データ文字列</summary>
        private EncodedString mData;
        #endregion

        #region コンストラクタ
        /// <summary>インスタンスの初期化をします</summary>
        protected EditJoinField(LayoutItemJoinField joinField, LayoutItem.EditMode mode)
            : base(joinField, mode)
        {
            // The list starts empty and is filled only by the Joined and ExChar edits, so after a
            // pre-edit or a text edit it stays empty.
            mExCharInfos = new List<EditExCharInfo>();
            // The encoding comes from the item, so the later ToBytes and ToString calls on mData
            // both use the item's character set.
            mData = new EncodedString(joinField.Encoding);
        }
		#endregion

        #region Propertiesの定義

        /// <summary>
        /// 拡張文字情報リストを取得する。
        /// </summary>
        public IList<EditExCharInfo> ExCharInfos
        {
            // Returns the live list, not a copy, so callers see the entries that EditJoinFieldJoin
            // rebuilt or that EditExChar was handed.
            get { return mExCharInfos; }
        }

        /// <summary>
        /// 編集データ
        /// </summary>
        public byte[] Data
        {
            get
            {
                // A new byte array is produced from mData on every read, so it reflects whatever
                // the last edit pass stored.
                byte[] Result = mData.ToBytes();
                return Result;
            }
        }
        #endregion

        #region Methodsの宣言

        /// <summary>
        /// 編集前の先行処理を実行する。
        /// </summary>
        /// <param name="joinField">集合フィールド項目</param>
        /// <param name="mode">編集モード</param>
        /// <returns>編集前の先行処理を実行した結果オブジェクト</returns>
        public static EditJoinField GetPreEditResult(
            LayoutItemJoinField joinField, LayoutItem.EditMode mode)
        {
            EditJoinField Result = new EditJoinField(joinField, mode);
            Result.PerformPreEdit();
            return Result;
        }

        /// <summary>
        /// 編集を実行する。
        /// </summary>
        /// <param name="joinField">集合フィールド項目</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <returns>編集を実行した結果オブジェクト</returns>
        public static EditJoinField GetEditResult(
            LayoutItemJoinField joinField, LayoutItem.EditMode mode, int page)
        {
            EditJoinField Result = new EditJoinField(joinField, mode);
            Result.PerformEdit(page);
            return Result;
        }

        /// <summary>
        /// 編集前の先行処理を実行する。
        /// </summary>
        protected void PerformPreEdit()
        {
            try
            {
                // The cast holds because both factories pass a LayoutItemJoinField to the
                // constructor, which hands it to the base as Field.
                LayoutItemJoinField Temp = (LayoutItemJoinField)Field;
                switch (Temp.DataType)
                {
                    case DataTypes.Text:
                        mData.SetValue(Temp.Text);
                        Text = mData.ToString();
                        Result = EditResultType.Normal;
                        break;

                    case DataTypes.BinaryData:
                        mData.SetValue(Temp.BinaryData);
                        Text = mData.ToString();
                        Result = EditResultType.Normal;
                        break;

                    // Joined, ExChar and any other type produce empty text with a Normal result at
                    // this stage; only the edit pass resolves them.
                    default:
                        mData.Clear();
                        Text = string.Empty;
                        Result = EditResultType.Normal;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are recorded on the instance rather than thrown; EditJoinFieldText
                // turns an Error recorded here back into an exception.
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// 編集を実行する。
        /// </summary>
        /// <param name="page">ページ番号</param>
        protected void PerformEdit(int page)
        {
            // The cast sits outside the try so that the catch block can still read Encoding and
            // FieldLength from it.
            LayoutItemJoinField Temp = (LayoutItemJoinField)Field;
            try
            {
                switch (Temp.DataType)
                {
                    case DataTypes.Text:
                    case DataTypes.BinaryData:
                        EditJoinFieldText(Temp, Mode);
                        break;

                    case DataTypes.Joined:
                        EditJoinFieldJoin(Temp, Temp.LayoutFinder, Mode, page);
                        break;

                    case DataTypes.ExChar:
                        EditJoinFieldExChar(Temp, Mode);
                        break;

                    default:
                        // An unknown data type lands in the catch below like any other failure and
                        // ends as an Error result with blank text.
                        throw new InvalidOperationException(
                            DalleTro.Language.ErrorMessage.EditDataTypeError);
                }
            }
            catch (Exception ex)
            {
                Encoding Encoding = Temp.Encoding;
                // On any failure the text becomes a left-aligned, space-filled blank of the field
                // length, and mData gets the same blank so Data and Text agree.
                Text = EditField.EditFilling(string.Empty,
                    FillingTypes.AlignLeftWithSpace, Temp.FieldLength, Encoding);
                mData.SetValue(Text);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }

            // データがなければ、指定データ無し
            if (string.IsNullOrEmpty(Text) && (Result == EditResultType.Normal))
            {
                // Only a Normal result is lowered to NoData; Error and Input keep their value even
                // when the text is empty.
                Result = EditResultType.NoData;
            }
        }

        /// <summary>
        /// 文字列の編集を実行する。
        /// </summary>
        /// <param name="joinField">集合フィールド項目</param>
        /// <param name="mode">編集モード</param>
        private void EditJoinFieldText(
            LayoutItemJoinField joinField, LayoutItem.EditMode mode)
        {
            // A separate pre-edit instance does the work; its data, text and result are copied
            // here, and its Error is rethrown so PerformEdit's catch applies the blank fill.
            EditJoinField Temp = GetPreEditResult(joinField, mode);
            mData.SetValue(Temp.mData);
            this.Text = Temp.Text;
            this.Result = Temp.Result;
            if (Result == EditResultType.Error)
            {
                throw new InvalidOperationException(Temp.ErrorMessage);
            }
        }

        /// <summary>
        /// 集合タイプの編集を実行する。
        /// </summary>
        /// <param name="joinField">集合フィールド項目</param>
        /// <param name="finder">所属レイアウト情報の検索クラス</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        private void EditJoinFieldJoin(
            LayoutItemJoinField joinField,
            LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
        {
            // CheckJoinItem runs before the mode is examined, so whatever it throws reaches
            // PerformEdit's catch in every mode, including the command modes.
            CheckJoinItem(joinField);
            Encoding Encoding = joinField.Encoding;
            switch (mode)
            {
                case LayoutItem.EditMode.ExCommand:
                case LayoutItem.EditMode.Command:
                    // In Command and ExCommand modes no join data is built; the field is a
                    // space-filled blank with a Normal result.
                    Text = EditField.EditFilling(string.Empty,
                        FillingTypes.AlignLeftWithSpace,
                        joinField.FieldLength, Encoding);
                    mData.SetValue(Text);
                    Result = EditResultType.Normal;
                    break;

                default:
                    // The temporary list is filled by EditJoin and then converted entry by entry,
                    // after mExCharInfos is cleared.
                    List<EditExCharInfo> TempExCharInfos = new List<EditExCharInfo>();
                    bool IsExist;
                    // mData is replaced with the object EditJoin returns rather than set in place,
                    // so the encoding is whatever EditJoin produced.
                    this.mData = EditField.EditJoin(joinField, finder,
                        mode, page, TempExCharInfos, out IsExist);
                    this.Text = mData.ToString();
                    mExCharInfos.Clear();
                    foreach (EditExCharInfo TempExCharInfo in TempExCharInfos)
                    {
                        // Each collected extended-character number is resolved again against this
                        // join field, and only the new info objects are kept.
                        EditExCharInfo NewExCharInfo = new EditExCharInfo(
                            TempExCharInfo.ExCharNo, joinField);
                        // A resolved character of 0 is treated as not found; the exception stops
                        // the loop and becomes an Error result in PerformEdit.
                        if (NewExCharInfo.ExChar == 0)
                        {
                            throw new InvalidOperationException(
                                DalleTro.Language.ErrorMessage.EditNoExCharError);
                        }
                        mExCharInfos.Add(NewExCharInfo);
                    }

                    // IsExist wins over emptiness: it gives Input even for empty text; otherwise
                    // empty text gives NoData and anything else gives Normal.
                    if (IsExist)
                    {
                        Result = EditResultType.Input;
                    }
                    else if (this.Text.Length <= 0)
                    {
                        Result = EditResultType.NoData;
                    }
                    else
                    {
                        Result = EditResultType.Normal;
                    }
                    break;
            }
        }

        /// <summary>
        /// 拡張文字タイプの編集を実行する。
        /// </summary>
        /// <param name="joinField">集合フィールド項目</param>
        /// <param name="mode">編集モード</param>
        private void EditJoinFieldExChar(
            LayoutItemJoinField joinField, LayoutItem.EditMode mode)
        {
            // EditExChar receives the item's extended-character number, its BaseField and this
            // instance's list; a result of 0 means no character was found.
            char ExChar = EditExChar(
                joinField.ExCharNo, joinField.BaseField, mExCharInfos);
            if (ExChar == 0)
            {
                throw new InvalidOperationException(
                    DalleTro.Language.ErrorMessage.EditNoExCharError);
            }
            // mData holds just this one character, and Text is read back from it.
            mData.SetValue(ExChar);
            Text = mData.ToString();
            Result = EditResultType.Normal;
        }

        #endregion
    }
}
