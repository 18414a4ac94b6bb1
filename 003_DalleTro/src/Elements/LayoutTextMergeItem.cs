/*
 * Wraps one text-merge setting for a layout. It holds a merge type, the data type and display name
 * that go with that type, and a LayoutFileTextMergeItem that carries the values saved to the
 * layout file. A DataSetField item takes its field from either a LayoutItem or a
 * PresetTableDefinition. The two setters clear each other, and ItemFieldName and SetLayoutFile
 * both look at the layout item first, then the preset. ItemName, ItemNumber, StartPos and Count
 * read and write straight through to the file item. SetLayoutFile finally hands that file item to
 * the matching place in a LayoutFileTextMerge.
 */
using System;
using System.Xml.Serialization;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements
{
    [Serializable]
    public class LayoutTextMergeItem : MarshalByRefObject, ICloneable
    {
        #region Private fields

        /// <summary>
        /// Set only by the constructors; no setter changes it, and it decides which slot
        /// SetLayoutFile writes and which name ItemFieldName returns.
        /// </summary>
        private TextMergeItemType mType;
        /// <summary>
        /// Recomputed by the constructors and by both source setters: int for LayoutNo and preset
        /// numbers, bool for delivery availability, string otherwise.
        /// </summary>
        private Type mDataType;
        /// <summary>
        /// Optional display name; when it is null or empty, DataName falls back to ItemFieldName.
        /// </summary>
        private string mDataName;

        /// <summary>
        /// Holds the values written to the layout file; every constructor leaves it non-null, which
        /// the pass-through properties rely on.
        /// </summary>
        private LayoutFileTextMergeItem mFileTextMergeItem;

        [NonSerialized]
        private LayoutItem mLayoutItem;
        [NonSerialized]
        private PresetTableDefinition mPresetTableDefinition;
        [NonSerialized]
        private bool mIsChanged;

        #endregion

        #region Public Constructors
        /// <summary>
        /// Builds an item for one of the fixed merge types with an empty file item; only LayoutNo
        /// gets an int data type.
        /// </summary>
        public LayoutTextMergeItem(TextMergeItemType type)
        {
            mType = type;
            if (type == TextMergeItemType.LayoutNo)
            {
                mDataType = typeof(int);
            }
            else
            {
                mDataType = typeof(string);
            }
            mFileTextMergeItem = new LayoutFileTextMergeItem();
        }

        // DataSetItem(従来通りの設定)
        public LayoutTextMergeItem(LayoutItem dataSetItem)
        {
            // Binds a data-set field to a layout item; mDataName stays null, so DataName shows the
            // layout item's Name through ItemFieldName.
            mType = TextMergeItemType.DataSetField;
            mDataType = typeof(string);
            mFileTextMergeItem = new LayoutFileTextMergeItem();
            mLayoutItem = dataSetItem;
        }

        // PresetTableDefinition(従来通りの設定)
        public LayoutTextMergeItem(PresetTableDefinition presetTableDefinition)
        {
            // Binds a data-set field to a preset definition and takes the preset's Name as the
            // display name, so DataName shows it even though ItemFieldName would give DisplayName.
            mType = TextMergeItemType.DataSetField;
            // Preset numbers map to int, delivery availability to bool, everything else to string; the
            // PresetTableDefinition setter repeats this rule and both must stay in step.
            if (PresetTableDefinitionTypes.PresetNo == presetTableDefinition.DefinitionType)
            {
                mDataType = typeof(int);
            }
            else if (PresetTableDefinitionTypes.DeliveryAvailability == presetTableDefinition.DefinitionType)
            {
                mDataType = typeof(bool);
            }
            else
            {
                mDataType = typeof(string);
            }
            mDataName = presetTableDefinition.Name;
            mFileTextMergeItem = new LayoutFileTextMergeItem();
            mPresetTableDefinition = presetTableDefinition;
        }

        //LayoutNo & LayoutName用
        public LayoutTextMergeItem(LayoutFileTextMergeItem pFileTextMerge, TextMergeItemType type)
        {
            // Rebuilds an item around an existing file item; a null file item is replaced by an
            // empty one so the pass-through properties can rely on it.
            mType = type;
            if (type == TextMergeItemType.LayoutNo)
            {
                mDataType = typeof(int);
            }
            else
            {
                mDataType = typeof(string);
            }
            mFileTextMergeItem = pFileTextMerge;
            if (mFileTextMergeItem == null)
            {
                mFileTextMergeItem = new LayoutFileTextMergeItem();
            }
        }
        #endregion

        #region ICloneable メンバ
        /// <summary>
        /// MemberwiseClone shares mLayoutItem and mPresetTableDefinition with the original, while
        /// the file item is cloned, so editing ItemName, StartPos and the like on the copy goes to
        /// the copy's own file item.
        /// </summary>
        public object Clone()
        {
            LayoutTextMergeItem clone = (LayoutTextMergeItem)base.MemberwiseClone();

            if (null != mFileTextMergeItem)
            {
                clone.mFileTextMergeItem = (LayoutFileTextMergeItem)mFileTextMergeItem.Clone();
            }

            return clone;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// 種別
        /// </summary>
        public TextMergeItemType Type
        {
            get
            {
                return mType;
            }
        }

        /// <summary>
        /// フィールドのデータ タイプ
        /// </summary>
        public Type DataType
        {
            get
            {
                return mDataType;
            }
        }

        /// <summary>
        /// フィールドの名称表示
        /// </summary>
        public string DataName
        {
            get
            {
                string ret;
                // Example: a LayoutName item with no name set returns
                // DisplayString.TextMergeLayoutName; setting DataName to null or an empty string
                // brings this fallback back.
                if (string.IsNullOrEmpty(mDataName))
                {
                    ret = ItemFieldName;
                }
                else
                {
                    ret = mDataName;
                }
                return ret;
            }
            set
            {
                mDataName = value;
            }
        }

        /// <summary>
        /// 従来通りの設定(データセットアイテム直接参照するように)
        /// 
        /// </summary>
        public LayoutItem LayoutItem
        {
            get
            {
                return mLayoutItem;
            }
            // Switching to a layout item drops any preset, and drops mDataName only when a preset
            // was set, since the preset had supplied it; a name set through DataName survives
            // otherwise. The data type is rebuilt from mType alone, so a bool or int taken from a
            // preset goes back to string for a DataSetField item. Assigning null also runs all
            // these steps.
            set
            {
                mLayoutItem = value;
                if (mPresetTableDefinition != null)
                {
                    mDataName = null;
                }
                mPresetTableDefinition = null;
                if (mType == TextMergeItemType.LayoutNo)
                {
                    mDataType = typeof(int);
                }
                else
                {
                    mDataType = typeof(string);
                }
            }
        }

        /// <summary>
        /// プリセット文字表定義情報(データセットアイテム直接参照するように)
        /// </summary>
        public PresetTableDefinition PresetTableDefinition
        {
            get { return mPresetTableDefinition; }
            // Clears the layout item in every case; when the value is null, mDataName and
            // mDataType keep their earlier values.
            set
            {
                mPresetTableDefinition = value;
                mLayoutItem = null;
                if (null != value)
                {
                    mDataName = value.Name;
                    if (PresetTableDefinitionTypes.PresetNo == value.DefinitionType)
                    {
                        mDataType = typeof(int);
                    }
                    else if (PresetTableDefinitionTypes.DeliveryAvailability == value.DefinitionType)
                    {
                        mDataType = typeof(bool);
                    }
                    else
                    {
                        mDataType = typeof(string);
                    }
                }
            }
        }

        /// <summary>
        /// ファイルのフィールド定義に保存する名称
        /// </summary>
        public string ItemFieldName
        {
            get
            {
                string ret;
                // Fixed merge types return their display string. DataSetField and any other type
                // try the layout item's Name, then the preset's DisplayName, then the FieldName
                // held in the file item, which SetLayoutFile fills.
                switch (mType)
                {
                    case DalleTro.Elements.TextMergeItemType.LayoutNo:
                        ret = DisplayString.TextMergeLayoutNo;
                        break;
                    case DalleTro.Elements.TextMergeItemType.LayoutName:
                        ret = DisplayString.TextMergeLayoutName;
                        break;
                    case DalleTro.Elements.TextMergeItemType.SearchName:
                        ret = DisplayString.TextMergeSearchName;
                        break;
                    case DalleTro.Elements.TextMergeItemType.CategoryLarge:
                        ret = DisplayString.TextMergeCategoryLarge;
                        break;
                    case DalleTro.Elements.TextMergeItemType.CategoryMiddle:
                        ret = DisplayString.TextMergeCategoryMiddle;
                        break;
                    case DalleTro.Elements.TextMergeItemType.CategorySmall:
                        ret = DisplayString.TextMergeCategorySmall;
                        break;
                    case DalleTro.Elements.TextMergeItemType.ContainerMaster:
                        ret = DisplayString.TextMergeContainerMaster;
                        break;
                    default:
                        if (mLayoutItem != null)
                        {
                            ret = mLayoutItem.Name;
                        }
                        else if (mPresetTableDefinition != null)
                        {
                            ret = mPresetTableDefinition.DisplayName;
                        }
                        else
                        {
                            ret = mFileTextMergeItem.FieldName;
                        }
                        break;
                }
                return ret;
            }
        }

        /// <summary>
        /// 文字列型のフィールド名称
        /// </summary>
        public string ItemName
        {
            get { return mFileTextMergeItem.ItemName; }
            set
            {
                // Writes through to the file item and flags a change only when the value differs,
                // so assigning the same ItemName leaves IsChanged as it was; ItemNumber, StartPos
                // and Count follow the same rule.
                if (mFileTextMergeItem.ItemName != value)
                {
                    mFileTextMergeItem.ItemName = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 数値型のフィールド番号
        /// </summary>
        public int ItemNumber
        {
            get { return mFileTextMergeItem.ItemNumber; }
            set
            {
                if (mFileTextMergeItem.ItemNumber != value)
                {
                    mFileTextMergeItem.ItemNumber = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 文字列の先頭位置
        /// </summary>
        public int StartPos
        {
            get { return mFileTextMergeItem.StartPos; }
            set
            {
                if (mFileTextMergeItem.StartPos != value)
                {
                    mFileTextMergeItem.StartPos = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 置き換えの長さ
        /// </summary>
        public int Count
        {
            get { return mFileTextMergeItem.Count; }
            set
            {
                if (mFileTextMergeItem.Count != value)
                {
                    mFileTextMergeItem.Count = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 設定がすべて初期値ならば true、そうでなければ false
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // True only when ItemName is null or empty and ItemNumber, StartPos and Count are
                // all zero or below; for example, StartPos 0 with Count 3 gives false.
                bool ret = true;
                ret = ret && string.IsNullOrEmpty(ItemName);
                ret = ret && ItemNumber <= 0;
                ret = ret && StartPos <= 0;
                ret = ret && Count <= 0;
                return ret;
            }
        }

        public bool IsChanged
        {
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 指定のレイアウトファイルに設定を反映させる。
        /// </summary>
        /// <param name="layoutFileTextMerge"></param>
        public void SetLayoutFile(LayoutFileTextMerge layoutFileTextMerge)
        {
            // Each fixed type clears FieldName and hands the file item to its own property of
            // layoutFileTextMerge. DataSetField stores the source field's name and appends the
            // file item to Items, so each call adds one more entry. Any other type returns without
            // writing anything.
            switch (mType)
            {
                default:
                    return;
                case TextMergeItemType.LayoutNo:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.LayoutNo = mFileTextMergeItem;
                    break;
                case TextMergeItemType.LayoutName:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.LayoutName = mFileTextMergeItem;
                    break;
                case TextMergeItemType.SearchName:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.SearchName = mFileTextMergeItem;
                    break;
                case TextMergeItemType.CategoryLarge:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.CategoryLarge = mFileTextMergeItem;
                    break;
                case TextMergeItemType.CategoryMiddle:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.CategoryMiddle = mFileTextMergeItem;
                    break;
                case TextMergeItemType.CategorySmall:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.CategorySmall = mFileTextMergeItem;
                    break;
                case TextMergeItemType.ContainerMaster:
                    mFileTextMergeItem.FieldName = string.Empty;
                    layoutFileTextMerge.ContainerMaster = mFileTextMergeItem;
                    break;
                case TextMergeItemType.DataSetField:
                    // The preset's Name is written here, while ItemFieldName shows the preset's
                    // DisplayName; with neither source set, FieldName becomes empty.
                    if (mLayoutItem != null)
                    {
                        mFileTextMergeItem.FieldName = mLayoutItem.Name;
                    }
                    else if (mPresetTableDefinition != null)
                    {
                        mFileTextMergeItem.FieldName = mPresetTableDefinition.Name;
                    }
                    else
                    {
                        mFileTextMergeItem.FieldName = string.Empty;
                    }
                    layoutFileTextMerge.Items.Add(mFileTextMergeItem);
                    break;
            }
        }

        #endregion
    }
}
