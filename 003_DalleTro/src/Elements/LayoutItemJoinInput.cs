/*
 * Exposes one join of a parent field as a separate input item, so the join can be entered like a
 * standalone field. Most values are read on demand from the parent's join at mJoinIndex: the name,
 * length, filling and default text. Data set state, check type and field type come from the parent
 * itself. Every setter is empty, so edits made through this item never change stored data. Editing
 * calls pass the join index on to EditJoinInput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// 連結フィールドの入力項目(ダミーレイアウトアイテム)
    /// 親フィールドの連結のうち、種類が入力の連結1つを、入力する項目として扱います。
    /// 長さ・位置合わせ・既定の文字列は親の連結の設定です。
    /// </summary>
    [Serializable]
    public class LayoutItemJoinInput : LayoutItemSpecialField, ILayoutItemChildField
    {
        /// <summary>
        /// 連結入力レイアウトアイテムだけの名前につける目印
        /// </summary>
        public const string NameGuid = "{EBD33768-14A6-4ecb-B6A1-B5913D8808BA}";

        /// <summary>
        /// Parent field set only by the constructor. Name, DataSet, InputCharCheckType and
        /// FieldType read from it, and ParentJoin reads its Join array on every access.
        /// </summary>
        private LayoutItemField mParent;
        /// <summary>
        /// Zero-based position in the parent's Join array. It is fixed for the life of this item
        /// even if the parent's joins change afterwards.
        /// </summary>
        private int mJoinIndex;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウトファインダー</param>
        /// <param name="parent">親フィールド</param>
        /// <param name="joinIndex">親の連結の番号(0から)</param>
        public LayoutItemJoinInput(LayoutItemFinder layoutFinder, LayoutItemField parent, int joinIndex)
            : base(layoutFinder)
        {
            mParent = parent;
            mJoinIndex = joinIndex;
        }

        /// <summary>
        /// Explicit interface implementation returning the same field as the public Parent
        /// property, so callers typed as ILayoutItemChildField reach the parent too.
        /// </summary>
        LayoutItemField ILayoutItemChildField.Parent { get { return mParent; } }

        /// <summary>親フィールド</summary>
        [Browsable(false)]
        public LayoutItemField Parent { get { return mParent; } }

        /// <summary>親の連結の番号(0から)</summary>
        [Browsable(false)]
        public int JoinIndex { get { return mJoinIndex; } }

        private LayoutFileItemJoin ParentJoin
        {
            get
            {
                // Join is read fresh each time, so changes to the parent's joins show up at once.
                // An index at or past the array length gives null instead of an exception. The
                // properties below turn that null into neutral values: length 0, NotFill and an
                // empty string.
                LayoutFileItemJoin[] joins = mParent.Join;
                return (mJoinIndex < joins.Length) ? joins[mJoinIndex] : null;
            }
        }

        /// <summary>初期状態の名称(連結の名前、無い場合は連結の番号)</summary>
        public override string DefaultName
        {
            get
            {
                LayoutFileItemJoin join = ParentJoin;
                // Falls back to GetJoinPropertyName(mJoinIndex) when the join is gone or its name
                // is null or empty. Otherwise the join's own name is the default name.
                return (join == null || string.IsNullOrEmpty(join.Name)) ? GetJoinPropertyName(mJoinIndex) : join.Name;
            }
        }

        /// <summary>この連結入力アイテム用の名前</summary>
        public override string SpecialName
        {
            // Builds the marker name from the parent name, NameGuid and the one-based join number.
            // Join index 0 under a parent named "A" gives "A" + NameGuid + "1". The invariant
            // culture keeps the digits the same on every system.
            get { return mParent.Name + NameGuid + (mJoinIndex + 1).ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>名前(親の名前と連結の名前)</summary>
        [Browsable(false)]
        public override string Name
        {
            // A leading space plus parent name plus DefaultName. The empty setter means renaming
            // through the grid has no effect.
            get { return " " + mParent.Name + DefaultName; }
            set { }
        }

        public override bool IsInputItem { get { return true; } }

        /// <summary>
        /// Like every other setter in this class, this one discards the value. These properties
        /// describe the parent's join and are not stored on this dummy item.
        /// </summary>
        [Browsable(false)]
        public override bool VariableLength { get { return false; } set { } }

        /// <summary>入力する桁数(親の連結の長さ)</summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                LayoutFileItemJoin join = ParentJoin;
                // The input width is the join's FieldCopyLength. A missing join gives 0.
                return (join == null) ? 0 : join.FieldCopyLength;
            }
            set { }
        }

        /// <summary>位置合わせ(親の連結の位置合わせ)</summary>
        [Browsable(false)]
        public override FillingTypes Filling
        {
            get
            {
                LayoutFileItemJoin join = ParentJoin;
                return (join == null) ? FillingTypes.NotFill : join.Filling;
            }
            set { }
        }

        [Browsable(false)]
        public override bool DataSet
        {
            // Data set state follows the parent field, not the join.
            get { return mParent.DataSet; }
            set { }
        }

        [Browsable(false)]
        public override DataTypes DataType
        {
            // Always reported as an input item, whichever type the parent field has.
            get { return DataTypes.Input; }
            set { }
        }

        /// <summary>既定の入力文字列(親の連結の文字列)</summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                LayoutFileItemJoin join = ParentJoin;
                // A join whose Text is null gives an empty string, so callers never receive null
                // here.
                return (join == null || join.Text == null) ? string.Empty : join.Text;
            }
            set { }
        }

        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            get { return mParent.InputCharCheckType; }
            set { }
        }

        public override bool IsInputFieldItem { get { return true; } }
        /// <summary>
        /// Input check type and field type come from the parent, so this item is checked and
        /// classified the same way as the field it belongs to.
        /// </summary>
        public override FieldTypes FieldType { get { return mParent.FieldType; } }

        #region Edit
        /// <summary>
        /// 編集に使用するフィールドを返す
        /// </summary>
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // The preview and edit results are built by EditJoinInput from this item and the join
            // index.
            return EditJoinInput.GetPreEditResult(this, mode, mJoinIndex);
        }

        /// <summary>
        /// 編集に使用するフィールドを返す
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            return EditJoinInput.GetEditResult(this, mode, mJoinIndex);
        }

        /// <summary>
        /// 編集に使用するフィールドを返す(ページによらず同じ結果)
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            // The page argument is ignored, so every page gets the same result as the
            // single-argument overload.
            return EditJoinInput.GetEditResult(this, mode, mJoinIndex);
        }
        #endregion
    }
}
