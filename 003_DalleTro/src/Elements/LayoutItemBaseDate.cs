/*
 * Defines a special layout field that prints the current date. Text formats DateTime.Now as
 * yyyy-MM-dd on each read, and the length is fixed at ten characters. Most settable properties
 * ignore what is assigned, so the field cannot be renamed, resized, retyped or bound to data this
 * way. Its display name comes from a localized string, and both the pre-edit and the edit stage
 * are handed to EditBaseDate.
 */
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalleTro.Elements
{
    [Serializable]
    public class LayoutItemBaseDate : LayoutItemSpecialField
    {
        /// <summary>
        /// Fixed identifier returned by SpecialName, which marks this item as the base-date special
        /// field.
        /// </summary>
        public const string NameGuid = "{516C7E05-F747-4B5E-A42A-340304920CF9}";

        /// <summary>
        /// Pairs the parent layout with the default name produced by the most recent DefaultName
        /// read.
        /// </summary>
        private KeyValuePair<ProjectLayout, string> mDefaultNameBuffer;

        public LayoutItemBaseDate(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
            mDefaultNameBuffer = new KeyValuePair<ProjectLayout, string>();
        }

        public override string DefaultName
        {
            get
            {
                // A missing finder stores null as the layout instead of throwing.
                ProjectLayout projectLayout = LayoutFinder == null ? null : LayoutFinder.Parent;
                string defaultName = GetDefaultName();
                mDefaultNameBuffer = new KeyValuePair<ProjectLayout, string>(projectLayout, defaultName);
                return defaultName;
            }
        }

        public override string SpecialName
        {
            get { return NameGuid; }
        }

        [Browsable(false)]
        public override string Name
        {
            // The name is the localized default name with a leading space; a default name X is
            // shown as a space followed by X.
            get { return ' ' + this.DefaultName; }
            set { }
        }

        [Browsable(false)]
        public override bool VariableLength
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        public override int Length
        {
            get
            {
                // Four year digits, two separators, and two digits each for month and day add up
                // to 10, which matches the output of Text.
                int length = 10;   //yyyy-MM-dd
                return length;
            }
            set { }
        }

        public override bool DataSet
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        public override DataTypes DataType
        {
            get { return DalleTro.Files.DataTypes.Text; }
            set { }
        }

        [Browsable(false)]
        public override string Text
        {
            get
            {
                // The value is read from the local clock at every access, so two reads can differ
                // if the date changes between them.
                string text = DateTime.Now.ToString("yyyy-MM-dd");
                return text;
            }
            set { }
        }

        [Browsable(false)]
        public override string DataSetText
        {
            get
            {
                return string.Empty;
            }
            set { }
        }

        public override bool IsInputFieldItem
        {
            get { return false; }
        }

        public override bool IsAllowDisplay
        {
            get { return false; }
        }

        public override bool IsAllowPrintHistory
        {
            get
            {
                return true;
            }
        }

        public override bool IsAllowConditionTable
        {
            get { return false; }
        }

        public override FieldTypes FieldType
        {
            get
            {
                FieldTypes fieldType = FieldTypes.Standard;
                return fieldType;
            }
        }

        public static string GetDefaultName()
        {
            string defaultName = DisplayString.DisplayNameSpecialFieldNameBaseDate;
            return defaultName;
        }

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            EditBaseDate editBaseDate = EditBaseDate.GetPreEditResult(this, mode);
            return editBaseDate;
        }

        public override DalleTro.Edit.EditField GetEditField(LayoutItem.EditMode mode)
        {
            EditBaseDate editBaseDate = EditBaseDate.GetEditResult(this, mode);
            return editBaseDate;
        }

        /// <summary>
        /// The page number is not used, so this returns the same result as the overload without a
        /// page.
        /// </summary>
        public override DalleTro.Edit.EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            EditBaseDate editBaseDate = EditBaseDate.GetEditResult(this, mode);

            return editBaseDate;
        }
    }

}
