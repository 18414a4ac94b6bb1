/*
 * Describes one preset entry of a layout. It is either a fixed preset kind such as layout number,
 * name, search words, a category level or the table container master, or a data-set field backed
 * by a LayoutItem. ItemFieldName and DataSet read from the layout item when there is one and fall
 * back on the preset kind otherwise.
 */
using System;
using DalleTro.Language;

namespace DalleTro.Elements
{
    [Serializable]
    public class LayoutPresetItem : MarshalByRefObject, ICloneable
    {
        protected PresetItemType mType;

        /// <summary>
        /// The layout item is not serialized. After deserialization it is null, so ItemFieldName
        /// falls back to the preset-kind label and DataSet reads false.
        /// </summary>
        [NonSerialized]
        protected LayoutItem mItem;

        public LayoutPresetItem(PresetItemType type)
        {
            mType = type;
        }

        /// <summary>
        /// An entry built from a layout item is always of kind DataSetField.
        /// </summary>
        public LayoutPresetItem(LayoutItem item)
        {
            mType = PresetItemType.DataSetField;
            mItem = item;
        }

        /// <summary>
        /// The copy is shallow, so it shares the same LayoutItem. Passing false gives the copy a
        /// new remoting identity instead of the original's.
        /// </summary>
        public object Clone()
        {
            LayoutPresetItem clone = (LayoutPresetItem)this.MemberwiseClone(false);
            return clone;
        }

        public PresetItemType Type
        {
            get { return mType; }
        }

        public LayoutItem Item
        {
            get { return mItem; }
        }

        public string ItemFieldName
        {
            get
            {
                LayoutItem item = Item;
                // An item's own name wins. Without an item, each known preset kind maps to its
                // localized label, and any other kind, DataSetField included, yields an empty
                // string.
                return (item == null)
                      ? (Type == PresetItemType.LayoutNo) ? DisplayString.PresetLayoutNo
                      : (Type == PresetItemType.LayoutName) ? DisplayString.PresetLayoutName
                      : (Type == PresetItemType.SearchWords) ? DisplayString.PresetSearchWords
                      : (Type == PresetItemType.CategoryLarge) ? DisplayString.PresetCategoryLarge
                      : (Type == PresetItemType.CategoryMiddle) ? DisplayString.PresetCategoryMiddle
                      : (Type == PresetItemType.CategorySmall) ? DisplayString.PresetCategorySmall
                      : (Type == PresetItemType.ContainerMaster) ? DisplayString.PresetTableContainerMaster
                      : string.Empty
                      : item.Name;
            }
        }

        public bool DataSet
        {
            get
            {
                return mItem == null ? false : mItem.DataSet;
            }
        }
    }
}
