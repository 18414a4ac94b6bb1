/*
 * Exposes, for each join entry of a field item, its copy length, inclusive copy end and paste
 * start, plus the first eight fill directions. Each is a numbered property that indexes into a
 * whole-item array rebuilt from Join on every read. Lengths are derived per join type, ends come
 * from starts plus lengths, and paste starts chain the lengths of earlier enabled joins. So
 * changing one enabled join's length moves its end and the paste start of the enabled joins after
 * it. Both setters store only FieldCopyLength inside an undo transaction, after validation, then
 * refresh the search barcode and resize the item. The min/max and enabled helpers give a length's
 * allowed range and editability, with the maximum limited by the room other enabled joins leave
 * under LengthMax.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    /// <summary>
    /// フィールドを持つ項目情報の抽象クラスです。
    /// </summary>
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region プロパティ
        #region ファイル編集関連

        #region 結合10

        /// <summary>
        /// 結合情報10：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin10FieldCopyLength")]
        [Browsable(false)]
        public int Join10FieldCopyLength
        {
            // Index 9 of the derived array, so a Text, BinaryData, ExChar or PriceCheckDigit join
            // reports its derived byte count here rather than its stored FieldCopyLength.
            get
            {
                return JoinFieldCopyLength[9];
            }
            set
            {
                // Routes through SetJoinFieldCopyLength, so the value is validated, written inside
                // an undo transaction and followed by SetSize instead of being assigned directly.
                SetJoinFieldCopyLength(9, value);
            }
        }

        #endregion
        #region 結合11

        /// <summary>
        /// 結合情報11：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin11FieldCopyLength")]
        [Browsable(false)]
        public int Join11FieldCopyLength
        {
            // Join must hold at least 11 entries; otherwise reading index 10 of the array throws
            // IndexOutOfRangeException.
            get
            {
                return JoinFieldCopyLength[10];
            }
            set
            {
                // Writing the value already stored in join 11's entry returns at once, with no
                // transaction or resize.
                SetJoinFieldCopyLength(10, value);
            }
        }

        #endregion
        #region 結合12

        /// <summary>
        /// 結合情報12：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin12FieldCopyLength")]
        [Browsable(false)]
        public int Join12FieldCopyLength
        {
            // The whole length array is rebuilt on each read, so this getter costs one pass over
            // every join.
            get
            {
                return JoinFieldCopyLength[11];
            }
            set
            {
                // If the search barcode refresh raises a WarningException, the message is shown
                // and join 12's new length is kept.
                SetJoinFieldCopyLength(11, value);
            }
        }

        #endregion
        #region 結合13

        /// <summary>
        /// 結合情報13：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin13FieldCopyLength")]
        [Browsable(false)]
        public int Join13FieldCopyLength
        {
            // For an ExChar join this always reads 2, whatever length is stored.
            get
            {
                return JoinFieldCopyLength[12];
            }
            set
            {
                // Any exception other than a warning after the write rolls the transaction back
                // and is rethrown.
                SetJoinFieldCopyLength(12, value);
            }
        }

        #endregion
        #region 結合14

        /// <summary>
        /// 結合情報14：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin14FieldCopyLength")]
        [Browsable(false)]
        public int Join14FieldCopyLength
        {
            // A PriceCheckDigit join reads 1 here.
            get
            {
                return JoinFieldCopyLength[13];
            }
            set
            {
                // Only the stored FieldCopyLength of join 14 changes; its end and the paste starts
                // after it follow from that on the next read.
                SetJoinFieldCopyLength(13, value);
            }
        }

        #endregion
        #region 結合15

        /// <summary>
        /// 結合情報15：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin15FieldCopyLength")]
        [Browsable(false)]
        public int Join15FieldCopyLength
        {
            // A BinaryData join reports the length of its byte array, e.g. 3 for a three-byte
            // array.
            get
            {
                return JoinFieldCopyLength[14];
            }
            set
            {
                // When join 15 is enabled, a new length here moves the paste start of the next
                // enabled join by the same difference.
                SetJoinFieldCopyLength(14, value);
            }
        }

        #endregion
        #region 結合16

        /// <summary>
        /// 結合情報16：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin16FieldCopyLength")]
        [Browsable(false)]
        public int Join16FieldCopyLength
        {
            // FieldCopy and FieldCopyUserDefinition joins read back exactly their stored length.
            get
            {
                return JoinFieldCopyLength[15];
            }
            set
            {
                // Validation runs before the write, so a rejected value leaves join 16's stored
                // length unchanged.
                SetJoinFieldCopyLength(15, value);
            }
        }

        #endregion
        #region 結合17

        /// <summary>
        /// 結合情報17：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin17FieldCopyLength")]
        [Browsable(false)]
        public int Join17FieldCopyLength
        {
            get
            {
                // In a barcode wizard a Text join reads its stored length; outside it, the byte
                // count of its text.
                return JoinFieldCopyLength[16];
            }
            set
            {
                // Comparison is with the stored length, so for a Text join outside the wizard a
                // value equal to the displayed byte count can still start a transaction.
                SetJoinFieldCopyLength(16, value);
            }
        }

        #endregion
        #region 結合18

        /// <summary>
        /// 結合情報18：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin18FieldCopyLength")]
        [Browsable(false)]
        public int Join18FieldCopyLength
        {
            get
            {
                // Disabled joins still get a length here; only the total, paste-start and max
                // calculations skip them.
                return JoinFieldCopyLength[17];
            }
            set
            {
                // A successful change also alters the max allowed for every other join, since that
                // max subtracts this join's length when it is enabled.
                SetJoinFieldCopyLength(17, value);
            }
        }

        #endregion
        #region 結合19

        /// <summary>
        /// 結合情報19：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin19FieldCopyLength")]
        [Browsable(false)]
        public int Join19FieldCopyLength
        {
            get
            {
                // Index 18 requires Join to have at least 19 entries.
                return JoinFieldCopyLength[18];
            }
            set
            {
                // SetSize runs after the change so the item's size reflects the new total of
                // enabled lengths.
                SetJoinFieldCopyLength(18, value);
            }
        }

        #endregion
        #region 結合20

        /// <summary>
        /// 結合情報20：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin20FieldCopyLength")]
        [Browsable(false)]
        public int Join20FieldCopyLength
        {
            get
            {
                // Same derived value that GetJoinFieldCopyLengthForCommand(19) returns.
                return JoinFieldCopyLength[19];
            }
            set
            {
                // The transaction is committed in the finally even if validation throws.
                SetJoinFieldCopyLength(19, value);
            }
        }

        #endregion
        #region 結合21

        /// <summary>
        /// 結合情報21：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin21FieldCopyLength")]
        [Browsable(false)]
        public int Join21FieldCopyLength
        {
            get
            {
                // Derived on read; nothing is cached between calls.
                return JoinFieldCopyLength[20];
            }
            set
            {
                // Goes through the same path as the other numbered setters, with index 20.
                SetJoinFieldCopyLength(20, value);
            }
        }

        #endregion
        #region 結合22

        /// <summary>
        /// 結合情報22：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin22FieldCopyLength")]
        [Browsable(false)]
        public int Join22FieldCopyLength
        {
            get
            {
                // A Text join outside a barcode wizard reads the byte count of its text, e.g. 3
                // for a text whose three characters encode as one byte each.
                return JoinFieldCopyLength[21];
            }
            set
            {
                // Equal stored and new values skip the whole update.
                SetJoinFieldCopyLength(21, value);
            }
        }

        #endregion
        #region 結合23

        /// <summary>
        /// 結合情報23：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin23FieldCopyLength")]
        [Browsable(false)]
        public int Join23FieldCopyLength
        {
            get
            {
                // Index 22 of the array that has one entry per Join element.
                return JoinFieldCopyLength[22];
            }
            set
            {
                // Validated, stored and followed by a search barcode refresh and resize.
                SetJoinFieldCopyLength(22, value);
            }
        }

        #endregion
        #region 結合24

        /// <summary>
        /// 結合情報24：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin24FieldCopyLength")]
        [Browsable(false)]
        public int Join24FieldCopyLength
        {
            get
            {
                // An ExChar join reads 2 and a PriceCheckDigit join reads 1 here.
                return JoinFieldCopyLength[23];
            }
            set
            {
                // Writes join 24's stored FieldCopyLength via SetJoinFieldCopyLength(23, value).
                SetJoinFieldCopyLength(23, value);
            }
        }

        #endregion
        #region 結合25

        /// <summary>
        /// 結合情報25：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin25FieldCopyLength")]
        [Browsable(false)]
        public int Join25FieldCopyLength
        {
            get
            {
                // Reading index 24 throws IndexOutOfRangeException when Join holds 24 or fewer
                // entries.
                return JoinFieldCopyLength[24];
            }
            set
            {
                // A warning from the search barcode refresh leaves the new length in place.
                SetJoinFieldCopyLength(24, value);
            }
        }

        #endregion
        #region 結合26

        /// <summary>
        /// 結合情報26：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin26FieldCopyLength")]
        [Browsable(false)]
        public int Join26FieldCopyLength
        {
            get
            {
                // Types not handled specially fall back to the stored length.
                return JoinFieldCopyLength[25];
            }
            set
            {
                // Failures other than warnings during the refresh undo the write before
                // rethrowing.
                SetJoinFieldCopyLength(25, value);
            }
        }

        #endregion
        #region 結合27

        /// <summary>
        /// 結合情報27：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin27FieldCopyLength")]
        [Browsable(false)]
        public int Join27FieldCopyLength
        {
            get
            {
                // The derived value, not necessarily what the setter compares against.
                return JoinFieldCopyLength[26];
            }
            set
            {
                // Changes here feed JoinFieldCopyLengthTotal only while join 27 is enabled.
                SetJoinFieldCopyLength(26, value);
            }
        }

        #endregion
        #region 結合28

        /// <summary>
        /// 結合情報28：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin28FieldCopyLength")]
        [Browsable(false)]
        public int Join28FieldCopyLength
        {
            get
            {
                // Derived per join type from join 28's entry.
                return JoinFieldCopyLength[27];
            }
            set
            {
                // Goes through validation, the undo transaction and SetSize.
                SetJoinFieldCopyLength(27, value);
            }
        }

        #endregion
        #region 結合29

        /// <summary>
        /// 結合情報29：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin29FieldCopyLength")]
        [Browsable(false)]
        public int Join29FieldCopyLength
        {
            get
            {
                // Index 28; Join needs at least 29 entries.
                return JoinFieldCopyLength[28];
            }
            set
            {
                // Returns without changes when the stored value already matches.
                SetJoinFieldCopyLength(28, value);
            }
        }

        #endregion
        #region 結合30

        /// <summary>
        /// 結合情報30：フィールド複写 - 長さ。
        /// </summary>
        /// <value>長さ。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin30FieldCopyLength")]
        [Browsable(false)]
        public int Join30FieldCopyLength
        {
            get
            {
                // Index 29 is the last element this file reads, so Join needs at least 30 entries.
                return JoinFieldCopyLength[29];
            }
            set
            {
                // Sets join 30's stored length through the shared setter.
                SetJoinFieldCopyLength(29, value);
            }
        }

        #endregion

        /// <summary>
        /// 結合結果のバイト数。
        /// </summary>
        [Browsable(false)]
        public int[] JoinFieldCopyLength
        {
            // Builds a new array on every read, one entry per Join element, including disabled
            // ones.
            get
            {
                // Only a barcode item with Wizard set counts as wizard; every other item derives
                // Text lengths from the text bytes.
                bool wizard = (this is LayoutItemBarcode) ? ((LayoutItemBarcode)this).Wizard : false;
                LayoutFileItemJoin[] layoutFileItemJoinArray = Join;
                int length = layoutFileItemJoinArray.Length;
                int[] fieldCopyLengthArray = new int[length];
                for (int i = 0; i < length; i++)
                {
                    LayoutFileItemJoin layoutFileItemJoin = layoutFileItemJoinArray[i];
                    int fieldCopyLength;
                    // The length is derived from the join type rather than always read from the
                    // stored FieldCopyLength.
                    switch (layoutFileItemJoin.JoinType)
                    {
                        case JoinTypes.Text:
                            if (wizard)
                            {
                                // In the wizard the stored length is kept for text joins instead
                                // of being recomputed from the text.
                                fieldCopyLength = layoutFileItemJoin.FieldCopyLength;
                            }
                            else
                            {
                                // Outside the wizard the stored value is ignored and the text is
                                // measured in the item's Encoding.
                                fieldCopyLength = Encoding.GetByteCount(layoutFileItemJoin.Text);
                            }
                            break;
                        case JoinTypes.BinaryData:
                            // Raw bytes count one for one.
                            fieldCopyLength = layoutFileItemJoin.BinaryData.Length;
                            break;
                        case JoinTypes.ExChar:
                            // Each ExChar join takes two bytes whatever its stored length.
                            fieldCopyLength = 2;
                            break;
                        case JoinTypes.PriceCheckDigit:
                            // A price check digit always occupies one byte.
                            fieldCopyLength = 1;
                            break;
                        default:
                            // FieldCopy, FieldCopyUserDefinition and any other type use the stored
                            // FieldCopyLength.
                            fieldCopyLength = layoutFileItemJoin.FieldCopyLength;
                            break;
                    }
                    fieldCopyLengthArray[i] = fieldCopyLength;
                }
                return fieldCopyLengthArray;
            }
        }

        /// <summary>
        /// 結合結果のバイト数。
        /// </summary>
        [Browsable(false)]
        public int JoinFieldCopyLengthTotal
        {
            get
            {
                // Only enabled joins count: lengths [4, 2, 5] with enabled [true, false, true]
                // give 9. With no joins the result is 0.
                int joinCount = Join.Length;
                int fieldCopyLengthTotal = 0;
                // JoinEnabled is indexed with every i below Join.Length, so it must have at least
                // that many entries.
                bool[] joinEnableds = JoinEnabled;
                int[] joinFieldCopyLengths = JoinFieldCopyLength;
                for (int i = 0; i < joinCount; i++)
                {
                    if (joinEnableds[i])
                    {
                        fieldCopyLengthTotal += joinFieldCopyLengths[i];
                    }
                }
                return fieldCopyLengthTotal;
            }
        }

        /// <summary>
        /// 指定したインデックスの結合情報：フィールド複写 - 長さを参照します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <returns>長さ。</returns>
        public int GetJoinFieldCopyLengthForCommand(int index)
        {
            // Returns the derived length, the same value as the numbered getters; an index outside
            // Join throws IndexOutOfRangeException.
            return JoinFieldCopyLength[index];
        }

        /// <summary>
        /// 指定したインデックスの結合情報：フィールド複写 - 長さのセット処理を行います。
        /// 全体的な必要更新機能も含みます。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <param name="value">設定すべき値。</param>
        public void SetJoinFieldCopyLength(int index, int value)
        {
            // Works on the stored entry; the no-op check compares with its stored FieldCopyLength,
            // not with the derived value JoinFieldCopyLength reports.
            LayoutFileItemJoin editingData = Join[index];
            int oldValue = editingData.FieldCopyLength;
            // Equal values return at once, with no transaction, validation or resize.
            if (oldValue != value)
            {
                // Every step after this point belongs to one undo transaction that the finally
                // closes.
                LayoutUndoTransaction transaction = StartTransaction();
                try
                {
                    // The property descriptor handed to the validator is looked up by this
                    // composed name on the item.
                    string propertyName = GetJoinPropertyName(index) + "FieldCopyLength";
                    PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(this, propertyName, false);
                    // Validation runs before any write. If it throws, nothing is stored and the
                    // exception leaves through the finally, which still commits the transaction.
                    PropertyInputCheck.CheckInputJoinFieldCopyLength(index, value, this, propertyDescriptor);
                    // Only FieldCopyLength is written. End and paste positions are derived from it
                    // on the next read.
                    this.SetFieldValue(transaction, editingData, "FieldCopyLength", value);
                    try
                    {
                        // Called after the write, so it runs with the new length already in place.
                        UpdateSearchBarcode(false);
                    }
                    catch (WarningException warningException)
                    {
                        // A WarningException does not undo the change: the message is shown and
                        // the method goes on to resize and commit.
                        MessageBox.Show(
                             warningException.Message,
                             LibraryConfiguration.Default.ApplicationTitle,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Warning);
                    }
                    catch
                    {
                        // Any other exception rolls the transaction back and is rethrown; the
                        // outer finally then still calls CommitTransaction.
                        this.RollbackTransaction(transaction);
                        throw;
                    }
                    // Reached only when the refresh succeeded or ended in a warning.
                    this.SetSize();
                }
                finally
                {
                    // Runs on every path that opened the transaction, including after a validation
                    // failure or a rollback.
                    this.CommitTransaction(transaction);
                }
            }
        }

        /// <summary>
        /// 指定したインデックスの結合情報：フィールド複写 - 長さが有効かどうかを取得します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <returns>有効の場合はtrue。</returns>
        public bool IsEnabledJoinFieldCopyLength(int index)
        {
            // Whether one join's length can be edited: false for a disabled join and for any type
            // other than FieldCopy and FieldCopyUserDefinition.
            bool ret;
            if (this.JoinEnabled[index])
            {
                JoinTypes type = this.JoinType[index];
                // The edit type is read for every enabled join, even one the type check then
                // rejects.
                EditTypes editType = GetJoinFieldCopyEditType(index);
                if (type ==
                     JoinTypes.FieldCopy ||
                     type == JoinTypes.FieldCopyUserDefinition)
                {
                    // The item this join copies from. If it is null, the sequence check fails and
                    // the static overload returns false.
                    LayoutItemField referenceItem = JoinField[index];
                    // The current derived length, compared by the static overload with the
                    // referenced item's own Length.
                    int currentValue = JoinFieldCopyLength[index];
                    if (referenceItem is LayoutItemSequence &&
                         type == JoinTypes.FieldCopyUserDefinition &&
                         editType == EditTypes.GetLength)
                    {
                        // A user-defined copy from a sequence read through GetLength is always
                        // editable.
                        ret = true;
                    }
                    else if (!editType.Equals(EditTypes.Calculation))
                    {
                        // Non-calculation edits depend on the referenced item's type and on
                        // whether the current length differs from that item's Length.
                        ret = IsEnabledJoinFieldCopyLength(referenceItem, currentValue);
                    }
                    else
                    {
                        // Calculation edits are always editable, whatever item is referenced.
                        ret = true;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// False unless referenceItem is a LayoutItemField. For date-time additional value,
        /// date-time part, sequence, preset number, printer number and binary data items it is true
        /// only when currentValue differs from that item's Length. Any other field type gives true.
        /// E.g. a referenced sequence of Length 6 gives false for 6 and true for 4.
        /// </summary>
        public static bool IsEnabledJoinFieldCopyLength(LayoutItem referenceItem, int currentValue)
        {
            bool ret;
            // A null referenceItem leaves this null, so the flag below is false and the type check
            // returns false.
            InputDeviceInfo inputDeviceInfo = referenceItem?.InputDeviceInfo;
            // Used only by the printer number branch.
            bool isAditionalPrinterNo = inputDeviceInfo != null && inputDeviceInfo.ExtendedCommandInfo.IsAditionalPrinterNo;
            if (referenceItem is LayoutItemField)
            {
                LayoutItemField layoutItemField = (LayoutItemField)referenceItem;
                if (layoutItemField is LayoutItemDateTimeAdditionalValue)
                {
                    // A length equal to the referenced item's own Length counts as not editable.
                    ret = currentValue != layoutItemField.Length;
                }
                else if (layoutItemField is LayoutItemDateTimePart)
                {
                    ret = currentValue != layoutItemField.Length;
                }
                else if (layoutItemField is LayoutItemSequence)
                {
                    ret = currentValue != layoutItemField.Length;
                }
                else if (layoutItemField is LayoutItemPresetNo)
                {
                    ret = currentValue != layoutItemField.Length;
                }
                else if (layoutItemField is LayoutItemPrinterNo)
                {
                    ret = currentValue != layoutItemField.Length;
                    // A printer number reference is also editable at its full length when the
                    // input device's extended command info sets the additional printer number
                    // flag.
                    ret = ret || isAditionalPrinterNo;
                }
                else if (layoutItemField is LayoutItemBinaryData)
                {
                    ret = currentValue != layoutItemField.Length;
                }
                else
                {
                    // Any other field type is editable at any length.
                    ret = true;
                }
            }
            else
            {
                // Non-field items and null end here.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 指定した結合情報：フィールド複写の長さの最小値を取得します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <returns>長さの最小値。</returns>
        public int GetJoinFieldCopyLengthMin(int index)
        {
            // Resolves the stored join entry for index and delegates to the overload below.
            return GetJoinFieldCopyLengthMin(index, Join[index]);
        }

        /// <summary>
        /// 指定した結合情報の長さの最小値を取得します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <param name="editingData">更新しようとしている結合情報</param>
        /// <returns>長さの最小値。</returns>
        public int GetJoinFieldCopyLengthMin(int index, LayoutFileItemJoin editingData)
        {
            // The referenced item is looked up by the entry's FieldName; with no LayoutFinder it
            // is null and the minimum is 1.
            LayoutItem referenceItem = LayoutFinder?.GetLayoutItem(editingData.FieldName);
            int ret;
            // A sequence not read through GetLength has a fixed length: min equals max, so a
            // 6-length sequence with enough room allows only 6.
            if (referenceItem is LayoutItemSequence && !IsReferenceGetLength(index))
            {
                ret = GetJoinFieldCopyLengthMax(index, editingData);
            }
            else
            {
                // All other cases allow any length from 1.
                ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// 指定した結合情報：フィールド複写の長さの最大値を取得します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <returns>長さの最大値。</returns>
        public int GetJoinFieldCopyLengthMax(int index)
        {
            // Uses the stored entry for index; the overload below also reads the other joins'
            // current lengths.
            return GetJoinFieldCopyLengthMax(index, Join[index]);
        }

        /// <summary>
        /// 指定した結合情報の長さの最大値を取得します。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <param name="editingData">更新しようとしている結合情報</param>
        /// <returns>長さの最大値。</returns>
        public int GetJoinFieldCopyLengthMax(int index, LayoutFileItemJoin editingData)
        {
            // Same lookup as the minimum, so both bounds see the same referenced item.
            LayoutItem referenceItem = LayoutFinder?.GetLayoutItem(editingData.FieldName);

            int ret;

            LayoutItemSequence referenceSequence = referenceItem as LayoutItemSequence;
            // A sequence not read through GetLength starts from its own Length; anything else
            // starts from the item's LengthMax.
            if (referenceSequence != null && !IsReferenceGetLength(index))
            {
                ret = ((LayoutItemSequence)referenceItem).Length;
            }
            else
            {
                ret = LengthMax;
            }

            int columnCount = Join.Length;
            int total = 0;
            bool[] joinEnableds = JoinEnabled;
            int[] joinLengths = JoinFieldCopyLength;
            // Adds the derived lengths of every enabled join except the one being edited, whatever
            // that join's own enabled state.
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                if (columnIndex != index && joinEnableds[columnIndex])
                {
                    total += joinLengths[columnIndex];
                }
            }
            // LengthMax 20 with other enabled joins of 5 and 8 leaves 7. A plain reference gets
            // min(7, 20) = 7, and a 6-length sequence gets min(7, 6) = 6.
            ret = Math.Min(LengthMax - total, ret);

            // If the others already exceed LengthMax, e.g. 25 against 20, the -5 is raised to 0;
            // for a fixed-length sequence the minimum is then 0 as well.
            ret = Math.Max(ret, 0);

            return ret;
        }

        #region 結合1

        /// <summary>
        /// 結合情報1：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join1FieldCopyEnd
        {
            // Inclusive end of join 1: start 1 with length 5 reads 5.
            get
            {
                return JoinFieldCopyEnd[0];
            }
            set
            {
                // The end is not stored; SetJoinFieldCopyEnd converts it into a length for join 1.
                SetJoinFieldCopyEnd(0, value);
            }
        }

        #endregion
        #region 結合2

        /// <summary>
        /// 結合情報2：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join2FieldCopyEnd
        {
            get
            {
                // Start 4 with length 2 reads 5.
                return JoinFieldCopyEnd[1];
            }
            set
            {
                // With a stored start of 2, setting 9 stores length 8.
                SetJoinFieldCopyEnd(1, value);
            }
        }

        #endregion
        #region 結合3

        /// <summary>
        /// 結合情報3：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join3FieldCopyEnd
        {
            get
            {
                // A one-byte copy ends where it starts: start 10, length 1 reads 10.
                return JoinFieldCopyEnd[2];
            }
            set
            {
                // Setting the end that join 3 already reports does nothing.
                SetJoinFieldCopyEnd(2, value);
            }
        }

        #endregion
        #region 結合4

        /// <summary>
        /// 結合情報4：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join4FieldCopyEnd
        {
            get
            {
                // A zero length reads one below the start, e.g. start 7 gives 6.
                return JoinFieldCopyEnd[3];
            }
            set
            {
                // Validated before any write, then stored as a length inside an undo transaction.
                SetJoinFieldCopyEnd(3, value);
            }
        }

        #endregion
        #region 結合5

        /// <summary>
        /// 結合情報5：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join5FieldCopyEnd
        {
            get
            {
                // Depends on both the start and the derived length, so a type-derived length such
                // as 2 for ExChar moves this end too.
                return JoinFieldCopyEnd[4];
            }
            set
            {
                // With a stored start of 5, setting 5 stores length 1.
                SetJoinFieldCopyEnd(4, value);
            }
        }

        #endregion
        #region 結合6

        /// <summary>
        /// 結合情報6：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join6FieldCopyEnd
        {
            get
            {
                // Reading index 5 needs Join to have at least 6 entries.
                return JoinFieldCopyEnd[5];
            }
            set
            {
                // A warning from the search barcode refresh is shown and the new end is kept.
                SetJoinFieldCopyEnd(5, value);
            }
        }

        #endregion
        #region 結合7

        /// <summary>
        /// 結合情報7：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join7FieldCopyEnd
        {
            get
            {
                // Computed for every join, enabled or not.
                return JoinFieldCopyEnd[6];
            }
            set
            {
                // Other exceptions after the write roll back the transaction and rethrow.
                SetJoinFieldCopyEnd(6, value);
            }
        }

        #endregion
        #region 結合8

        /// <summary>
        /// 結合情報8：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join8FieldCopyEnd
        {
            get
            {
                // Start 3 with length 4 reads 6.
                return JoinFieldCopyEnd[7];
            }
            set
            {
                // Setting an end one below the stored start stores length 0, unless validation
                // rejects it.
                SetJoinFieldCopyEnd(7, value);
            }
        }

        #endregion
        #region 結合9

        /// <summary>
        /// 結合情報9：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join9FieldCopyEnd
        {
            get
            {
                // Rebuilt with the start and length arrays on each read.
                return JoinFieldCopyEnd[8];
            }
            set
            {
                // Goes through the same validation, undo and resize steps as a length change.
                SetJoinFieldCopyEnd(8, value);
            }
        }

        #endregion
        #region 結合10

        /// <summary>
        /// 結合情報10：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join10FieldCopyEnd
        {
            get
            {
                // Start 12 with length 3 reads 14.
                return JoinFieldCopyEnd[9];
            }
            set
            {
                // With a stored start of 1, setting 10 stores length 10.
                SetJoinFieldCopyEnd(9, value);
            }
        }

        #endregion
        #region 結合11

        /// <summary>
        /// 結合情報11：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join11FieldCopyEnd
        {
            get
            {
                // Index 10 needs at least 11 joins.
                return JoinFieldCopyEnd[10];
            }
            set
            {
                // Equal to the current derived end means no transaction.
                SetJoinFieldCopyEnd(10, value);
            }
        }

        #endregion
        #region 結合12

        /// <summary>
        /// 結合情報12：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join12FieldCopyEnd
        {
            get
            {
                // Follows any change made through Join12FieldCopyLength.
                return JoinFieldCopyEnd[11];
            }
            set
            {
                // Changes the same stored FieldCopyLength that the length setter writes.
                SetJoinFieldCopyEnd(11, value);
            }
        }

        #endregion
        #region 結合13

        /// <summary>
        /// 結合情報13：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join13FieldCopyEnd
        {
            get
            {
                // Start 2 with length 8 reads 9.
                return JoinFieldCopyEnd[12];
            }
            set
            {
                // With a stored start of 6, setting 8 stores length 3.
                SetJoinFieldCopyEnd(12, value);
            }
        }

        #endregion
        #region 結合14

        /// <summary>
        /// 結合情報14：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join14FieldCopyEnd
        {
            get
            {
                // Not limited to enabled joins.
                return JoinFieldCopyEnd[13];
            }
            set
            {
                // Commit happens in the finally on every path after the transaction opens.
                SetJoinFieldCopyEnd(13, value);
            }
        }

        #endregion
        #region 結合15

        /// <summary>
        /// 結合情報15：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join15FieldCopyEnd
        {
            get
            {
                // Start 20 with length 5 reads 24.
                return JoinFieldCopyEnd[14];
            }
            set
            {
                // With a stored start of 4, setting 4 stores length 1.
                SetJoinFieldCopyEnd(14, value);
            }
        }

        #endregion
        #region 結合16

        /// <summary>
        /// 結合情報16：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join16FieldCopyEnd
        {
            get
            {
                // Index 15 of the end array.
                return JoinFieldCopyEnd[15];
            }
            set
            {
                // Validation runs before join 16's length is touched.
                SetJoinFieldCopyEnd(15, value);
            }
        }

        #endregion
        #region 結合17

        /// <summary>
        /// 結合情報17：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join17FieldCopyEnd
        {
            get
            {
                // Start 1 with length 1 reads 1.
                return JoinFieldCopyEnd[16];
            }
            set
            {
                // Stores a length, so the paste start of later enabled joins can move.
                SetJoinFieldCopyEnd(16, value);
            }
        }

        #endregion
        #region 結合18

        /// <summary>
        /// 結合情報18：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join18FieldCopyEnd
        {
            get
            {
                // Index 17 needs at least 18 joins.
                return JoinFieldCopyEnd[17];
            }
            set
            {
                // With a stored start of 3, setting 12 stores length 10.
                SetJoinFieldCopyEnd(17, value);
            }
        }

        #endregion
        #region 結合19

        /// <summary>
        /// 結合情報19：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join19FieldCopyEnd
        {
            get
            {
                // Start 8 with length 6 reads 13.
                return JoinFieldCopyEnd[18];
            }
            set
            {
                // A warning from the refresh keeps the change.
                SetJoinFieldCopyEnd(18, value);
            }
        }

        #endregion
        #region 結合20

        /// <summary>
        /// 結合情報20：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join20FieldCopyEnd
        {
            get
            {
                // Derived on read from start and length.
                return JoinFieldCopyEnd[19];
            }
            set
            {
                // With a stored start of 2, setting 2 stores length 1.
                SetJoinFieldCopyEnd(19, value);
            }
        }

        #endregion
        #region 結合21

        /// <summary>
        /// 結合情報21：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join21FieldCopyEnd
        {
            get
            {
                // Start 15 with length 2 reads 16.
                return JoinFieldCopyEnd[20];
            }
            set
            {
                // Any exception other than a warning rolls back and rethrows.
                SetJoinFieldCopyEnd(20, value);
            }
        }

        #endregion
        #region 結合22

        /// <summary>
        /// 結合情報22：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join22FieldCopyEnd
        {
            get
            {
                // Index 21 needs at least 22 joins.
                return JoinFieldCopyEnd[21];
            }
            set
            {
                // With a stored start of 10, setting 19 stores length 10.
                SetJoinFieldCopyEnd(21, value);
            }
        }

        #endregion
        #region 結合23

        /// <summary>
        /// 結合情報23：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join23FieldCopyEnd
        {
            get
            {
                // Start 5 with length 5 reads 9.
                return JoinFieldCopyEnd[22];
            }
            set
            {
                // Setting the already reported end skips everything.
                SetJoinFieldCopyEnd(22, value);
            }
        }

        #endregion
        #region 結合24

        /// <summary>
        /// 結合情報24：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join24FieldCopyEnd
        {
            get
            {
                // Index 23 of the end array.
                return JoinFieldCopyEnd[23];
            }
            set
            {
                // With a stored start of 7, setting 7 stores length 1.
                SetJoinFieldCopyEnd(23, value);
            }
        }

        #endregion
        #region 結合25

        /// <summary>
        /// 結合情報25：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join25FieldCopyEnd
        {
            get
            {
                // Start 9 with length 3 reads 11.
                return JoinFieldCopyEnd[24];
            }
            set
            {
                // Resizes the item after a successful change.
                SetJoinFieldCopyEnd(24, value);
            }
        }

        #endregion
        #region 結合26

        /// <summary>
        /// 結合情報26：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join26FieldCopyEnd
        {
            get
            {
                // Index 25 needs at least 26 joins.
                return JoinFieldCopyEnd[25];
            }
            set
            {
                // With a stored start of 1, setting 4 stores length 4.
                SetJoinFieldCopyEnd(25, value);
            }
        }

        #endregion
        #region 結合27

        /// <summary>
        /// 結合情報27：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join27FieldCopyEnd
        {
            get
            {
                // Start 6 with length 10 reads 15.
                return JoinFieldCopyEnd[26];
            }
            set
            {
                // Stored as a length inside an undo transaction.
                SetJoinFieldCopyEnd(26, value);
            }
        }

        #endregion
        #region 結合28

        /// <summary>
        /// 結合情報28：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join28FieldCopyEnd
        {
            get
            {
                // Index 27 of the end array.
                return JoinFieldCopyEnd[27];
            }
            set
            {
                // With a stored start of 11, setting 13 stores length 3.
                SetJoinFieldCopyEnd(27, value);
            }
        }

        #endregion
        #region 結合29

        /// <summary>
        /// 結合情報29：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join29FieldCopyEnd
        {
            get
            {
                // Start 2 with length 2 reads 3.
                return JoinFieldCopyEnd[28];
            }
            set
            {
                // Validation comes before any write.
                SetJoinFieldCopyEnd(28, value);
            }
        }

        #endregion
        #region 結合30

        /// <summary>
        /// 結合情報30：フィールド複写 - 複写終わり位置。
        /// </summary>
        /// <value>複写終わり位置。</value>
        [Browsable(false)]
        public int Join30FieldCopyEnd
        {
            get
            {
                // Index 29 needs at least 30 joins.
                return JoinFieldCopyEnd[29];
            }
            set
            {
                // With a stored start of 5, setting 14 stores length 10.
                SetJoinFieldCopyEnd(29, value);
            }
        }

        #endregion

        /// <summary>
        /// 複写終わり位置。
        /// </summary>
        [Browsable(false)]
        public int[] JoinFieldCopyEnd
        {
            get
            {
                // Every join gets an inclusive end, enabled or not.
                int joinCount = Join.Length;
                int[] fieldCopyEnds = new int[joinCount];
                // JoinFieldCopyStart is indexed by the same i, so it must be at least as long as
                // Join.
                int[] joinFieldCopyStarts = JoinFieldCopyStart;
                int[] joinFieldCopyLengths = JoinFieldCopyLength;
                for (int i = 0; i < joinCount; i++)
                {
                    // Start 3 with length 4 gives 6; a length of 0 gives start - 1.
                    fieldCopyEnds[i] = joinFieldCopyStarts[i] + joinFieldCopyLengths[i] - 1;
                }
                return fieldCopyEnds;
            }
        }

        /// <summary>
        /// 指定したインデックスの結合情報：フィールド複写 - 複写終わり位置のセット処理を行います。
        /// 全体的な必要更新機能も含みます。
        /// </summary>
        /// <param name="index">結合インデックス</param>
        /// <param name="value">設定すべき値。</param>
        public void SetJoinFieldCopyEnd(int index, int value)
        {
            // Compares with the derived end, so setting the end the item already reports does
            // nothing.
            if (this.JoinFieldCopyEnd[index] != value)
            {
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    string propertyName = GetJoinPropertyName(index) + "FieldCopyEnd";
                    PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(this, propertyName, false);
                    // Checked under the end property's descriptor before anything is written.
                    PropertyInputCheck.CheckInputJoinFieldCopyEnd(index, value, this, propertyDescriptor);

                    LayoutFileItemJoin editingData = this.Join[index];
                    // The end is turned back into a length using the entry's stored
                    // FieldCopyStart: start 3 and new end 10 store length 8.
                    int fieldCopyLenght = value - editingData.FieldCopyStart + 1;
                    // Only FieldCopyLength is stored; the end is always derived from it.
                    this.SetFieldValue(transaction, editingData, "FieldCopyLength", fieldCopyLenght);
                    try
                    {
                        // Runs after the write, with the new length in place.
                        UpdateSearchBarcode(false);
                    }
                    catch (WarningException warningException)
                    {
                        // A warning is only shown; the change stays and the method goes on to
                        // resize and commit.
                        MessageBox.Show(
                             warningException.Message,
                             LibraryConfiguration.Default.ApplicationTitle,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Warning);
                    }
                    catch
                    {
                        // Other failures undo the write before being rethrown; the finally still
                        // commits.
                        this.RollbackTransaction(transaction);
                        throw;
                    }
                    // Skipped when a non-warning exception propagates.
                    this.SetSize();
                }
                finally
                {
                    // Closes the transaction on every path, including validation failure.
                    this.CommitTransaction(transaction);
                }
            }
        }

        #region 結合1

        /// <summary>
        /// 結合情報1：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join1FieldPasteStart
        {
            get
            {
                // Join 1 has no earlier join, so when enabled it reads 1, or 1 plus the StartChar
                // length on a barcode; when disabled it reads 0.
                return JoinFieldPasteStart[0];
            }
        }

        #endregion
        #region 結合2

        /// <summary>
        /// 結合情報2：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join2FieldPasteStart
        {
            get
            {
                // Read-only; it follows from earlier enabled joins. Join 1 enabled at 1 with
                // length 5 puts an enabled join 2 at 6.
                return JoinFieldPasteStart[1];
            }
        }

        #endregion
        #region 結合3

        /// <summary>
        /// 結合情報3：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join3FieldPasteStart
        {
            get
            {
                // A disabled join 2 is skipped, so an enabled join 3 follows join 1 directly.
                return JoinFieldPasteStart[2];
            }
        }

        #endregion
        #region 結合4

        /// <summary>
        /// 結合情報4：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join4FieldPasteStart
        {
            get
            {
                // Reads 0 while join 4 is disabled.
                return JoinFieldPasteStart[3];
            }
        }

        #endregion
        #region 結合5

        /// <summary>
        /// 結合情報5：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join5FieldPasteStart
        {
            get
            {
                // Index 4 needs at least 5 joins.
                return JoinFieldPasteStart[4];
            }
        }

        #endregion
        #region 結合6

        /// <summary>
        /// 結合情報6：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join6FieldPasteStart
        {
            get
            {
                // If no earlier join is enabled, an enabled join 6 starts at 1, or after the
                // barcode start characters.
                return JoinFieldPasteStart[5];
            }
        }

        #endregion
        #region 結合7

        /// <summary>
        /// 結合情報7：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join7FieldPasteStart
        {
            get
            {
                // Changes whenever an earlier enabled join's length changes.
                return JoinFieldPasteStart[6];
            }
        }

        #endregion
        #region 結合8

        /// <summary>
        /// 結合情報8：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join8FieldPasteStart
        {
            get
            {
                // Enabled joins 1 and 7 only, join 1 at 1 with length 3, put join 7 at 4.
                return JoinFieldPasteStart[7];
            }
        }

        #endregion
        #region 結合9

        /// <summary>
        /// 結合情報9：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join9FieldPasteStart
        {
            get
            {
                // Index 8 of the paste-start array.
                return JoinFieldPasteStart[8];
            }
        }

        #endregion
        #region 結合10

        /// <summary>
        /// 結合情報10：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join10FieldPasteStart
        {
            get
            {
                // Uses derived lengths, so an earlier ExChar join always advances this by 2.
                return JoinFieldPasteStart[9];
            }
        }

        #endregion
        #region 結合11

        /// <summary>
        /// 結合情報11：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join11FieldPasteStart
        {
            get
            {
                // Reads 0 while join 11 is disabled.
                return JoinFieldPasteStart[10];
            }
        }

        #endregion
        #region 結合12

        /// <summary>
        /// 結合情報12：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join12FieldPasteStart
        {
            get
            {
                // Index 11 needs at least 12 joins.
                return JoinFieldPasteStart[11];
            }
        }

        #endregion
        #region 結合13

        /// <summary>
        /// 結合情報13：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join13FieldPasteStart
        {
            get
            {
                // An earlier enabled PriceCheckDigit join advances this by 1.
                return JoinFieldPasteStart[12];
            }
        }

        #endregion
        #region 結合14

        /// <summary>
        /// 結合情報14：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join14FieldPasteStart
        {
            get
            {
                // No setter: the position is fixed by the joins before it.
                return JoinFieldPasteStart[13];
            }
        }

        #endregion
        #region 結合15

        /// <summary>
        /// 結合情報15：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join15FieldPasteStart
        {
            get
            {
                // Earlier enabled join at 4 with length 6 puts an enabled join 15 at 10.
                return JoinFieldPasteStart[14];
            }
        }

        #endregion
        #region 結合16

        /// <summary>
        /// 結合情報16：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join16FieldPasteStart
        {
            get
            {
                // Index 15 of the paste-start array.
                return JoinFieldPasteStart[15];
            }
        }

        #endregion
        #region 結合17

        /// <summary>
        /// 結合情報17：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join17FieldPasteStart
        {
            get
            {
                // Reads 0 while join 17 is disabled.
                return JoinFieldPasteStart[16];
            }
        }

        #endregion
        #region 結合18

        /// <summary>
        /// 結合情報18：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join18FieldPasteStart
        {
            get
            {
                // Index 17 needs at least 18 joins.
                return JoinFieldPasteStart[17];
            }
        }

        #endregion
        #region 結合19

        /// <summary>
        /// 結合情報19：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join19FieldPasteStart
        {
            get
            {
                // Only the nearest earlier enabled join is consulted.
                return JoinFieldPasteStart[18];
            }
        }

        #endregion
        #region 結合20

        /// <summary>
        /// 結合情報20：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join20FieldPasteStart
        {
            get
            {
                // Earlier enabled join at 2 with length 1 puts an enabled join 20 at 3.
                return JoinFieldPasteStart[19];
            }
        }

        #endregion
        #region 結合21

        /// <summary>
        /// 結合情報21：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join21FieldPasteStart
        {
            get
            {
                // Index 20 of the paste-start array.
                return JoinFieldPasteStart[20];
            }
        }

        #endregion
        #region 結合22

        /// <summary>
        /// 結合情報22：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join22FieldPasteStart
        {
            get
            {
                // Reads 0 while join 22 is disabled.
                return JoinFieldPasteStart[21];
            }
        }

        #endregion
        #region 結合23

        /// <summary>
        /// 結合情報23：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join23FieldPasteStart
        {
            get
            {
                // Index 22 needs at least 23 joins.
                return JoinFieldPasteStart[22];
            }
        }

        #endregion
        #region 結合24

        /// <summary>
        /// 結合情報24：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join24FieldPasteStart
        {
            get
            {
                // A longer earlier enabled join pushes this start later by the same amount.
                return JoinFieldPasteStart[23];
            }
        }

        #endregion
        #region 結合25

        /// <summary>
        /// 結合情報25：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join25FieldPasteStart
        {
            get
            {
                // Earlier enabled join at 11 with length 4 puts an enabled join 25 at 15.
                return JoinFieldPasteStart[24];
            }
        }

        #endregion
        #region 結合26

        /// <summary>
        /// 結合情報26：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join26FieldPasteStart
        {
            get
            {
                // Index 25 of the paste-start array.
                return JoinFieldPasteStart[25];
            }
        }

        #endregion
        #region 結合27

        /// <summary>
        /// 結合情報27：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join27FieldPasteStart
        {
            get
            {
                // Reads 0 while join 27 is disabled.
                return JoinFieldPasteStart[26];
            }
        }

        #endregion
        #region 結合28

        /// <summary>
        /// 結合情報28：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join28FieldPasteStart
        {
            get
            {
                // Index 27 needs at least 28 joins.
                return JoinFieldPasteStart[27];
            }
        }

        #endregion
        #region 結合29

        /// <summary>
        /// 結合情報29：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join29FieldPasteStart
        {
            get
            {
                // Recomputed from the start of the array on each read.
                return JoinFieldPasteStart[28];
            }
        }

        #endregion
        #region 結合30

        /// <summary>
        /// 結合情報30：フィールド複写 - 貼付開始位置。
        /// </summary>
        /// <value>貼付開始位置。</value>
        [Browsable(false)]
        public int Join30FieldPasteStart
        {
            get
            {
                // Index 29 needs at least 30 joins.
                return JoinFieldPasteStart[29];
            }
        }

        #endregion

        /// <summary>
        /// 貼付開始位置。
        /// </summary>
        [Browsable(false)]
        public int[] JoinFieldPasteStart
        {
            // Positions start at 1; disabled joins read 0 and are passed over by later joins.
            get
            {
                LayoutFileItemJoin[] layoutFileItemJoinArray = Join;
                int length = layoutFileItemJoinArray.Length;
                int[] starts = new int[length];
                bool[] enableds = JoinEnabled;
                // Derived lengths are used, so type-fixed lengths such as ExChar's 2 shift later
                // starts.
                int[] fieldCopyLengths = JoinFieldCopyLength;
                for (int i = 0; i < length; i++)
                {
                    int fieldPasteStart;
                    if (enableds[i])
                    {
                        fieldPasteStart = 0;
                        // Walks back to the nearest earlier enabled join and places this join
                        // right after it; the loop stops once a nonzero start is found.
                        for (int j = i - 1; j >= 0 && fieldPasteStart == 0; j--)
                        {
                            if (enableds[j])
                            {
                                fieldPasteStart = starts[j] + fieldCopyLengths[j];
                            }
                        }
                        // No earlier enabled join: start at 1, moved past the barcode start
                        // characters on barcode items.
                        if (fieldPasteStart <= 0)
                        {
                            fieldPasteStart = 1;
                            LayoutItemBarcode self = this as LayoutItemBarcode;
                            if (self != null)
                            {
                                // With a StartChar of length 1, enabled [true, false, true] and
                                // lengths [4, 2, 3], the starts are [2, 0, 6].
                                fieldPasteStart += self.StartChar.Length;
                            }
                        }
                    }
                    else
                    {
                        // Disabled joins get 0, which the back-search above never uses as a
                        // position.
                        fieldPasteStart = 0;
                    }
                    starts[i] = fieldPasteStart;
                }
                // One entry per Join element; later elements depend on earlier ones, so the array
                // is filled in index order.
                return starts;
            }
        }

        #region 結合1

        /// <summary>
        /// 結合情報1：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin1Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join1Filling
        {
            get
            {
                // Element 0 of JoinFilling.
                return JoinFilling[0];
            }
            set
            {
                // Delegates to SetJoinFilling with index 0.
                SetJoinFilling(0, value);
            }
        }

        #endregion
        #region 結合2

        /// <summary>
        /// 結合情報2：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin2Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join2Filling
        {
            get
            {
                // Element 1 of JoinFilling.
                return JoinFilling[1];
            }
            set
            {
                // Delegates to SetJoinFilling with index 1.
                SetJoinFilling(1, value);
            }
        }

        #endregion
        #region 結合3

        /// <summary>
        /// 結合情報3：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin3Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join3Filling
        {
            get
            {
                // Index 2 needs at least 3 entries in JoinFilling.
                return JoinFilling[2];
            }
            set
            {
                // Same shared setter, index 2.
                SetJoinFilling(2, value);
            }
        }

        #endregion
        #region 結合4

        /// <summary>
        /// 結合情報4：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin4Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join4Filling
        {
            get
            {
                // Element 3 of JoinFilling.
                return JoinFilling[3];
            }
            set
            {
                // Same shared setter, index 3.
                SetJoinFilling(3, value);
            }
        }

        #endregion
        #region 結合5

        /// <summary>
        /// 結合情報5：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin5Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join5Filling
        {
            get
            {
                // Element 4 of JoinFilling.
                return JoinFilling[4];
            }
            set
            {
                // Same shared setter, index 4.
                SetJoinFilling(4, value);
            }
        }

        #endregion
        #region 結合6

        /// <summary>
        /// 結合情報6：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin6Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join6Filling
        {
            get
            {
                // Element 5 of JoinFilling.
                return JoinFilling[5];
            }
            set
            {
                // Same shared setter, index 5.
                SetJoinFilling(5, value);
            }
        }

        #endregion
        #region 結合7

        /// <summary>
        /// 結合情報7：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin7Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join7Filling
        {
            get
            {
                // Element 6 of JoinFilling.
                return JoinFilling[6];
            }
            set
            {
                // Same shared setter, index 6.
                SetJoinFilling(6, value);
            }
        }

        #endregion
        #region 結合8

        /// <summary>
        /// 結合情報8：フィールド複写 - 埋める方向。
        /// </summary>
        /// <value>埋める方向。</value>
        [LocalizedDisplayName("DisplayNameFieldJoin8Filling")]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        [Browsable(false)]
        public FillingTypes Join8Filling
        {
            get
            {
                // Element 7, the last fill direction exposed as a numbered property here.
                return JoinFilling[7];
            }
            set
            {
                // Same shared setter, index 7.
                SetJoinFilling(7, value);
            }
        }

        #endregion

        #endregion
        #endregion

    }
}
