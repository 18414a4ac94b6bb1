using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;

#if !WindowsCE
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
#endif

namespace DalleTro.Edit
{
    public class EditBarcodeOcr : EditField
    {
        /// <summary>
        /// EditBarcodeOcr の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールド情報。</param>
        /// <param name="mode">編集モード。</param>
        protected EditBarcodeOcr(LayoutItemBarcodeOcr barcodeOcr, LayoutItem.EditMode mode)
            : base(barcodeOcr, mode)
        {
        }

        /// <summary>
        /// レイアウト保存時に、バーコードOCRフィールドの入力文字列を編集して返します。
        /// </summary>
        /// <param name="barcodeOcr">編集対象のバーコードOCRフィールド情報。</param>
        /// <param name="mode">編集モード。</param>
        /// <returns>編集結果。</returns>
        public static EditBarcodeOcr GetPreEditResult(LayoutItemBarcodeOcr barcodeOcr, LayoutItem.EditMode mode)
        {
            EditBarcodeOcr current = new EditBarcodeOcr(barcodeOcr, mode);
            current.PerformPreEdit();
            return current;
        }

        /// <summary>
        /// データダンプ時に、バーコードOCRフィールドの入力文字列を編集して返します。
        /// </summary>
        /// <param name="barcodeOcr">編集対象のバーコードOCRフィールド情報。</param>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号。</param>
        /// <returns>編集結果。</returns>
        public static EditBarcodeOcr GetEditResult(LayoutItemBarcodeOcr barcodeOcr, LayoutItem.EditMode mode, int page)
        {
            EditBarcodeOcr current = new EditBarcodeOcr(barcodeOcr, mode);
            current.PerformEdit(page);
            return current;
        }

        /// <summary>
        /// レイアウト保存時に、バーコードOCRフィールドの入力文字列を編集します。
        /// </summary>
        protected void PerformPreEdit()
        {
            try
            {
                Text = string.Empty;
                Result = EditResultType.Normal;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// データダンプ時に、バーコードOCRフィールドの入力文字列を編集します。
        /// </summary>
        /// <param name="page">ページ番号。</param>
        protected void PerformEdit(int page)
        {
            if (Field == null)
            {
                return;
            }
            LayoutItemBarcodeOcr barcodeOcr = (LayoutItemBarcodeOcr)Field;
            try
            {
                switch (barcodeOcr.DataType)
                {
                    case DataTypes.Joined:
                        EditBarcodeOcrJoin(barcodeOcr, barcodeOcr.LayoutFinder, Mode, page);
                        break;
                    case DataTypes.Reference:
                        EditBarcodeOcrReference(barcodeOcr, barcodeOcr.LayoutFinder, Mode, page);
                        break;
                    default:
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
                }
            }
            catch (Exception ex)
            {
                if (string.IsNullOrEmpty(Text))
                {
                    Text = GetDefaultValue(barcodeOcr, barcodeOcr.LayoutFinder, EditBarcode.BarcodeEditMode.Field);
                }
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
            if (Result == EditResultType.NoData)
            {
                switch (Mode)
                {
                    case LayoutItem.EditMode.Design:
                    case LayoutItem.EditMode.Preview:
                    case LayoutItem.EditMode.DumpPreview:
                        Text = GetDefaultValue(barcodeOcr, barcodeOcr.LayoutFinder, EditBarcode.BarcodeEditMode.Field);
                        break;
                }
            }
            bool printable = barcodeOcr.IsPrintableItem(Mode);
            if (printable)
            {
                try
                {
                    IsInPrinterFontCharRange(Text, barcodeOcr);
                }
                catch (Exception ex)
                {
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, barcodeOcr.FieldLength, barcodeOcr.Encoding);
                    Result = EditResultType.Error;
                    ErrorMessage = ex.Message;
                }
            }
            CheckLength(barcodeOcr);
            CheckFont(barcodeOcr, Mode);
        }

        /// <summary>
        /// レイアウト保存時に、バーコードOCRフィールドの結合型の入力文字列を編集します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールド情報。</param>
        /// <param name="finder">設定済みフィールド情報取得クラス。</param>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号。</param>
        private void EditBarcodeOcrJoin(LayoutItemBarcodeOcr barcodeOcr, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
        {
            Encoding encoding = barcodeOcr.Encoding;
            Text = string.Empty;

            // 結合可能なフィールドか？
            EditField.CheckJoinItem(barcodeOcr);

            // バーコードOCRフィールドは順序を編集する
            // 順序情報単体＋定位置右側
            if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
            {
                if (barcodeOcr.Parent.FieldType == FieldTypes.Barcode)
                {
                    // バーコード順序は親SEQNOから取得、EDITRESULT確認
                    EditField editResult = barcodeOcr.GetEditField(LayoutItem.EditMode.Design, page);
                    if (editResult.Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(editResult.ErrorMessage);
                    }

                    // DEVICEINFONo.の拡張指令の拡張経路情報設定で
                    // 拡張入力枚数情報＋詳細採番情報がないなら、順序編集しない
                    InputDeviceInfo inputDeviceInfo = barcodeOcr.InputDeviceInfo;
                    bool isEdit = (inputDeviceInfo != null) && inputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber;

                    if (isEdit)
                    {
                        SequenceInfo = EditField.EditJoinSequence(barcodeOcr, finder.AllFields);
                    }
                    else
                    {
                        SequenceInfo = null;
                    }

                    // 固定部分の編集
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, barcodeOcr.FieldLength, encoding);

                    // 正常終了
                    Result = EditResultType.Normal;
                    return;
                }
            }

            // バーコードOCRフィールド内の結合項目にバーコードフィールドが含まれているか？
            // OCRのみ
            string barcodeFixedValue;
            bool isBarcodeJoin = true;
            LayoutFileItemJoin[] joins = barcodeOcr.Join;
            for (int i = 0; i < joins.Length && isBarcodeJoin != false; i++)
            {
                LayoutFileItemJoin info = joins[i];
                if (!info.Enabled)
                {
                    continue;
                }
                switch (info.JoinType)
                {
                    case JoinTypes.Text:
                    case JoinTypes.BinaryData:
                        break;
                    case JoinTypes.FieldCopy:
                        LayoutItemBarcode barcodeSymbol = barcodeOcr.Parent;
                        if (info.FieldName == barcodeSymbol.Name)
                        {
                            switch (barcodeSymbol.DataType)
                            {
                                case DataTypes.Text:
                                case DataTypes.BinaryData:
                                    break;
                                default:
                                    isBarcodeJoin = false;
                                    break;
                            }
                        }
                        else
                        {
                            isBarcodeJoin = false;
                        }
                        break;
                    default:
                        isBarcodeJoin = false;
                        break;
                }
            }
            // バーコードOCRフィールド内が、バーコードと内容が連動する場合のみ
            // バーコードフィールドの固定値（プレースホルダなし）を取得する
            if (isBarcodeJoin)
            {
                EditField symbolResult = barcodeOcr.Parent.GetEditField(mode);
                if (symbolResult.Result == EditResultType.Normal)
                {
                    barcodeFixedValue = symbolResult.Text;
                }
                else
                {
                    barcodeFixedValue = null;
                }
            }
            else
            {
                barcodeFixedValue = null;
            }
            // 固定値の編集ができれば、終了する
            if (!string.IsNullOrEmpty(barcodeFixedValue))
            {
                Text = EditBarcodeOcrJoinBarcodeFixedValue(barcodeOcr, barcodeFixedValue);
                string ocrPrefix = barcodeOcr.Parent.OCRPrefix;
                if (!string.IsNullOrEmpty(ocrPrefix))
                {
                    EncodedString data = new EncodedString(encoding);
                    data.Append(Text);
                    data = AddPrefix(data, ocrPrefix);
                    Text = data.ToString();
                }

                // 正常終了
                Result = EditResultType.Normal;
                return;
            }

            // バーコードOCRフィールドの結合項目を編集する
            try
            {
                bool isInput;
                EncodedString editValue = EditJoin(barcodeOcr, finder, mode, page, null, out isInput);
                Text = editValue.ToString();

                // 編集結果を返す
                if (isInput)
                {
                    Result = EditResultType.Input;
                }
                else if (Text.Length <= 0)
                {
                    Result = EditResultType.NoData;
                }
                else
                {
                    Result = EditResultType.Normal;
                }
            }
            catch (DumpInputDefaultValueRequiredException) 
            {
                Text = GetDumpDefaultInputValue(barcodeOcr, mode, page);
                Result = EditResultType.DumpDefaultInputValue;
            }
            string prefix = barcodeOcr.Parent.OCRPrefix;
            if (!string.IsNullOrEmpty(prefix))
            {
                EncodedString data = new EncodedString(encoding);
                data.Append(Text);
                data = AddPrefix(data, prefix);
                Text = data.ToString();
            }
        }

        /// <summary>
        /// レイアウト保存時に、バーコードOCRフィールドの参照型の入力文字列を編集します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールド情報。</param>
        /// <param name="finder">設定済みフィールド情報取得クラス。</param>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号。</param>
        private void EditBarcodeOcrReference(LayoutItemBarcodeOcr barcodeOcr, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
        {
            // バーコードOCRフィールド内が、バーコードと内容が連動する場合
            // バーコードフィールドの固定値（プレースホルダなし）を取得する
            string barcodeFixedValue;
            Encoding encoding = barcodeOcr.Encoding;
            LayoutItemBarcode barcodeReference = barcodeOcr.ReferenceField as LayoutItemBarcode;
            if (barcodeReference == barcodeOcr.Parent)
            {
                switch (barcodeReference.DataType)
                {
                    case DataTypes.Text:
                    case DataTypes.BinaryData:
                        EditField symbolResult = barcodeReference.GetEditField(mode);
                        if (symbolResult.Result == EditResultType.Normal)
                        {
                            barcodeFixedValue = symbolResult.Text;
                        }
                        else
                        {
                            barcodeFixedValue = null;
                        }
                        break;
                    default:
                        barcodeFixedValue = null;
                        break;
                }
            }
            else
            {
                barcodeFixedValue = null;
            }

            EditField editResult;
            // 固定値の編集ができれば、終了する
            if (!string.IsNullOrEmpty(barcodeFixedValue))
            {
                Text = barcodeFixedValue;
                string ocrPrefix = barcodeOcr.Parent.OCRPrefix;
                if (!string.IsNullOrEmpty(ocrPrefix))
                {
                    EncodedString data = new EncodedString(encoding);
                    data.Append(Text);
                    data = AddPrefix(data, ocrPrefix);
                    Text = data.ToString();
                }
                editResult = null;

                // 正常終了
                Result = EditResultType.Normal;
            }
            else
            {
                // 参照元のフィールド名は半角スペース採番、設定済みか？
                EditField.CheckReferenceField(barcodeOcr);

                // バーコードフィールドの順序編集はしない
                // EDITRESULTの確認
                switch (mode)
                {
                    case LayoutItem.EditMode.Command:
                    case LayoutItem.EditMode.ExCommand:
                        EditField editSymbolResult = barcodeOcr.GetEditField(LayoutItem.EditMode.Design, page);
                        if (editSymbolResult.Result == EditResultType.Error)
                        {
                            throw new InvalidOperationException(editSymbolResult.ErrorMessage);
                        }
                        break;
                }

                // 参照先のフィールドを取得し、編集を行う
                LayoutItemField refField = barcodeOcr.ReferenceField;
                if (refField == null)
                {
                    throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
                }
                if (refField is LayoutItemText)
                {
                    editResult = ((LayoutItemText)refField).GetEditFieldReference(mode, page);
                }
                else
                {
                    editResult = refField.GetEditField(mode, page);
                }

                // 値を退避する
                Text = editResult.Text;
                SequenceInfo = editResult.SequenceInfo;
                Result = editResult.Result;

                // プレフィックスをつける
                string prefix = barcodeOcr.Parent.OCRPrefix;
                if (!string.IsNullOrEmpty(prefix))
                {
                    // 「参照先が固定バーコードのみ」かつ「コマンド作成の場合のみ」
                    // 単純固定入力値の編集結果をブランクにする
                    switch (mode)
                    {
                        case LayoutItem.EditMode.Command:
                        case LayoutItem.EditMode.ExCommand:
                            bool isCommandEdit;
                            switch (refField.DataType)
                            {
                                case DataTypes.Text:
                                case DataTypes.BinaryData:
                                    isCommandEdit = !refField.TableConversion;
                                    break;
                                default:
                                    isCommandEdit = false;
                                    break;
                            }
                            if (!isCommandEdit)
                            {
                                prefix = new string(' ', encoding.GetByteCount(prefix));
                            }
                            break;
                    }

                    EncodedString data = new EncodedString(encoding);
                    data.Append(Text);
                    data = AddPrefix(data, prefix);
                    Text = data.ToString();
                }
            }

            // プレフィックス付きの値をチェックする
            if (editResult != null)
            {
                if (Result == EditResultType.Error)
                {
                    string referenceFieldName = barcodeOcr.ReferenceFieldName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDataError, referenceFieldName, editResult.ErrorMessage);
                    throw new InvalidOperationException(message);
                }
            }
        }

        /// <summary>
        /// バーコードOCRフィールド内にバーコードフィールドを含む場合のみに編集できる値を返します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールドの情報。</param>
        /// <param name="barcodeFixedValue">バーコードフィールドの固定値（プレースホルダなし）。</param>
        /// <returns>編集されたバーコードOCRフィールドの値。</returns>
        private static string EditBarcodeOcrJoinBarcodeFixedValue(LayoutItemBarcodeOcr barcodeOcr, string barcodeFixedValue)
        {
            string result = string.Empty;

            foreach (LayoutFileItemJoin info in barcodeOcr.Join)
            {
                if (!info.Enabled)
                {
                    continue;
                }

                switch (info.JoinType)
                {
                    case JoinTypes.Text:
                        result += info.Text;
                        break;
                    case JoinTypes.FieldCopy:
                        if (info.FieldName == barcodeOcr.Parent.Name)
                        {
                            Encoding encoding = barcodeOcr.Encoding;
                            byte[] data = encoding.GetBytes(barcodeFixedValue);
                            int start = Math.Min(data.Length, Math.Max(0, info.FieldCopyStart - 1));
                            int length = Math.Min(data.Length - start, info.FieldCopyLength);
                            string copy = encoding.GetString(data, start, length);
                            result += EditFilling(copy, info.Filling, info.FieldCopyLength, encoding);
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }

            return result;
        }

        /// <summary>
        /// バーコードOCRフィールド内にバーコードフィールドを含む場合のみに編集できる値を返します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールドの情報。</param>
        /// <param name="barcodeFixedValue">バーコードフィールドの固定値（プレースホルダなし）。</param>
        /// <returns>編集されたバーコードOCRフィールドの値。</returns>
        private static string EditBarcodeOcrReferenceBarcodeFixedValue(LayoutItemBarcodeOcr barcodeOcr, string barcodeFixedValue)
        {
            string result;

            LayoutItemBarcode barcodeReference = barcodeOcr.ReferenceField as LayoutItemBarcode;
            if (barcodeReference == barcodeOcr.Parent)
            {
                result = barcodeFixedValue;
            }
            else
            {
                throw new InvalidOperationException();
            }

            return result;
        }

        /// <summary>
        /// データダンプ時に、バーコードOCRフィールド内における編集結果が 
        /// 空欄になる固定入力値以外の項目に編集を行うダミーの入力値を編集して返します。
        /// </summary>
        /// <param name="barcodeOcr">バーコードOCRフィールド情報。</param>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号。</param>
        /// <returns>バーコードOCRフィールドの入力値を編集したダミーの入力値。</returns>
        private static string GetDumpDefaultInputValue(LayoutItemBarcodeOcr barcodeOcr, LayoutItem.EditMode mode, int page)
        {
            string result = string.Empty;

            if (barcodeOcr.DataType == DataTypes.Joined)
            {
                IList<LayoutItemField> fields;
                Encoding encoding = barcodeOcr.Encoding;
                LayoutItemFinder finder = barcodeOcr.LayoutFinder;
                if (finder == null)
                {
                    fields = new List<LayoutItemField>();
                }
                else
                {
                    fields = finder.AllFields;
                }
                int length = barcodeOcr.Join.Length;
                bool[] joinEnabled = barcodeOcr.JoinEnabled;
                JoinTypes[] joinTypes = barcodeOcr.JoinType;
                LayoutItemField[] joinFields = barcodeOcr.GetJoinField(fields);

                for (int i = 0; i < length; i++)
                {
                    if (!joinEnabled[i])
                    {
                        continue;
                    }

                    EncodedString editValue;
                    if (joinTypes[i] == JoinTypes.FieldCopy && joinFields[i] is LayoutItemBarcode)
                    {
                        LayoutItemBarcode editBarcode = (LayoutItemBarcode)joinFields[i];

                        // フィールドコピーの場合、ダミー値を編集後、サブストリングをかける
                        string dummyValue = EditBarcode.GetDumpDefaultInputValue(editBarcode);
                        EncodedString editValueTmp = new EncodedString(encoding);
                        editValueTmp.Append(dummyValue);
                        editValueTmp = EditBarcode.PostEditBarcodeField(editValueTmp, editBarcode, EditBarcode.BarcodeEditMode.Field, false);

                        // サブストリング
                        int start = barcodeOcr.JoinFieldCopyStart[i];
                        int fieldLength = barcodeOcr.JoinFieldCopyLength[i];
                        int setStart = start - 1;
                        int setLength = fieldLength;
                        if (setStart < editValueTmp.ByteCount)
                        {
                            setLength = Math.Min(setLength, editValueTmp.ByteCount - setStart);
                        }
                        else
                        {
                            setLength = 0;
                        }
                        editValue = editValueTmp.Substring(setStart, setLength);

                        // フィル文字
                        editValue = EditFilling(editValue, barcodeOcr.JoinFilling[i], fieldLength);
                    }
                    else
                    {
                        List<LayoutItemField> visit = new List<LayoutItemField>();
                        visit.Add(barcodeOcr);
                        bool ignoreCheckFieldLength = false;
                        editValue = EditJoin(barcodeOcr, i, fields, mode, 1, visit, null, ref ignoreCheckFieldLength);
                    }

                    result += editValue.ToString();
                }
            }
            else
            {
                throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
            }

            return result;
        }
        /// <summary>
        /// バーコードフィールドの後編集を行い、OCRプレフィックスを付けて返します。
        /// </summary>
        /// <param name="data">バーコードの有効文字列。</param>
        /// <param name="barcode">バーコードフィールド情報。</param>
        /// <param name="dummyCheckDigit">ダミーのチェックデジットを使用するかどうか。</param>
        /// <returns>編集後の有効文字列。</returns>
        public static EncodedString PostEditBarcodeField(EncodedString data, LayoutItemBarcode barcode, bool dummyCheckDigit)
        {
            EncodedString data2 = EditBarcode.PostEditBarcodeField(data, barcode, EditBarcode.BarcodeEditMode.Field, dummyCheckDigit);
            data2 = AddPrefix(data2, barcode.OCRPrefix);
            return data2;
        }

        /// <summary>
        /// プレフィックスをバーコードに設定し有効文字の文字列を返します。
        /// </summary>
        /// <param name="data">バーコードの有効文字列。</param>
        /// <param name="prefix">プレフィックス。</param>
        /// <returns>変換後の有効文字列。</returns>
        public static EncodedString AddPrefix(EncodedString data, string prefix)
        {
            EncodedString result = data;
            if (!string.IsNullOrEmpty(prefix))
            {
                EncodedString newData = new EncodedString(data.Encoding);
                newData.Append(prefix);
                newData.Append(data);
                result = newData;
            }
            return result;
        }

        /// <summary>
        /// 指定されたフィールドの WindowsFont.Edit の編集文字列を使用して編集結果をビットマップ化したものを 
        /// EditGraphic クラスのインスタンスに格納して返します。
        /// </summary>
        /// <param name="field">編集対象のフィールド情報。</param>
        /// <returns>編集結果のビットマップ。</returns>
        public override EditGraphic CreateWindowsFontGraphic(LayoutItemField field)
        {
            EditGraphic result = null;
            LayoutItemBarcode barcodeSymbol = (LayoutItemBarcode)field;
            if (!barcodeSymbol.OCR)
            {
                return result;
            }
            if (field.FontType != FontTypes.WindowsFont)
            {
                return result;
            }

            try
            {
                Font font = field.WindowsFont;

                Rectangle availableRect = barcodeSymbol.GetOcrDrawRectangle(Text, barcodeSymbol.Rectangle, 1);

                using (Bitmap phantomPic = new Bitmap(availableRect.Width, availableRect.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics phantomGraphics = Graphics.FromImage(phantomPic))
                    {
                        // 背景白
                        phantomGraphics.FillRectangle(Brushes.White, new Rectangle(0, 0, phantomPic.Width, phantomPic.Height));

                        // 描画
                        Rectangle pos = barcodeSymbol.DrawWindowsFont(phantomGraphics, this);

                        // 試し刷り用の編集結果が設定のポジションからはみ出た場合の、サイズ調整処理
                        if (pos.X < 0)
                        {
                            pos.Width = pos.Width + pos.X;
                            pos.X = 0;
                        }
                        if (pos.Y < 0)
                        {
                            pos.Height = pos.Height + pos.Y;
                            pos.Y = 0;
                        }
                        if (pos.Right > phantomPic.Width)
                        {
                            pos.Width = phantomPic.Width - pos.X;
                        }
                        if (pos.Bottom > phantomPic.Height)
                        {
                            pos.Height = phantomPic.Height - pos.Y;
                        }

                        // 編集結果をビットマップに詰めて格納
                        result = new EditGraphic(phantomPic, pos);
                    }
                }
            }
            catch (FontNotFoundException ex)
            {
                throw new FontNotFoundException(DalleTro.Language.ErrorMessage.EditFieldWindowsFontNotFoundError, ex);
            }

            return result;
        }

        public static string GetDefaultValue(LayoutItemBarcodeOcr barcodeOcr, LayoutItemFinder finder, EditBarcode.BarcodeEditMode barcodeEditMode)
        {
            string value;
            try
            {
                string barcodeFixedValue = EditBarcode.GetDefaultValue(barcodeOcr.Parent, EditBarcode.BarcodeEditMode.Field);
                switch (barcodeOcr.DataType)
                {
                    case DataTypes.Joined:
                        value = EditBarcodeOcrJoinBarcodeFixedValue(barcodeOcr, barcodeFixedValue);
                        break;
                    case DataTypes.Reference:
                        value = barcodeFixedValue;
                        break;
                    default:
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
                }
            }
            catch
            {
                value = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, barcodeOcr.FieldLength, barcodeOcr.Encoding);
            }
            return value;
        }
    }
}
