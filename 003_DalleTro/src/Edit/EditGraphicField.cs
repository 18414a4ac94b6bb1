/*
 * Builds the print text and, where a table supplies one, the bitmap for a graphic layout field. A
 * caller chooses one of two static entry points: GetPreEditResult runs PerformPreEdit, and
 * GetEditResult runs PerformEdit for a given page. PerformEdit checks that the graphic table is
 * enabled and dispatches on the field's DataType to the Text, Input, Joined or Reference step,
 * each of which sets Text and Result. If TableConversion is on, it then runs the table step, which
 * maps that Text to new text and to the stored bitmap. Failures from these steps become either an
 * Error result or, in dump modes, a default bitmap scaled to the field size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Properties;

namespace DalleTro.Edit
{
    public class EditGraphicField : EditField
    {
        // Fields
        private Bitmap mGraphic;

        // Constructors
        protected EditGraphicField(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode)
            : base(graphicField, mode)
        {
            this.mGraphic = null;
        }

        // プロパティ
        public Bitmap Graphic
        {
            get
            {
                return this.mGraphic;
            }
        }

        // 編集値の取得処理（static）
        public static EditGraphicField GetPreEditResult(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode)
        {
            EditGraphicField result = new EditGraphicField(graphicField, mode);

            // PerformPreEdit catches its own exceptions, so the returned object holds an Error
            // result rather than throwing.
            result.PerformPreEdit();

            return result;
        }

        public static EditGraphicField GetEditResult(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode, int page)
        {
            EditGraphicField result = new EditGraphicField(graphicField, mode);

            // page is passed on only to the Joined and Reference steps.
            result.PerformEdit(page);

            return result;
        }

        // 実装
        protected void PerformPreEdit()
        {
            try
            {
                // Pre-edit handles only Text and Input; every other DataType, Joined and Reference
                // included, falls to the default case with empty text.
                LayoutItemGraphicField graphicField = (LayoutItemGraphicField)this.Field;

                Encoding encoding = graphicField.Encoding;
                int byteCount;

                switch (graphicField.DataType)
                {
                    case DataTypes.Text:
                        this.Text = graphicField.Text;
                        if (string.IsNullOrEmpty(this.Text))
                        {
                            this.Result = EditResultType.NoData;
                        }
                        else
                        {
                            this.Result = EditResultType.Normal;
                        }
                        break;
                    case DataTypes.Input:
                        // In Preview and TestPrint the input value is shown: with Fixed usage it
                        // is appended to the fixed Text, otherwise it replaces it; every other
                        // mode uses the fixed Text alone.
                        switch (this.Mode)
                        {
                            case LayoutItem.EditMode.Preview:
                            case LayoutItem.EditMode.TestPrint:
                                if (graphicField.TextUseage == TextUseageTypes.Fixed)
                                {
                                    this.Text = graphicField.Text + graphicField.InputValue;
                                }
                                else
                                {
                                    this.Text = graphicField.InputValue;
                                }
                                break;
                            default:
                                this.Text = graphicField.Text;
                                break;
                        }

                        // The length is measured in bytes of the field's own encoding, not in
                        // characters; a null Text makes GetByteCount throw, and the catch below
                        // turns that into Error.
                        byteCount = encoding.GetByteCount(this.Text);
                        // Fixed text that already fills the field needs no further input. For
                        // example, with Length 4 and single-byte text "ABCD" the count is 4, so
                        // the result is Normal; "AB" gives 2 and the result is Input.
                        if ((graphicField.TextUseage == TextUseageTypes.Fixed) && (byteCount >= graphicField.Length))
                        {
                            this.Result = EditResultType.Normal;
                        }
                        else
                        {
                            this.Result = EditResultType.Input;
                        }
                        break;
                    default:
                        // その他の場合は印字文字列なし
                        this.Text = string.Empty;
                        this.Result = EditResultType.Normal;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception here is recorded as an Error result with its message instead of
                // being thrown.
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }
        }

        protected void PerformEdit(int page)
        {
            LayoutItemGraphicField graphicField = (LayoutItemGraphicField)this.Field;
            try
            {
                // 画像テーブル使用チェック
                ProjectItemFinder finder = graphicField.ProjectFinder;
                // With no project finder the enable check is skipped and editing goes ahead.
                if (finder != null && !finder.IsGraphicTableEnabled)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.GraphicTableIsDisabled);
                }

                switch (graphicField.DataType)
                {
                    case DataTypes.Text:
                        EditGraphicFieldText(graphicField, this.Mode);
                        break;
                    case DataTypes.Input:
                        EditGraphicFieldInput(graphicField, this.Mode);
                        break;
                    case DataTypes.Joined:
                        EditGraphicFieldJoin(graphicField, graphicField.LayoutFinder, this.Mode, page);
                        break;
                    case DataTypes.Reference:
                        EditGraphicFieldReference(graphicField, graphicField.LayoutFinder, this.Mode, page);
                        break;
                    default:
                        throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
                }

                // Table conversion runs after the data type step, because it uses the Text that
                // step produced as its lookup key.
                if (graphicField.TableConversion)
                {
                    try
                    {
                        EditGraphicFieldTable(graphicField, this.Mode);
                    }
                    catch (TableDataNotFoundException ex)
                    {
                        switch (this.Mode)
                        {
                            case LayoutItem.EditMode.DumpPreview:
                            case LayoutItem.EditMode.DumpPrint:
                                // In dump modes, a missing table entry for a field still waiting
                                // for input is turned into the dump-default case. The new
                                // exception is thrown inside the outer try, so the catch at 180
                                // handles it; every other rethrow reaches the general catch and
                                // becomes Error.
                                if (this.Result == EditResultType.Input)
                                {
                                    // ダンプ印刷で入力状態の場合は規定値での印字とする
                                    throw new DumpInputDefaultValueRequiredException(ex.Message, ex);
                                }
                                else 
                                {
                                    throw;
                                }
                            default:
                                throw;
                        }
                    }
                }
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                // ダンプ印字規定値の画像データに変更する
                this.Text = string.Empty;
                // The dump default replaces any text with a bitmap sized to the field, chosen by
                // head density.
                this.mGraphic = GetDumpDefaultInputValue(graphicField);
                this.Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                this.Text = string.Empty;
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }
            
            // Only a Normal result with neither text nor bitmap is downgraded to NoData; Input,
            // Error and dump-default results keep their state.
            if (string.IsNullOrEmpty(this.Text) && this.mGraphic == null && this.Result == EditResultType.Normal)
            {
                this.Result = EditResultType.NoData;
            }

            // フィールド名チェック
            CheckFieldName(graphicField);
            
            // データ長チェック
            CheckLength(graphicField);

            // データ設定チェック
            CheckDataSet(graphicField);
        }

        private void EditGraphicFieldText(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode)
        {
            // テキスト型の使用可否チェック
            graphicField.CheckEnabledDataTypeText();
            
            // In Command mode with DataSet on, a blank string of Length bytes is sent so that the
            // value can be entered at print time.
            if ((mode == LayoutItem.EditMode.Command) && graphicField.DataSet)
            {
                // 全て空白の印字文字列で、印字時の入力編集を有効にする
                this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, graphicField.Length, graphicField.Encoding);
            }
            else
            {
                // そのまま印字文字列にセットする
                EditField result = GetPreEditResult(graphicField, mode);
                this.Text = result.Text;
                this.Result = result.Result;
                // The pre-edit error is rethrown so that PerformEdit's catch records it as an
                // Error with the same message.
                if (this.Result == EditResultType.Error)
                {
                    throw new InvalidOperationException(result.ErrorMessage);
                }
            }
        }

        private void EditGraphicFieldInput(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode)
        {
            // 入力型の使用可否チェック
            graphicField.CheckEnabledDataTypeInput();

            // 印字エンコーディング
            Encoding encoding = graphicField.Encoding;

            // "固定"は入力文字の検査を実施する
            if (graphicField.TextUseage == TextUseageTypes.Fixed)
            {
                // The parameter name comes from the Text property's descriptor, so the character
                // check reports against that property.
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(graphicField, "Text", false);
                string parameterName = PropertyInputCheck.GetParameterName(property);
                
                PropertyInputCheck.CheckInputCharacterCheckType(graphicField.Text, graphicField.InputCharCheckType, null, parameterName);
            }

            if (mode == LayoutItem.EditMode.Command)
            {
                // 固定文字列が規定バイト数以上の場合はそのまま印字文字列として出力する
                string text = graphicField.Text;
                int byteCount = encoding.GetByteCount(text);
                // This applies the same Fixed byte-count rule as pre-edit, but here the blank fill
                // uses FieldLength rather than Length.
                if ((graphicField.TextUseage == TextUseageTypes.Fixed) && (byteCount >= graphicField.Length))
                {
                    this.Text = text;
                    this.Result = EditResultType.Normal;
                }
                else
                {
                    // ※以上以外は全て空白の印字文字列で、印字時の入力編集を有効にする
                    this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, graphicField.FieldLength, encoding);
                    this.Result = EditResultType.Input;
                }
            }
            else
            {
                switch (mode)
                {
                    // In dump modes, an input field without a valid dump default ends in the
                    // dump-default bitmap through PerformEdit's catch at 180.
                    case LayoutItem.EditMode.DumpPreview:
                    case LayoutItem.EditMode.DumpPrint:
                        // ダンプ印刷では、規定値入力が有効でない場合は規定値での印字とする
                        if (!graphicField.IsValidDumpInputDefaultValue)
                        {
                            throw new DumpInputDefaultValueRequiredException();
                        }
                        break;
                }

                EditField result = GetPreEditResult(graphicField, mode);
                this.Text = result.Text;
                this.Result = result.Result;
                if (this.Result == EditResultType.Error)
                {
                    throw new InvalidOperationException(result.ErrorMessage);
                }
            }
        }

        private void EditGraphicFieldJoin(LayoutItemGraphicField graphicField, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
        {
            // 連結型の使用可否チェック
            graphicField.CheckEnabledDataTypeJoined();

            // 連結情報チェック
            EditField.CheckJoinItem(graphicField);

            // 印字エンコーディング
            Encoding encoding = graphicField.Encoding;

            switch (mode)
            {
                case LayoutItem.EditMode.ExCommand:
                case LayoutItem.EditMode.Command:
                    // Command modes run a Design-mode edit only to surface errors; its text is
                    // discarded and a blank of FieldLength is sent instead.
                    EditField textResult = graphicField.GetEditField(LayoutItem.EditMode.Design, page);
                    if (textResult.Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(textResult.ErrorMessage);
                    }

                    // Sequence information is built only when the device reports advanced sequence
                    // numbers; otherwise it is cleared.
                    if (graphicField.InputDeviceInfo == null || !graphicField.InputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber)
                    {
                        this.SequenceInfo = null;
                    }
                    else
                    {
                        this.SequenceInfo = EditField.EditJoinSequence(graphicField, finder.AllFields);
                    }

                    this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, graphicField.FieldLength, encoding);
                    this.Result = EditResultType.Normal;
                    break;
                default:
                    EncodedString text = EditField.EditJoin(graphicField, finder, mode, page, null, out bool isExtChar);
                    this.Text = text.ToString();
                    // Extended characters in the joined text make the field an input field,
                    // whatever its length.
                    if (isExtChar == true)
                    {
                        this.Result = EditResultType.Input;
                    }
                    else
                    {
                        this.Result = this.Text.Length > 0 ? EditResultType.Normal : EditResultType.NoData;
                    }
                    break;
            }
        }

        private void EditGraphicFieldReference(LayoutItemGraphicField graphicField, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
        {
            // 参照型の使用可否チェック
            graphicField.CheckEnabledDataTypeReference();

            // 参照情報チェック
            EditField.CheckReferenceField(graphicField);

            switch (mode)
            {
                case LayoutItem.EditMode.ExCommand:
                case LayoutItem.EditMode.Command:
                    // Command modes first check this field's own Design-mode edit; the referenced
                    // field's edit below still runs in every mode.
                    EditField result = graphicField.GetEditField(LayoutItem.EditMode.Design, page);
                    if (result.Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(result.ErrorMessage);
                    }
                    break;
            }

            // 参照フィールド取得
            LayoutItemField referenceField = graphicField.ReferenceField;
            if (referenceField == null)
            {
                throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
            }

            // 参照フィールド印字文字列取得
            EditField referenceResult = referenceField.GetEditField(mode);
            // A referenced field that fell back to its dump default makes this field fall back
            // too, through the catch at 180.
            if (referenceResult.Result == EditResultType.DumpDefaultInputValue)
            {
                throw new DumpInputDefaultValueRequiredException();
            }

            this.Text = referenceResult.Text;
            this.SequenceInfo = referenceResult.SequenceInfo;
            this.Result = referenceResult.Result;
            // The bitmap is copied only when the referenced field is itself a graphic field;
            // otherwise mGraphic keeps its current value.
            if (referenceResult is EditGraphicField referenceGraphicField)
            {
                this.mGraphic = referenceGraphicField.Graphic;
            }
            
            if (this.Result == EditResultType.Error)
            {
                // Leading spaces are trimmed from the reference name before it is shown in the
                // error message.
                string name = graphicField.ReferenceFieldName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditReferenceFieldDataError, name, referenceResult.ErrorMessage);
                throw new InvalidOperationException(message);
            }
        }

        private void EditGraphicFieldTable(LayoutItemGraphicField graphicField, LayoutItem.EditMode mode)
        {
            // 印字エンコーディング
            Encoding encoding = graphicField.Encoding;

            // Command mode validates the source data in Design mode, then sends a blank text of
            // FieldLength marked as Input, without any table lookup.
            if (mode == LayoutItem.EditMode.Command)
            {
                // 元データの印字文字列のチェックだけ行ってから全て空白の印字文字列で、
                // 印字時の入力編集を有効にする
                EditField result1 = graphicField.GetEditField(LayoutItem.EditMode.Design);
                if (result1.Result == EditResultType.Error)
                {
                    throw new InvalidOperationException(result1.ErrorMessage);
                }

                this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, graphicField.FieldLength, encoding);
                this.Result = EditResultType.Input;
                return;
            }

            int tableNo = graphicField.TableNo;
            ProjectItemFinder finder = graphicField.ProjectFinder;
            ProjectTable projectTable = finder == null ? null : finder.GetProjectTable(tableNo);
            Table imageTable;
            // A null finder or an unknown table number leads to the no-table error below; a table
            // of a non-graphic type fails with a type error instead.
            if (projectTable == null)
            {
                imageTable = null;
            }
            else if (projectTable.TableType == TableTypes.Graphic)
            {
                imageTable = projectTable.GetTable();
            }
            else
            {
                // 画像型ではない
                throw new InvalidOperationException(Language.ErrorMessage.EditTableTypeError);
            }

            if (imageTable == null)
            {
                // テーブルが見つからない
                throw new InvalidOperationException(Language.ErrorMessage.EditNoTableError);
            }

            if (graphicField.InputDeviceInfo != null)
            {
                // 変換テーブルが使用可能でない場合はエラーとする
                InputDeviceInfo info = graphicField.InputDeviceInfo;
                if (!info.TableInfo.IsEnabled(tableNo))
                {
                    // projectTable cannot be null here, because a null projectTable leaves
                    // imageTable null and the check above has already thrown.
                    string name = projectTable.ToString();
                    string message = string.Format(Language.ErrorMessage.EditTableUnavailable, name);
                    throw new InvalidOperationException(message);
                }
            }

            // ExCommand passes the table checks but does no lookup, so it keeps the Text from the
            // data type step.
            if (mode != LayoutItem.EditMode.ExCommand)
            {
                // 連結型・参照型の場合は結合文字を使用する
                bool isUseJointChar;
                switch (graphicField.DataType)
                {
                    case DataTypes.Joined:
                    case DataTypes.Reference:
                        isUseJointChar = true;
                        break;
                    default:
                        isUseJointChar = false;
                        break;
                }

                try
                {
                    // 変換テーブルに一致した印字文字列と画像を格納する
                    string fixText = Text;
                    this.Text = EditField.EditTable(tableNo, fixText, finder, isUseJointChar, out bool isChanged);
                    this.mGraphic = EditField.EditGraphicTable(tableNo, fixText, finder, isUseJointChar, out isChanged);
                    // A 1×1 bitmap from the table is treated as no image.
                    if (this.mGraphic != null && this.mGraphic.Width == 1 && this.mGraphic.Height == 1)
                    {
                        this.mGraphic = null;
                    }

                    if (isChanged)
                    {
                        this.Result = EditResultType.Input;
                    }

                    // 印字文字列フィールドの情報で埋め処理を実行する（右寄せ、左寄せ等）
                    this.Text = EditField.EditFilling(this.Text, graphicField.Filling, graphicField.Length, encoding);
                }
                catch (NoTableInputValueException)
                {
                    // In dump modes the exception propagates out of this method; in all other
                    // modes the field is left blank with no image.
                    switch (mode)
                    {
                        case LayoutItem.EditMode.DumpPreview:
                        case LayoutItem.EditMode.DumpPrint:
                            throw;
                        default:
                            // ↑以外は印字文字列空白状態
                            this.Text = string.Empty;
                            this.mGraphic = null;
                            break;
                    }
                }
                catch (TableDataNotFoundException)
                {
                    if (mode == LayoutItem.EditMode.Design && this.Result == EditResultType.Input)
                    {
                        this.Text = string.Empty;
                        this.mGraphic = null;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 指定したビットマップが空白状態かチェックする
        /// </summary>
        /// <param name="bitmap">チェック対象のビットマップ</param>
        /// <returns>true:空白状態 false:空白でない</returns>
        public static bool IsEmptyBitmap(Bitmap bitmap)
        {
            // The scan runs column by column and stops at the first pixel whose ARGB value differs
            // from opaque white, so transparent white counts as non-blank. A 0×0 bitmap returns
            // true.
            bool value = true;
            Size size = bitmap.Size;
            using (Bitmap2 image = new Bitmap2(bitmap))
            {
                for (int x = 0; x < size.Width; ++x)
                {
                    for (int y = 0; y < size.Height; ++y)
                    {
                        Color color = image.GetPixel(x, y);
                        if (color.ToArgb() != Color.White.ToArgb())
                        {
                            value = false;
                            break;
                        }
                    }

                    // The inner break only ends the y loop, so this check is needed to stop the x
                    // loop as well.
                    if (!value)
                    {
                        break;
                    }
                }
            }
            
            return value;
        }

        /// <summary>
        /// 指定フィールドのダンプ印字規定値ビットマップを参照する
        /// </summary>
        /// <param name="graphicField">変換対象フィールド</param>
        public static Bitmap GetDefaultBitmap(LayoutItemGraphicField graphicField)
        {
            // 印字ヘッド密度
            float headDensity = graphicField.PrinterInfo == null ? 0 : graphicField.PrinterInfo.BasicInfo.HeadDensity;
            Bitmap result;
            // A missing PrinterInfo gives density 0 and selects the 8 dots/mm image; for example,
            // 11.8 selects the 8 dots/mm image and 12 selects the 12 dots/mm image.
            if (headDensity < 12)
            {
                // 8ドット/mm用
                result = Images.DefaultGraphic8;
            }
            else
            {
                // 12ドット/mm用
                result = Images.DefaultGraphic12;
            }
            return result;
        }

        /// <summary>
        /// 指定フィールドのダンプ印字規定値ビットマップを参照する
        /// </summary>
        /// <param name="graphicField">変換対象フィールド</param>
        public static Bitmap GetDumpDefaultInputValue(LayoutItemGraphicField graphicField)
        {
            // 印字ヘッド密度に従ったダンプ印字規定値の画像を取得する
            Bitmap sourceImage = GetDefaultBitmap(graphicField);
            
            // 画像フィールドの大きさ
            Rectangle fieldRect = graphicField.Rectangle;

            // フィールドの大きさに合わせたビットマップを作成して2値化する
            Rectangle srcRect = new Rectangle(0, 0, sourceImage.Width, sourceImage.Height);
            // The whole source image is stretched to the field's width and height; for example, a
            // 50×50 source in a 200×100 field is scaled to 200×100 without keeping its aspect
            // ratio.
            Rectangle dstRect = new Rectangle(0, 0, fieldRect.Width, fieldRect.Height);

            using (Bitmap dstImage = new Bitmap(dstRect.Width, dstRect.Height))
            {
                using (Graphics gfx = Graphics.FromImage(dstImage))
                {
                    gfx.DrawImage(sourceImage, dstRect, srcRect, GraphicsUnit.Pixel);
                }

                // dstImage is disposed when this block exits, after TransformFormat has produced
                // the value that is returned.
                return Bitmap2.TransformFormat(dstImage, Bitmap2.BinarizationMethodTypes.Threshold);
            }
        }
    }
}
