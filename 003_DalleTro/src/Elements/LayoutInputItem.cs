/*
 * Links one entry of a layout's input definition to the layout item it refers to, and edits that
 * entry's display mode through the layout's undo system. Only the file-level input record is
 * serialized. After deserialization the link is null and the changed flag is false, and Clone also
 * drops the link. Assigning LayoutFinder rebuilds the link by matching items on their file field
 * name. Property changes go through StartTransaction, SetFieldValue and CommitTransaction in that
 * order, and run the change command directly when no undo manager is reachable.
 */
namespace DalleTro.Elements
{
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.Undo;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Serializable]
    public class LayoutInputItem : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// This is the only serialized state; it holds the field name and display mode that are
        /// written to the layout file.
        /// </summary>
        protected LayoutFileInputItem mFileInputItem;
        /// <summary>
        /// Transient link to the layout item; it is null after deserialization until LayoutFinder
        /// or Item is assigned.
        /// </summary>
        [NonSerialized]
        protected LayoutItem mLayoutItem;
        /// <summary>
        /// Set only by SetFieldValue when a command reports a real change, and by the IsChanged
        /// setter.
        /// </summary>
        [NonSerialized]
        protected bool mIsChanged;

        public LayoutInputItem(LayoutItem layoutItem)
        {
            this.mFileInputItem = new LayoutFileInputItem();
            this.mLayoutItem = layoutItem;
            // mLayoutItem is assigned first because SupportedDisplayModes hands this instance to
            // the property's type converter as context, so the converter sees the linked item.
            DisplayModeTypes[] supportedDisplayModes = this.SupportedDisplayModes;
            // With no supported modes the record keeps its own default display mode. Date/time
            // items start at DoramSelected instead of the first supported mode.
            if (supportedDisplayModes.Length > 0)
            {
                if (this.mLayoutItem is LayoutItemDateTime)
                {
                    this.mFileInputItem.DisplayMode = DisplayModeTypes.DoramSelected;
                }
                else
                {
                    this.mFileInputItem.DisplayMode = supportedDisplayModes[0];
                }
            }
            this.mIsChanged = false;
        }

        /// <summary>
        /// Wraps an existing record without validating it; the record is shared by reference, not
        /// copied.
        /// </summary>
        public LayoutInputItem(LayoutFileInputItem fileInput, LayoutItem layoutItem)
        {
            this.mFileInputItem = fileInput;
            this.mLayoutItem = layoutItem;
            this.mIsChanged = false;
        }

        public object Clone()
        {
            // The record is deep-copied so edits to the clone do not reach the original. The
            // layout link is dropped, so the copy must be re-linked before its setters can reach
            // an undo manager. The changed flag is copied as it is.
            LayoutInputItem item = (LayoutInputItem)this.MemberwiseClone(false);
            if (this.mFileInputItem != null)
            {
                item.mFileInputItem = (LayoutFileInputItem)this.mFileInputItem.Clone();
            }
            item.mLayoutItem = null;
            return item;
        }

        public LayoutItemFinder LayoutFinder
        {
            get
            {
                if (this.mLayoutItem == null)
                {
                    return null;
                }
                return this.mLayoutItem.LayoutFinder;
            }
            // Scans all items of the given finder and links the first whose file field name equals
            // the record's field name. If none match, the link becomes null. A null finder raises
            // a NullReferenceException.
            set
            {
                LayoutItem item = null;
                foreach (LayoutItem layoutItem in value.AllItems)
                {
                    string fileFieldName = layoutItem.FileFieldName;
                    if (fileFieldName == this.mFileInputItem.FieldName)
                    {
                        item = layoutItem;
                        break;
                    }
                }
                this.mLayoutItem = item;
            }
        }

        public LayoutItem Item
        {
            get
            {
                return this.mLayoutItem;
            }
            set
            {
                this.mLayoutItem = value;
            }
        }

        public DisplayModeTypes DisplayMode
        {
            get
            {
                DisplayModeTypes displayMode = this.mFileInputItem.DisplayMode;
                // For date/time items whose add interval is not Hour, a stored mode equal to the
                // enum default is reported as DoramSelected. The stored value itself is left
                // unchanged.
                if (this.mLayoutItem is LayoutItemDateTime)
                {
                    LayoutItemDateTime time = (LayoutItemDateTime)this.mLayoutItem;
                    if (!time.AddInterval.Equals(DateTimeAddIntervalTypes.Hour) && (displayMode == default(DisplayModeTypes)))
                    {
                        return DisplayModeTypes.DoramSelected;
                    }
                    return displayMode;
                }
                return displayMode;
            }
            set
            {
                // Compares against the stored mode, not the value the getter reports. Example: a
                // date/time item stores the default but reports DoramSelected; assigning
                // DoramSelected differs from the stored value, so a change is still recorded.
                if (this.mFileInputItem.DisplayMode != value)
                {
                    LayoutInputUndoTransaction undoTransaction = this.StartTransaction();
                    string propertyName = "DisplayMode";
                    // The transaction is committed in finally, so a failing command still closes
                    // it.
                    try
                    {
                        this.SetFieldValue(undoTransaction, this.mFileInputItem, "DisplayMode", value);
                    }
                    finally
                    {
                        this.CommitTransaction(undoTransaction, propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Built from the standard values of the DisplayMode property's type converter. It yields
        /// an empty array when the property, its converter or standard-value support is missing,
        /// and skips any value that is not a DisplayModeTypes.
        /// </summary>
        public DisplayModeTypes[] SupportedDisplayModes
        {
            get
            {
                TypeConverter converter;
                List<DisplayModeTypes> list = new List<DisplayModeTypes>();
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "DisplayMode", false);
                if (property == null)
                {
                    converter = null;
                }
                else
                {
                    converter = property.Converter;
                }
                ICollection standardValues = null;
                if (converter != null)
                {
                    TypeDescriptorContext context = new TypeDescriptorContext(null, this, property);
                    if (converter.GetStandardValuesSupported(context))
                    {
                        standardValues = converter.GetStandardValues(context);
                    }
                    else
                    {
                        standardValues = null;
                    }
                }
                if (standardValues != null)
                {
                    foreach (object standardValue in standardValues)
                    {
                        if (standardValue is DisplayModeTypes)
                        {
                            list.Add((DisplayModeTypes)standardValue);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        public bool IsChanged
        {
            get
            {
                return this.mIsChanged;
            }
            set
            {
                this.mIsChanged = value;
            }
        }

        /// <summary>
        /// Returns null when the item is unlinked or its finder has no undo manager, so callers
        /// must accept a null transaction.
        /// </summary>
        protected LayoutInputUndoTransaction StartTransaction()
        {
            LayoutUndoManager undoManager;
            LayoutItemFinder layoutFinder = this.LayoutFinder;
            if (layoutFinder == null)
            {
                undoManager = null;
            }
            else
            {
                undoManager = layoutFinder.UndoManager;
            }
            if (undoManager == null)
            {
                return null;
            }
            return undoManager.StartInputTransaction();
        }

        /// <summary>
        /// The target object and property name are set on the transaction before it is committed. A
        /// null transaction, or a finder or undo manager that is no longer reachable, leaves it
        /// uncommitted.
        /// </summary>
        protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, string propertyName)
        {
            if (undoTransaction == null)
            {
                return;
            }
            undoTransaction.SelectedObject = this;
            undoTransaction.PropertyName = propertyName;
            LayoutItemFinder layoutFinder = this.LayoutFinder;
            if (layoutFinder == null)
            {
                return;
            }
            LayoutUndoManager undoManager = layoutFinder.UndoManager;
            if (undoManager == null)
            {
                return;
            }
            undoManager.CommitTransaction(undoTransaction);
        }

        /// <summary>
        /// Runs the field-change command inside the transaction when there is one, so the change
        /// can be undone, or directly when there is none. Only a command that reports a change
        /// marks the item changed.
        /// </summary>
        protected void SetFieldValue(LayoutInputUndoTransaction undoTransaction, object target, string fieldName, object value)
        {
            bool changed;
            LayoutInputChangeItemFieldCommand command = new LayoutInputChangeItemFieldCommand(target, fieldName, value);
            if (undoTransaction == null)
            {
                changed = command.Execute();
            }
            else
            {
                changed = undoTransaction.ExecuteCommand(command);
            }
            if (changed)
            {
                this.mIsChanged = true;
            }
        }

        /// <summary>
        /// Refreshes the record's field name from the current link (null when unlinked) before
        /// appending it, so a later LayoutFinder assignment can find the same item again. The
        /// record is added by reference.
        /// </summary>
        public void SetLayoutFile(LayoutFileInput layoutFileInput)
        {
            if (this.mLayoutItem == null)
            {
                this.mFileInputItem.FieldName = null;
            }
            else
            {
                this.mFileInputItem.FieldName = this.mLayoutItem.FileFieldName;
            }
            layoutFileInput.Items.Add(this.mFileInputItem);
        }

        /// <summary>
        /// Identity test: true only for the exact instance that is linked, not for an equal-looking
        /// field.
        /// </summary>
        public bool IsInputField(LayoutItemField field)
        {
            return object.ReferenceEquals(this.mLayoutItem, field);
        }
    }
}
