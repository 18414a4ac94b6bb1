/*
 * Holds the action side of a layout condition table: a list of item wrappers built from a
 * file-level action object, which it keeps so that it can write the list back. Edits go through
 * the add, insert and remove methods, and each one sets the change flag; IsChanged also checks
 * every item. SetLayoutFileConditionTableAction rebuilds the file object's items from the current
 * list, while Validate checks the available items and rejects duplicate item names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    [System.Serializable]
    public class LayoutConditionTableAction
        : MarshalByRefObject, ICloneable
    {
        // Fields
        private LayoutFileConditionTableAction mLayoutFileConditionTableAction;
        /// <summary>
        /// Items may be null; every loop below skips null entries, and null items count as
        /// unavailable.
        /// </summary>
        private List<LayoutConditionTableActionItem> mItems;
        /// <summary>
        /// The flag is not serialized, so a deserialized instance starts as unchanged.
        /// </summary>
        [NonSerialized]
        private bool mIsChanged;

        // Constructors
        public LayoutConditionTableAction(LayoutItemFinder layoutFinder)
        {
            mLayoutFileConditionTableAction = new LayoutFileConditionTableAction();
            mItems = new List<LayoutConditionTableActionItem>();
            mIsChanged = false;
        }

        public LayoutConditionTableAction(LayoutFileConditionTableAction fileConditionTableAction, LayoutItemFinder layoutFinder)
        {
            mLayoutFileConditionTableAction = fileConditionTableAction;
            mItems = new List<LayoutConditionTableActionItem>();
            foreach (LayoutFileConditionTableItemAction item in fileConditionTableAction.Items)
            {
                mItems.Add(new LayoutConditionTableActionItem(this, layoutFinder, item));
            }
            mIsChanged = false;
        }

        // ICloneable メンバ
        public object Clone()
        {
            // MemberwiseClone(false) copies the fields without giving the copy a new remoting
            // identity; the file object and each item are then cloned so that the copy shares
            // neither.
            LayoutConditionTableAction dolly = (LayoutConditionTableAction)MemberwiseClone(false);
            if (mLayoutFileConditionTableAction != null)
            {
                dolly.mLayoutFileConditionTableAction = (LayoutFileConditionTableAction)mLayoutFileConditionTableAction.Clone();
            }
            if (mItems != null)
            {
                dolly.mItems = new List<LayoutConditionTableActionItem>();
                foreach (LayoutConditionTableActionItem item in mItems)
                {
                    dolly.mItems.Add((LayoutConditionTableActionItem)item.Clone());
                }
            }
            return dolly;
        }

        // プロパティ
        public string Name
        {
            get
            {
                return DisplayString.DisplayNameConditionTable;
            }
        }

        public IList<LayoutConditionTableActionItem> Items
        {
            get
            {
                // Each read sets every item's Parent to this instance, so items copied by Clone
                // belong to the copy once Items is read.
                foreach (LayoutConditionTableActionItem item in mItems)
                {
                    if (item != null)
                    {
                        item.Parent = this;
                    }
                }
                // The list is returned as read-only, so any change must go through the methods
                // below, which keep the change flag up to date.
                return mItems.AsReadOnly();
            }
        }

        public LayoutFileConditionTableAction LayoutFileConditionTableAction
        {
            get
            {
                return mLayoutFileConditionTableAction;
            }
        }

        public bool IsChanged
        {
            get
            {
                // The collection counts as changed if its own flag or any non-null item's flag is
                // set.
                bool value = mIsChanged;
                if (value == false)
                {
                    foreach (LayoutConditionTableActionItem item in mItems)
                    {
                        if (item != null && item.IsChanged)
                        {
                            value = true;
                            break;
                        }
                    }
                }
                return value;
            }
            set
            {
                if (value == true)
                {
                    mIsChanged = true;
                }
                else
                {
                    // Clearing resets this flag and every item's flag, but setting true marks only
                    // this object.
                    mIsChanged = false;
                    foreach (LayoutConditionTableActionItem item in mItems)
                    {
                        if (item != null)
                        {
                            item.IsChanged = false;
                        }
                    }
                }
            }
        }

        public LayoutConditionTableActionItem AddNewItem(string fieldName, LayoutItemFinder layoutFinder)
        {
            LayoutConditionTableActionItem newItem = new LayoutConditionTableActionItem(this, layoutFinder);
            if (!string.IsNullOrEmpty(fieldName))
            {
                // An empty or null name leaves the item with whatever name its constructor gives
                // it.
                newItem.ActionItemName = fieldName;
            }
            mItems.Add(newItem);
            mIsChanged = true;
            return newItem;
        }

        public LayoutConditionTableActionItem InsertNewItem(int index, string fieldName, LayoutItemFinder layoutFinder)
        {
            LayoutConditionTableActionItem newItem = new LayoutConditionTableActionItem(this, layoutFinder);
            if (!string.IsNullOrEmpty(fieldName))
            {
                newItem.ActionItemName = fieldName;
            }
            mItems.Insert(index, newItem);
            mIsChanged = true;
            return newItem;
        }

        public void RemoveItemAt(int index)
        {
            mItems.RemoveAt(index);
            mIsChanged = true; 
        }

        public void RemoveLastUnavailableItems()
        {
            bool isAvailable = false;
            // Trims from the end until an available item is found. For example, [ok, no, no]
            // becomes [ok], while [no, ok] is left as it is.
            while (mItems.Count > 0 && !isAvailable)
            {
                int index = mItems.Count - 1;
                LayoutConditionTableActionItem item = mItems[index];
                isAvailable = item == null ? false : item.IsAvailable;
                if (!isAvailable)
                {
                    mItems.RemoveAt(index);
                    mIsChanged = true;
                }
            }
        }

        public void RemoveAllUnavailableItems()
        {
            int index = 0;
            while (index < mItems.Count)
            {
                LayoutConditionTableActionItem item = mItems[index];
                bool isAvailable = item == null ? false : item.IsAvailable;
                // index advances only when an item is kept, because RemoveAt shifts the next item
                // into the current index.
                if (!isAvailable)
                {
                    mItems.RemoveAt(index);
                    mIsChanged = true;
                }
                else
                {
                    index++;
                }
            }
        }

        // メソッド
        public void SetLayoutFileConditionTableAction()
        {
            // The file object's items are cleared first, so after each item writes itself back,
            // the file holds exactly the current non-null items in list order.
            mLayoutFileConditionTableAction.Items.Clear();
            foreach (LayoutConditionTableActionItem item in mItems)
            {
                if (item != null)
                {
                    item.SetLayoutFile(mLayoutFileConditionTableAction);
                }
            }
        }

        public void ChangePrinter(DeviceInfo newDeviceInfo)
        {
            foreach (LayoutConditionTableActionItem item in mItems)
            {
                if (item != null)
                {
                    item.ChangePrinter(newDeviceInfo);
                }
            }
        }

        public void Validate()
        {
            foreach (LayoutConditionTableActionItem item in mItems)
            {
                // Only available items are validated, but the duplicate check below looks at every
                // item.
                if (item != null && item.IsAvailable)
                {
                    item.Validate();
                }
            }
            
            // アイテム設定名が重複している場合はエラー
            var dup = mItems.GroupBy(c => new { c.ActionItemName })
                            .Where(c => c.Count() > 1)
                            .Select(group => group.Key)
                            .ToList();
            if (dup.Count() >= 1)
            {
                // A fresh item is used only to read the display name of the ActionItemName
                // property for the message.
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(new LayoutConditionTableActionItem(), "ActionItemName", false);
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.ConditionTableActionDuplicatesError, property.DisplayName, dup[0].ActionItemName);
                throw new InvalidOperationException(message);
            }
        }
    }
}
