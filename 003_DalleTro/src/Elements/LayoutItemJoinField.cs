/*
 * Represents a temporary text item that is never printed, built on a copy of a base field's stored
 * item, and uses it to break one Joined field into a tree of helper fields. RemakeJoinFields turns
 * each enabled join slot into a FieldCopy join, creating a helper text field for literal, binary
 * or external-character parts. It then groups the resulting joins three at a time into further
 * helpers under an owner cloned from the base field. JoinDividCount and JoinDividCountNext decide
 * how many three-join helpers to make and how many joins the owner holds directly. When more than
 * three helpers are needed, CreateJoinOwner nests them one level deeper through
 * CreateJoinOwnerForThisConnect and CrateJoinMiddleField.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Edit;
using DalleTro.Undo;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System.Collections;

namespace DalleTro.Elements
{
    /// <summary>
    /// レイアウトアイテムの連結テキスト項目を表すクラスです。
    /// </summary>
    public class LayoutItemJoinField : LayoutItemField
    {
        /// <summary>
        /// 分割連結数
        /// </summary>
        public const int JOIN_DIVID_VALUE = 3;

        /// <summary>
        /// 元になるテキスト項目
        /// </summary>
        /// <remarks>
        /// 一時アイテム生成する時や,更新時に使用する必要がある.
        /// </remarks>
        private LayoutItemField mBaseField;
        #region Constructors
        /// <summary>
        /// レイアウトアイテムの連結テキスト項目 (<see cref="LayoutItemJoinField"/>) クラスのコンストラクタです。
        /// </summary>
        /// <param name="baseField">基になるテキスト項目</param>
        /// <param name="layoutFinder">レイアウトアイテム検索クラス</param>
        /// <remarks>
        /// 基になるテキスト項目は作業用で使用します。
        /// </remarks>
        public LayoutItemJoinField(LayoutItemField baseField, LayoutItemFinder layoutFinder)
            : base((LayoutFileItemField)(((LayoutFileItemField)baseField.FileItem).Clone()), layoutFinder)
        {
            // The base constructor receives a clone of baseField's stored item, so setters on this
            // instance change the copy while baseField stays untouched; baseField is kept so the
            // font flags can be delegated to it.
            this.mBaseField = baseField;
        }
        #endregion

        #region Properties
        /// <summary>
        /// アイテムの既定名を取得します。
        /// </summary>
        public override string DefaultName { get { return string.Empty; } }

        /// <summary>
        /// 名前を取得または設定します（プロパティグリッドに公開）。
        /// </summary>
        public override string Name
        {
            get { return base.Name; }
            // The name is written straight to the cloned stored item; RemakeJoinFields uses this
            // to give each helper a name made unique with a GUID.
            set { this.mLayoutFileItem.Name = value; }
        }
        /// <summary>
        /// プリンタフォント利用かどうかに依存するプロパティをアクセス可能にするか。（アクセス可能ならばtrue、不可能ならばfalseが返る）
        /// アイテムタイプがBarcode，Margeのとき、falseが返る
        /// </summary>
        public override bool IsEnabledPrinterFont
        {
            // Whether printer fonts apply follows the base field, so helpers behave like the field
            // they were split from.
            get { return this.mBaseField.IsEnabledPrinterFont; }
        }

        /// <summary>
        /// WindowsUnicodeによる描画かどうかに依存するプロパティをアクセス可能にするか。（アクセス可能ならばtrue、不可能ならばfalseが返る）
        /// アイテムタイプがBarcode，Margeのとき、falseが返る
        /// </summary>
        public override bool IsEnabledWindowsFont
        {
            get { return this.mBaseField.IsEnabledWindowsFont; }
        }

        /// <summary>
        /// データセットのプロパティ入力許可
        /// </summary>
        /// <remarks>
        /// これを境にレイアウトアイテム別プロパティの並び替えが行われる
        /// </remarks>
        public override bool IsEnabledDataSet
        {
            // A false value removes the data-set properties for this item.
            get { return false; }
        }
        /// <summary>
        /// データタイプを取得または設定します。
        /// </summary>
        public override DataTypes DataType
        {
            get { return base.DataType; }
            set
            {
                // The stored item is always a LayoutFileItemField here, because the constructor
                // passes a cloned LayoutFileItemField to the base.
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.DataType = value;
            }
        }

        /// <summary>
        /// バイナリーデータを取得または設定します。
        /// </summary>
        public override byte[] BinaryData
        {
            get { return base.BinaryData; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.BinaryData = value;
            }
        }

        /// <summary>
        /// テキストを取得または設定します。
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.Text = value;
            }
        }

        /// <summary>
        /// 外字No.を取得または設定します。
        /// </summary>
        public override int ExCharNo
        {
            get { return base.ExCharNo; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.ExCharNo = value;
            }
        }
        /// <summary>
        /// テーブル変換が有効かどうか（デフォルト値）を取得または設定します。
        /// </summary>
        public override bool TableConversion
        {
            get { return base.TableConversion; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.TableConversion = value;
            }
        }
        /// <summary>
        /// テーブル変換プロパティの有効無効を設定します． 
        /// </summary>
        public override bool IsEnabledTableConversion
        {
            // Table conversion can always be edited for join helpers.
            get { return true; }
        }
        /// <summary>
        /// フィールドコピー未入力字詰めの有効無効を設定する。RS-8000連結テキスト化対応により固定有効。
        /// </summary>
        public override bool IsAvailableJoinNotFill
        {
            get { return true; }
        }
        /// <summary>
        /// 文字チェック区分を取得または設定します．（デフォルト値）
        /// <remarks>文字チェック区分の値は InputCharCheckTypes を使用する． </remarks>
        /// </summary>
        public override InputCharCheckTypes InputCharCheckType
        {
            get { return base.InputCharCheckType; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.InputCharCheckType = value;
            }
        }

        /// <summary>
        /// データ長チェックを取得または設定します。（デフォルト値）
        /// <remarks>データ長チェック区分の値は InputLengthCheckTypes を使用する． </remarks>
        /// </summary>
        public override InputLengthCheckTypes InputLengthCheck
        {
            get { return base.InputLengthCheck; }
            set
            {
                LayoutFileItemField temp = (LayoutFileItemField)this.mLayoutFileItem;
                temp.InputLengthCheck = value;
            }
        }

        /// <summary>
        /// 基礎になるテキスト項目を取得します
        /// </summary>
        public LayoutItemField BaseField
        {
            get { return this.mBaseField; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// このオブジェクトを印字するかどうか
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>印字：true，印字しない：false</returns>
        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            //連結データに関しては印字不要のため、常にfalseで返却
            return false;
        }

        /// <summary>
        /// トランザクションを作成する
        /// </summary>
        /// <returns>Undo/Redoのトランザクション</returns>
        protected override LayoutUndoTransaction StartTransaction()
        {
            // 処理は行わずに、規定値を返す
            return null;
        }

        /// <summary>
        /// アイテムのプレビュー用編集結果を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果を格納したオブジェクトのインスタンス。</returns>
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // Preview output is produced by EditJoinField from this helper instead of by the base
            // field's own editing.
            EditJoinField ret = EditJoinField.GetPreEditResult(this, mode);
            return ret;
        }

        /// <summary>
        /// アイテムの編集結果を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果を格納したオブジェクトのインスタンス。</returns>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            // The overload without a page number edits as page 1.
            EditJoinField ret = EditJoinField.GetEditResult(this, mode, 1);
            return ret;
        }

        /// <summary>
        /// アイテムの編集結果を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ数</param>
        /// <returns>編集結果を格納したオブジェクトのインスタンス。</returns>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            EditJoinField ret = EditJoinField.GetEditResult(this, mode, page);
            return ret;
        }

        /// <summary>
        /// レイアウトファイルアイテムを作成する
        /// </summary>
        /// <returns>レイアウトファイルアイテム</returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // A plain text-field record is created, matching the cast used by every setter in this
            // class.
            return new LayoutFileItemField();
        }

        /// <summary>
        /// 作成済みの連結テキスト項目を作り直します。
        /// </summary>
        /// <param name="baseField">元になるテキスト項目</param>
        /// <returns>連結成分からなるアイテムのリスト</returns>
        /// <remarks>
        /// 艤装しやすくするため、baseFieldのJoinFieldNameに対して
        /// Guidをクラス名の後に結合した文字列に名前を変更します。
        /// </remarks>
        public static IList<LayoutItemField> RemakeJoinFields(LayoutItemField baseField)
        {
            // テキスト項目以外なら艤装の必要はない
            if (baseField.DataType != DataTypes.Joined)
            {
                // Callers get null, not an empty list, for fields that are not Joined, and must
                // check for it.
                return null;
            }

            // 作業用のテキスト項目のコピー
            LayoutItemJoinField workField = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
            // 作業用のテキスト項目を入れるリスト
            List<LayoutItemField> workItemFields = new List<LayoutItemField>();
            // 作るべき連結要素のリスト（連結係数分）
            List<LayoutFileItemJoin> copiedLayoutFileItemJoin = new List<LayoutFileItemJoin>();

            // The per-slot values are read from baseField once, before workField's slots are
            // replaced, so the literal values stay available while slots are rewritten.
            int joinLength = baseField.Join.Length;
            bool[] joinEnableds = baseField.JoinEnabled;
            JoinTypes[] joinTypes = baseField.JoinType;
            int[] joinFieldCopyLengths = baseField.JoinFieldCopyLength;
            string[] joinTexts = baseField.JoinText;
            IList<byte[]> joinBinaryDatas = baseField.JoinBinaryData;
            int[] joinExCharNos = baseField.JoinExCharNo;
            string[] joinFieldNames = baseField.JoinFieldName;

            // Disabled slots are skipped, so copiedLayoutFileItemJoin lists only the enabled
            // joins, in slot order.
            for (int j = 0; j < joinLength; j++)
            {
                if (joinEnableds[j])
                {
                    // Text, price-check-digit, binary and external-character parts become helper
                    // fields that the slot copies from, and input parts copy from their named
                    // field; any other join type is added below unchanged.
                    switch (joinTypes[j])
                    {
                        case JoinTypes.Text:
                        case JoinTypes.PriceCheckDigit:
                            {
                                LayoutItemJoinField temp = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                                Guid guid = Guid.NewGuid();
                                // The helper's name starts from the base field's name, and the
                                // GUID suffix makes each helper unique within the layout.
                                string name = temp.Name + guid.ToString();

                                // The slot is switched to FieldCopy before it is cloned, so the
                                // clone already carries that type.
                                workField.Join[j].JoinType = JoinTypes.FieldCopy;
                                LayoutFileItemJoin newJoin = (LayoutFileItemJoin)(workField.Join[j]).Clone();
                                newJoin.Enabled = true;
                                newJoin.JoinType = JoinTypes.FieldCopy;
                                newJoin.FieldName = name;
                                newJoin.FieldCopyStart = 1;
                                // The copy starts at the first character and takes the slot's
                                // original copy length, so the literal is taken at the width the
                                // slot had.
                                newJoin.FieldCopyLength = joinFieldCopyLengths[j];
                                workField.Join[j] = newJoin;

                                temp.Name = name;
                                // Table conversion and input checks are switched off so that the
                                // literal passes through unchanged.
                                temp.DataType = DataTypes.Text;
                                temp.TableConversion = false;
                                temp.Text = joinTexts[j];
                                temp.InputCharCheckType = InputCharCheckTypes.DontCare;
                                temp.InputLengthCheck = InputLengthCheckTypes.DontCare;
                                workItemFields.Add(temp);
                            }
                            break;
                        case JoinTypes.BinaryData:
                            {
                                LayoutItemJoinField temp = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                                Guid guid = Guid.NewGuid();
                                string name = temp.Name + guid.ToString();

                                workField.Join[j].JoinType = JoinTypes.FieldCopy;
                                LayoutFileItemJoin newJoin = (LayoutFileItemJoin)(workField.Join[j]).Clone();
                                newJoin.Enabled = true;
                                newJoin.JoinType = JoinTypes.FieldCopy;
                                newJoin.FieldName = name;
                                newJoin.FieldCopyStart = 1;
                                newJoin.FieldCopyLength = joinFieldCopyLengths[j];
                                workField.Join[j] = newJoin;

                                temp.Name = name;
                                temp.DataType = DataTypes.BinaryData;
                                temp.TableConversion = false;
                                temp.BinaryData = joinBinaryDatas[j];
                                temp.InputCharCheckType = InputCharCheckTypes.DontCare;
                                temp.InputLengthCheck = InputLengthCheckTypes.DontCare;
                                workItemFields.Add(temp);
                            }
                            break;
                        case JoinTypes.ExChar:
                            {
                                LayoutItemJoinField temp = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                                Guid guid = Guid.NewGuid();
                                string name = temp.Name + guid.ToString();

                                // The external-character slot is cloned as it stands and then
                                // changed to FieldCopy on the clone.
                                LayoutFileItemJoin newJoin = (LayoutFileItemJoin)(workField.Join[j]).Clone();
                                newJoin.Enabled = true;
                                newJoin.JoinType = JoinTypes.FieldCopy;
                                newJoin.FieldName = name;
                                newJoin.FieldCopyStart = 1;
                                newJoin.FieldCopyLength = joinFieldCopyLengths[j];
                                workField.Join[j] = newJoin;

                                temp.Name = name;
                                temp.DataType = DataTypes.ExChar;
                                temp.TableConversion = false;
                                temp.ExCharNo = joinExCharNos[j];
                                temp.InputCharCheckType = InputCharCheckTypes.DontCare;
                                temp.InputLengthCheck = InputLengthCheckTypes.DontCare;
                                workItemFields.Add(temp);
                            }
                            break;
                        case JoinTypes.Input:
                            {
                                // An input part needs no helper field; it copies straight from its
                                // field name, keeping the slot's own start and length.
                                LayoutFileItemJoin newJoin = (LayoutFileItemJoin)(workField.Join[j]).Clone();
                                newJoin.Enabled = true;
                                newJoin.JoinType = JoinTypes.FieldCopy;
                                newJoin.FieldName = joinFieldNames[j];
                                workField.Join[j] = newJoin;
                            }
                            break;
                    }
                    // The slot is added in its final form, so joins that were already FieldCopy or
                    // of another type keep their settings.
                    copiedLayoutFileItemJoin.Add(workField.Join[j]);
                }
            }
            // JoinDividCount rewrites mod to the number of joins the owner holds directly and sets
            // middle to the number of three-join helpers; for 5 joins it gives middle 1 and mod 2.
            int count = copiedLayoutFileItemJoin.Count;
            int mod = count;
            int middle;
            JoinDividCount(ref mod, out middle);

            int child = 0;

            // The owner is a full clone of the base field with every slot disabled; it becomes the
            // root item and is filled slot by slot below.
            LayoutItemField joinOwner = (LayoutItemField)baseField.Clone();
            for (int j = 0; j < joinLength; j++)
            {
                joinOwner.Join[j].Enabled = false;
            }

            // Whether the owner's slots use NotFill or left alignment with spaces depends on
            // whether Join1Filling offers NotFill.
            bool isEnabledWithoutFillingForJoin = IsEnabledWithoutFillingForJoin(baseField);

            // Each helper takes the next three joins in order; the cap of three matches the three
            // owner slots that can refer to helpers.
            for (int i = 0; i < middle && i < LayoutItemJoinField.JOIN_DIVID_VALUE; i++)
            {
                LayoutItemJoinField temp = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                temp.TableConversion = false;

                for (int j = 0; j < joinLength; j++)
                {
                    temp.Join[j].Enabled = false;
                }

                Guid guid = Guid.NewGuid();
                temp.Name += guid.ToString();

                // The counter child is shared across helpers, and it also stops the last helper
                // when the joins run out; for 8 joins the third helper holds only two.
                for (int j = 0; j < LayoutItemJoinField.JOIN_DIVID_VALUE && child < count; j++, child++)
                {
                    temp.Join[j] = copiedLayoutFileItemJoin[child];
                }

                // Owner slot i becomes a FieldCopy of the whole helper, from character 1 for the
                // helper's full length.
                LayoutFileItemJoin newJoin = (LayoutFileItemJoin)joinOwner.Join[i].Clone();
                newJoin.Enabled = true;
                newJoin.JoinType = JoinTypes.FieldCopy;
                newJoin.FieldName = temp.Name;
                newJoin.FieldCopyStart = 1;
                newJoin.FieldCopyLength = temp.Length;
                if (isEnabledWithoutFillingForJoin)
                {
                    newJoin.Filling = FillingTypes.NotFill;
                }
                else
                {
                    newJoin.Filling = FillingTypes.AlignLeftWithSpace;
                }
                joinOwner.Join[i] = newJoin;

                workItemFields.Add(temp);
            }

            // 多い分のメインでない所
            CreateJoinOwner(ref child, ref middle, ref joinOwner, baseField
                , ref workItemFields, copiedLayoutFileItemJoin, count, mod);

            { // 残りの単体
                // Leftover joins go straight into the owner slots that follow the helper
                // references; for 5 joins, slot 0 refers to a helper with joins 1 to 3, and slots
                // 1 and 2 hold joins 4 and 5.
                for (int i = 0; i < mod; i++)
                {
                    joinOwner.Join[middle + i] = copiedLayoutFileItemJoin[child];
                    child++;
                }
            }
            // With table conversion on, the owner's joins move into one more Joined helper and the
            // owner becomes a Reference field to it, so conversion applies to the whole joined
            // result rather than to each part.
            if (joinOwner.TableConversion)
            {
                LayoutItemJoinField joinFileConversionTable = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                Guid guid = Guid.NewGuid();
                joinFileConversionTable.Name += guid.ToString();
                joinFileConversionTable.DataType = DataTypes.Joined;
                LayoutFileItemJoin[] ownerJoins = joinOwner.Join;
                for (int j = 0; j < ownerJoins.Length; j++)
                {
                    joinFileConversionTable.Join[j] = ownerJoins[j];
                }
                joinFileConversionTable.TableConversion = false;
                workItemFields.Add(joinFileConversionTable);
                LayoutFileItemField temp = (LayoutFileItemField)joinOwner.FileItem;
                temp.DataType = DataTypes.Reference;
                temp.TableConversion = true;
                temp.ReferenceFieldName = joinFileConversionTable.Name;
            }
            // The owner is added last, after the literal helpers, the grouped helpers and any
            // conversion helper.
            workItemFields.Add(joinOwner);
            return workItemFields;
        }
        /// <summary>
        /// 連結テキストの分割連結数に最適な分割連結数と余りを調べる
        /// 最後に使われている分割連結数から再帰的に調べる
        /// </summary>
        /// <param name="count">入力すべき要素数</param>
        /// <param name="middle">メインに使う分割連結数</param>
        /// <returns>調べられた場合はtrue</returns>
        public static bool JoinDividCount(ref int count, out int middle)
        {
            // For zero or fewer joins, the method returns false with middle 0 and count left as it
            // was; RemakeJoinFields does not look at the return value.
            middle = 0;
            if (count <= 0)
            {
                return false;
            }
            try
            {
                // Each pass takes three joins into one more helper until the helpers plus the
                // remaining joins fit in three slots, or three helpers exist; for 7 joins, 7
                // becomes 4 and then 1, giving middle 2 and count 1.
                while (!(count + middle <= LayoutItemJoinField.JOIN_DIVID_VALUE || middle >= LayoutItemJoinField.JOIN_DIVID_VALUE))
                {
                    middle++;
                    count -= LayoutItemJoinField.JOIN_DIVID_VALUE;
                }

                // The last group can take more joins than remain; for 8 joins the loop ends at
                // middle 3 with count -1, which is clamped to 0, and the third helper then gets
                // only two joins.
                if (middle <= LayoutItemJoinField.JOIN_DIVID_VALUE && count < 0)
                {
                    count = 0;
                }
                // When three helpers exist and joins are still left, fewer than three leftovers
                // add one more helper; for 10 joins this gives middle 4 and count 1.
                if ((LayoutItemJoinField.JOIN_DIVID_VALUE <= middle) && (0 < count))
                {
                    if (count >= LayoutItemJoinField.JOIN_DIVID_VALUE)
                    {
                        int addCoefficientJoinDivid = 0, addMiddleCount = 1;
                        JoinDividCountNext(ref count, ref middle, ref addMiddleCount, ref addCoefficientJoinDivid);
                    }
                    else
                    {
                        middle++;
                    }

                }
            }
            catch (Exception)
            {
                // Any failure resets both outputs to zero, which makes RemakeJoinFields build an
                // owner with no helpers.
                count = middle = 0;
                return false;
            }
            return true;
        }

        public static void JoinDividCountNext(ref int count, ref int middle, ref int addCoefficientJoinDivid, ref int addMiddleCount)
        {
            // This method is reached when three helpers exist and at least three joins remain; for
            // 12 joins, JoinDividCount leaves middle 3 and count 3 and calls it, and it ends with
            // middle 5 and count 1.
            middle++;
            count++;
            addMiddleCount++;
            addCoefficientJoinDivid++;
            // The same three-at-a-time reduction as in JoinDividCount runs here, against a limit
            // raised to three times the coefficient plus the middle-count term.
            while (!(count + middle <= LayoutItemJoinField.JOIN_DIVID_VALUE * addCoefficientJoinDivid + addMiddleCount ||
                            middle >= LayoutItemJoinField.JOIN_DIVID_VALUE * addCoefficientJoinDivid + addMiddleCount))
            {
                middle++;
                count -= LayoutItemJoinField.JOIN_DIVID_VALUE;
            }

            if (count < LayoutItemJoinField.JOIN_DIVID_VALUE)
            {
                if (count < 0)
                {
                    count = 0;
                    return;
                }

                if ((0 < count) && (count + middle > LayoutItemJoinField.JOIN_DIVID_VALUE * addCoefficientJoinDivid + addMiddleCount))
                {
                    middle++;
                    return;
                }
            }
            else
            {
                // It recurses while three or more joins are still left, raising the limit again on
                // each call.
                JoinDividCountNext(ref count, ref middle, ref addCoefficientJoinDivid, ref addMiddleCount);
            }
        }
        /// <summary>
        /// プロパティグリットに表示するときに必要となる、
        /// 「フィールドコピー未入力字詰めの有効無効」を取得するメソッド
        /// </summary>
        /// <param name="field">連結テキスト項目アイテム(非サポート)</param>
        /// <returns>フィールドコピー未入力字詰めあり or なし</returns>
        private static bool IsEnabledWithoutFillingForJoin(LayoutItemField field)
        {
            // The standard values of Join1Filling's converter are read for this field, so the
            // result follows whatever filling choices the property grid would offer.
            PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(field, "Join1Filling", false);
            TypeConverter converter = (propertyDescriptor == null) ? null : propertyDescriptor.Converter;
            TypeConverter.StandardValuesCollection enumValues = (converter == null) ? null : converter.GetStandardValues(
                new TypeDescriptorContext(null, field, propertyDescriptor));

            // If the property, its converter or its values are missing, the result is false, and
            // callers fall back to left alignment with spaces.
            bool join1FillingIsNotFill = false;

            if (enumValues != null)
            {
                foreach (object val in enumValues)
                {
                    if (val.Equals(FillingTypes.NotFill))
                    {
                        join1FillingIsNotFill = true;
                        break;
                    }
                }
            }

            return join1FillingIsNotFill;
        }
        /// <summary>
        /// 連結情報の多い部分のオーナーを加連結テキスト項目に艤装する
        /// </summary>
        /// <param name="child">使う連結情報の子カウント</param>
        /// <param name="middle">分割連結数</param>
        /// <param name="joinOwner">艤装するオーナー</param>
        /// <param name="baseField">ベースとなるItem</param>
        /// <param name="listLayoutItemField">艤装したアイテムの保管先</param>
        /// <param name="listLayoutFileItemJoin">連結トークンの情報</param>
        ///<param name="count">合計した連結フィールド</param>
        ///<param name="mod">count / (middle * 加連結)で余った分</param>
        private static void CreateJoinOwner(ref int child, ref int middle, ref LayoutItemField joinOwner, LayoutItemField baseField, ref List<LayoutItemField> listLayoutItemField, List<LayoutFileItemJoin> listLayoutFileItemJoin, int count, int mod)
        {
            LayoutFileItemJoin[] joins = baseField.Join;

            bool isEnabledWithoutFillingForJoin = IsEnabledWithoutFillingForJoin(baseField);
            int addJoinDiv = 0;
            // Each pass wraps the owner's first three helper references in a new helper and, while
            // more than one helper level is left, builds a middle-level helper. For 12 joins, 5
            // levels become 2 and then 1, and the owner ends with slot 0 pointing at a helper that
            // holds the wrapper plus joins 10 and 11, and slot 1 holding join 12.
            while (LayoutItemJoinField.JOIN_DIVID_VALUE < middle)
            {
                // 多い分のメイン  親のオーナー情報格納
                CreateJoinOwnerForThisConnect(ref middle, ref joinOwner, baseField, ref listLayoutItemField, count);

                if (1 < middle) { // 多い分のメインでない所
                    // The first slot of the first middle-level helper takes the owner's existing
                    // reference instead of a list element but still advances child, so child is
                    // stepped back here beforehand.
                    child--;
                    CrateJoinMiddleField(ref middle, ref joinOwner, baseField, ref listLayoutItemField, count, ref child, mod, ref listLayoutFileItemJoin);
                    addJoinDiv++;
                }
                if (1 < middle)
                {
                    // The loop ends once middle is 3 or less; a middle of 1 is never reduced
                    // further here.
                    middle--;
                }
            }
        }
        /// <summary>
        /// 多い分のメインとなる連結テキスト項目を艤装し、オーナーを作り直す
        /// </summary>
        /// <param name="middle">分割連結数</param>
        /// <param name="joinOwner">艤装するオーナー</param>
        /// <param name="baseField">ベースとなるItem</param>
        /// <param name="listLayoutItemField">艤装したアイテムの保管先</param>
        /// <param name="count">合計した連結フィールド</param>
        private static void CreateJoinOwnerForThisConnect(ref int middle, ref LayoutItemField joinOwner, LayoutItemField baseField, ref List<LayoutItemField> listLayoutItemField, int count)
        {
            if (LayoutItemJoinField.JOIN_DIVID_VALUE < middle)
            {
                LayoutFileItemJoin[] joins = baseField.Join;
                int joinLength = joins.Length;

                bool isEnabledWithoutFillingForJoin = IsEnabledWithoutFillingForJoin(baseField);

                // Three of the helper levels are used up by the wrapper built below.
                middle -= LayoutItemJoinField.JOIN_DIVID_VALUE;
                // The current owner is kept in temp, and a fresh owner with all slots disabled is
                // cloned from the base field.
                LayoutItemField temp = (LayoutItemField)joinOwner.Clone();
                joinOwner = (LayoutItemField)baseField.Clone();
                for (int j = 0; j < joinLength; j++)
                {
                    joinOwner.Join[j].Enabled = false;
                }
                // 多い分のメインを艤装する
                {
                    int child = 0;

                    LayoutItemJoinField joinField = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                    joinField.TableConversion = false;

                    for (int j = 0; j < joinLength; j++)
                    {
                        joinField.Join[j].Enabled = false;
                    }

                    Guid guid = Guid.NewGuid();
                    joinField.Name += guid.ToString();

                    // The wrapper takes the first three slots of the old owner, which refer to the
                    // helpers built earlier, capped by count.
                    for (int j = 0; j < LayoutItemJoinField.JOIN_DIVID_VALUE && child < count; j++, child++)
                    {// 押し込みをするは必要な分だけ
                        joinField.Join[j] = temp.Join[child];
                    }
                    // The new owner slot is cloned from the old owner's first slot, and then
                    // pointed at the wrapper with full-length FieldCopy.
                    LayoutFileItemJoin newJoin = (LayoutFileItemJoin)temp.Join[0].Clone();

                    newJoin.Enabled = true;
                    newJoin.JoinType = JoinTypes.FieldCopy;
                    newJoin.FieldName = joinField.Name;
                    newJoin.FieldCopyStart = 1;
                    newJoin.FieldCopyLength = joinField.Length;
                    // プロパティ艤装
                    if (isEnabledWithoutFillingForJoin)
                    {
                        newJoin.Filling = FillingTypes.NotFill;
                    }
                    else
                    {
                        newJoin.Filling = FillingTypes.AlignLeftWithSpace;
                    }
                    // Only slot 0 of the new owner is set here; the remaining slots are filled by
                    // CrateJoinMiddleField and by the leftover step in RemakeJoinFields.
                    joinOwner.Join[0] = newJoin;

                    // 参照用のTextItemは先頭に
                    listLayoutItemField.Add(joinField);
                }

            }
        }
        /// <summary>
        /// 多い分のメインでない連結テキスト項目を艤装し、オーナーを作り直す
        /// </summary>
        /// <param name="middle">分割連結数</param>
        /// <param name="joinOwner">艤装するオーナー</param>
        /// <param name="baseField">ベースとなるItem</param>
        /// <param name="listLayoutItemField">艤装したアイテムの保管先</param>
        /// <param name="count">合計した連結フィールド</param>
        /// <param name="child">使う連結情報の子カウント</param>
        /// <param name="mod">余った分</param>
        /// <param name="listLayoutFileItemJoin">連結トークンの情報</param>
        private static void CrateJoinMiddleField(ref int middle, ref LayoutItemField joinOwner, LayoutItemField baseField, ref List<LayoutItemField> listLayoutItemField, int count, ref int child, int mod,ref List<LayoutFileItemJoin> listLayoutFileItemJoin)
        {
            if (1 < middle)
            {
                LayoutFileItemJoin[] joins = baseField.Join;
                int joinLength = joins.Length;

                bool isEnabledWithoutFillingForJoin = IsEnabledWithoutFillingForJoin(baseField);

                // The current owner, whose slot 0 refers to the wrapper, is kept in temp, and the
                // owner is rebuilt from the base field.
                LayoutItemField temp = (LayoutItemField)joinOwner.Clone();
                joinOwner = (LayoutItemField)baseField.Clone();
                for (int j = 0; j < joinLength; j++)
                {
                    joinOwner.Join[j].Enabled = false;
                }
                // It builds middle minus one helpers, at most three, each referenced from owner
                // slot i.
                for (int i = 0; i < middle - 1 && i < LayoutItemJoinField.JOIN_DIVID_VALUE; i++)
                {
                    LayoutItemJoinField joinField = new LayoutItemJoinField(baseField, baseField.LayoutFinder);
                    joinField.TableConversion = false;

                    for (int j = 0; j < joinLength; j++)
                    {
                        joinField.Join[j].Enabled = false;
                    }

                    Guid guid = Guid.NewGuid();
                    joinField.Name += guid.ToString();

                    // Filling stops at count minus mod, so the last mod joins remain for
                    // RemakeJoinFields to place directly in the owner.
                    for (int j = 0; j < LayoutItemJoinField.JOIN_DIVID_VALUE && child < (count - mod); j++)
                    {
                        if ((i == 0) && (j == 0))
                        {
                            // The first helper's first slot reuses the old owner's slot 0, so the
                            // earlier wrapper hangs beneath this level.
                            joinField.Join[j] = temp.Join[i];
                        }
                        else
                        {
                            joinField.Join[j] = listLayoutFileItemJoin[child];
                        }

                        child++;
                    }
                    // Each owner slot i is rebuilt as a full-length FieldCopy of its helper, with
                    // the same filling rule as the other owner slots.
                    LayoutFileItemJoin newJoin = (LayoutFileItemJoin)joinOwner.Join[i].Clone();

                    newJoin.Enabled = true;
                    newJoin.JoinType = JoinTypes.FieldCopy;
                    newJoin.FieldName = joinField.Name;
                    newJoin.FieldCopyStart = 1;
                    newJoin.FieldCopyLength = joinField.Length;
                    if (isEnabledWithoutFillingForJoin)
                    {
                        newJoin.Filling = FillingTypes.NotFill;
                    }
                    else
                    {
                        newJoin.Filling = FillingTypes.AlignLeftWithSpace;
                    }

                    // プロパティ艤装
                    joinOwner.Join[i] = newJoin;

                    // 参照用のTextItemは先頭に
                    listLayoutItemField.Add(joinField);

                }
            }
        }
    }
    #endregion
}
