/*
 * Defines XML-serializable settings classes for layout and preset files; their XmlType and
 * XmlElement attributes fix the element names XmlSerializer reads and writes. Every class derives
 * from MarshalByRefObject and implements ICloneable. Each Clone starts from
 * MemberwiseClone(false), which copies every field and gives the copy no remoting identity of its
 * own. LayoutFileInput and ProjectFilePreset then replace their nested objects and lists with
 * clones, so edits to the copy do not reach the source. The other classes return the
 * field-by-field copy as is, and ProjectFilePreset's Clone also clears its file-tracking fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace DalleTro.Files
{
    [Serializable]
    [XmlType("Input")]
    public class LayoutFileInput : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// Serialized inside an "Items" wrapper element; each entry is written under the name
        /// matching its runtime type, and on reading the element name picks which of the three
        /// types is created.
        /// </summary>
        [XmlArrayItem(Type = typeof(LayoutFileInputDisplay), ElementName = "Display")]
        [XmlArrayItem(Type = typeof(LayoutFileInputItem), ElementName = "InputItem")]
        [XmlArrayItem(Type = typeof(LayoutFileInputSmartDisplay), ElementName = "SmartDisplay")]
        public List<object> Items;

        [XmlElement(ElementName = "DisplayOption")]
        public LayoutFileInputDisplayOption DisplayOption;

        public LayoutFileInput()
        {
            // XmlSerializer calls this parameterless constructor before filling fields, so Items
            // is a usable empty list even when the XML has no Items element.
            Items = new List<object>();
        }
        /// <summary>
        /// メンバごとコピーを浅くコピー
        ///　ここで下位メンバを深くコピー実行
        /// </summary>
        public object Clone()
        {
            // At this point the copy still shares the source's Items list and DisplayOption
            // object; the steps below replace both.
            LayoutFileInput retval = (LayoutFileInput)this.MemberwiseClone(false);
            // When DisplayOption is null the copy keeps the null it got from the memberwise copy.
            if (this.DisplayOption != null)
            {
                retval.DisplayOption = (LayoutFileInputDisplayOption)this.DisplayOption.Clone();
            }

            if (this.Items != null)
            {
                // A new list keeps additions and removals on the copy's Items from changing the
                // source's list.
                retval.Items = new List<object>();
                foreach (object t in this.Items)
                {
                    if (t is LayoutFileInputItem)
                    {
                        retval.Items.Add(((LayoutFileInputItem)t).Clone());
                    }
                    else if (t is LayoutFileInputDisplay)
                    {
                        retval.Items.Add(((LayoutFileInputDisplay)t).Clone());
                    }
                    else if (t is LayoutFileInputSmartDisplay)
                    {
                        retval.Items.Add(((LayoutFileInputSmartDisplay)t).Clone());
                    }
                    else
                    {
                        // An element of any other type becomes null rather than being skipped, so
                        // the copy keeps the same count and indices; for example, three items with
                        // an unknown middle one give [clone, null, clone].
                        retval.Items.Add(null);
                    }
                }
            }
            return retval;
        }
    }
    
    [Serializable]
    [XmlType("TextMergeItem")]
    public class LayoutFileTextMergeItem : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "FieldName")]
        public string FieldName;

        [XmlElement(ElementName = "ItemName")]
        public string ItemName;

        [XmlElement(ElementName = "ItemNumber")]
        public int ItemNumber;

        [XmlElement(ElementName = "StartPos")]
        public int StartPos;

        [XmlElement(ElementName = "Count")]
        public int Count;

        public LayoutFileTextMergeItem()
        {
            this.FieldName = string.Empty;
            this.ItemName = string.Empty;
            // The three numeric fields start at -1 rather than 0; since deserialization runs this
            // constructor first, they stay -1 when their elements are absent from the XML.
            this.ItemNumber = -1;
            this.StartPos = -1;
            this.Count = -1;
        }
        /// <summary>
        /// メンバごとコピーを浅くコピー
        /// </summary>
        public object Clone()
        {
            // Every field is a string or an int, so the memberwise copy shares nothing that can be
            // changed through the clone.
            object retval = (object)this.MemberwiseClone(false);

            return retval;
        }
    }

    /// <summary>
    /// Class to save Preset Informaitons.
    /// </summary>
    [Serializable]
    [XmlType("Preset")]
    public class ProjectFilePreset : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "Path")]
        public string Path;

        [XmlElement(ElementName = "Name")]
        public string Name;

        [XmlElement(ElementName = "LastLayoutFileModifiedTimeUtc")]
        public DateTime LastLayoutFileModifiedTimeUtc;

        [XmlElement(ElementName = "LastLayoutFileSize")]
        public long LastLayoutFileSize;

        [XmlElement(ElementName = "SavedWithoutCreatingLayout")]
        public bool SavedWithoutCreatingLayout;

        [XmlElement(ElementName = "ImportSetting")]
        public LayoutFileTextMerge ImportSetting;

        [XmlElement(ElementName = "DataColumnSettings")]
        public List<ProjectFileDataColumnSetting> DataColumnSettings;

        /// <summary>
        /// Construct new object.
        /// </summary>
        public ProjectFilePreset()
        {
            this.Path = string.Empty;
            this.Name = string.Empty;
            this.LastLayoutFileModifiedTimeUtc = new DateTime();
            this.DataColumnSettings = new List<ProjectFileDataColumnSetting>();
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Name and, until replaced below, ImportSetting and DataColumnSettings carry over from
            // the source.
            ProjectFilePreset retval = (ProjectFilePreset)this.MemberwiseClone(false);

            // The copy keeps Name but loses the path, last modified time, size and saved flag, so
            // it starts out not tied to any layout file.
            retval.Path = string.Empty;
            retval.LastLayoutFileModifiedTimeUtc = new DateTime();
            retval.LastLayoutFileSize = 0;
            retval.SavedWithoutCreatingLayout = false;

            if (this.ImportSetting != null)
            {
                retval.ImportSetting = (LayoutFileTextMerge)this.ImportSetting.Clone();
            }

            if (this.DataColumnSettings != null)
            {
                // Null entries stay null at their positions; the rest are cloned one by one.
                retval.DataColumnSettings = new List<ProjectFileDataColumnSetting>();

                foreach (ProjectFileDataColumnSetting t in this.DataColumnSettings)
                {
                    if (t == null)
                    {
                        retval.DataColumnSettings.Add(null);
                    }
                    else
                    {
                        retval.DataColumnSettings.Add((ProjectFileDataColumnSetting)t.Clone());
                    }
                }
            }

            return (object)retval;
        }
    }

    /// <summary>
    /// Has no constructor, so all three flags start false.
    /// </summary>
    [Serializable][XmlType("PresetTableRelativeDelivery")]
    public class PresetTableRelativeDeliveryFile : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "IsUseDeliveryAvailability")]
        public bool IsUseDeliveryAvailability;

        [XmlElement(ElementName = "IsUseDeliveryDate")]
        public bool IsUseDeliveryDate;

        [XmlElement(ElementName = "IsUseDeliveryDestination")]
        public bool IsUseDeliveryDestination;

        public object Clone()
        {
            object retval = (object)this.MemberwiseClone(false);

            return retval;
        }
    }

    /// <summary>
    /// Class to save the Preset Table File Definition.
    /// </summary>
    [Serializable]
    [XmlType("Definition")]
    public class PresetTableFileDefinition : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "Name")]
        public string Name;

        [XmlElement(ElementName = "Length")]
        public int Length;

        [XmlElement(ElementName = "InputCharCheck")]
        public InputCharCheckTypes InputCharCheck;

        [XmlElement(ElementName = "InputLengthCheck")]
        public InputLengthCheckTypes InputLengthCheck;

        [XmlElement(ElementName = "GrantAttribute")]
        public GrantAttributeTypes GrantAttribute;

        [XmlElement(ElementName = "IsNotWriteble")]
        public bool IsNotWriteble;

        /// <summary>
        /// Construct new object.
        /// </summary>
        public PresetTableFileDefinition()
        {
            this.Name = string.Empty;
            // A new definition starts with Length 10 and no checks or attribute.
            this.Length = 10;
            this.InputCharCheck = InputCharCheckTypes.DontCare;
            this.InputLengthCheck = InputLengthCheckTypes.DontCare;
            this.GrantAttribute = GrantAttributeTypes.None;
            this.IsNotWriteble = false;
        }
        /// <summary>
        /// Virtual so derived definitions can add copying of their own fields.
        /// </summary>
        public virtual object Clone()
        {
            object retval = this.MemberwiseClone(false);

            return retval;
        }
    }

    /// <summary>
    /// Class to save the Detail Settings
    /// </summary>
    [Serializable]
    [XmlType("PresetTableGrantAttributeDetailSettings")]
    public class PresetTableFileGrantAttributeDetailSettings : MarshalByRefObject, ICloneable
    {
        [XmlElement(ElementName = "PresetTableDetailSettingsBarcodeSearchKey")]
        public PresetTableFileDetailSettingsBarcodeSearchKey PresetTableFileDetailSettingsBarcodeSearchKey;

        public PresetTableFileGrantAttributeDetailSettings()
        {
        }
        public object Clone()
        {
            // Shallow only: the clone shares the same
            // PresetTableFileDetailSettingsBarcodeSearchKey instance as the source.
            PresetTableFileGrantAttributeDetailSettings retval = (PresetTableFileGrantAttributeDetailSettings)this.MemberwiseClone(false);

            return retval;
        }
    }

    /// <summary>
    /// Adds no members to LayoutFileItemField; its own XmlType lets it be written and read as a
    /// "GraphicField" element.
    /// </summary>
    [Serializable]
    [XmlType("GraphicField")]
    public class LayoutFileItemGraphicField : LayoutFileItemField
    {
        public LayoutFileItemGraphicField()
            : base()
        {
        }
    }
}
