/*
 * Stores the master-editing settings for the preset table, ten kanji tables and the store table,
 * written as one XML element named MasterEditSettings. For each of these twelve tables it records
 * whether the table takes part and which range applies. Each table has the same four fields: a use
 * flag, a range mode, and lower and upper numeric bounds. The constructor gives every table the
 * same defaults. Clone copies the whole set so it can be edited apart from the original.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    [Serializable]
    [XmlType(TypeName = "MasterEditSettings")]
    public class ProjectFileMasterEditSettings : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// Every group below follows this pattern of use flag, Range, RangeLower and RangeUpper.
        /// Adding a table means adding all four fields and also setting their defaults in the
        /// constructor; otherwise the new flag and bounds start at false and 0.
        /// </summary>
        [XmlElement(ElementName = "UsePresetTable")]
        public bool UsePresetTable;

        /// <summary>
        /// The range mode is stored apart from the numeric bounds, so the bounds stay in the file
        /// even while the mode is All.
        /// </summary>
        [XmlElement(ElementName = "PresetTableRange")]
        public MasterEditTableRange PresetTableRange;

        /// <summary>
        /// Lower and Upper are plain ints, and nothing in this class checks that Lower does not
        /// exceed Upper or that either is positive.
        /// </summary>
        [XmlElement(ElementName = "PresetTableRangeLower")]
        public int PresetTableRangeLower;

        [XmlElement(ElementName = "PresetTableRangeUpper")]
        public int PresetTableRangeUpper;

        /// <summary>
        /// Element names come from the XmlElement attributes, so a field can be renamed without
        /// changing the file format. Changing an ElementName, however, makes XmlSerializer ignore
        /// that element in existing files, and the constructor default is used in its place.
        /// </summary>
        [XmlElement(ElementName = "UseKanjiTable1")]
        public bool UseKanjiTable1;

        [XmlElement(ElementName = "KanjiTable1Range")]
        public MasterEditTableRange KanjiTable1Range;

        [XmlElement(ElementName = "KanjiTable1RangeLower")]
        public int KanjiTable1RangeLower;
        [XmlElement(ElementName = "KanjiTable1RangeUpper")]
        public int KanjiTable1RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable2")]
        public bool UseKanjiTable2;

        [XmlElement(ElementName = "KanjiTable2Range")]
        public MasterEditTableRange KanjiTable2Range;

        [XmlElement(ElementName = "KanjiTable2RangeLower")]
        public int KanjiTable2RangeLower;
        [XmlElement(ElementName = "KanjiTable2RangeUpper")]
        public int KanjiTable2RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable3")]
        public bool UseKanjiTable3;

        [XmlElement(ElementName = "KanjiTable3Range")]
        public MasterEditTableRange KanjiTable3Range;

        [XmlElement(ElementName = "KanjiTable3RangeLower")]
        public int KanjiTable3RangeLower;
        [XmlElement(ElementName = "KanjiTable3RangeUpper")]
        public int KanjiTable3RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable4")]
        public bool UseKanjiTable4;

        [XmlElement(ElementName = "KanjiTable4Range")]
        public MasterEditTableRange KanjiTable4Range;

        [XmlElement(ElementName = "KanjiTable4RangeLower")]
        public int KanjiTable4RangeLower;
        [XmlElement(ElementName = "KanjiTable4RangeUpper")]
        public int KanjiTable4RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable5")]
        public bool UseKanjiTable5;

        [XmlElement(ElementName = "KanjiTable5Range")]
        public MasterEditTableRange KanjiTable5Range;

        [XmlElement(ElementName = "KanjiTable5RangeLower")]
        public int KanjiTable5RangeLower;
        [XmlElement(ElementName = "KanjiTable5RangeUpper")]
        public int KanjiTable5RangeUpper;
        [XmlElement(ElementName = "UseKanjiTable6")]
        public bool UseKanjiTable6;

        [XmlElement(ElementName = "KanjiTable6Range")]
        public MasterEditTableRange KanjiTable6Range;
        [XmlElement(ElementName = "KanjiTable6RangeLower")]
        public int KanjiTable6RangeLower;
        [XmlElement(ElementName = "KanjiTable6RangeUpper")]
        public int KanjiTable6RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable7")]
        public bool UseKanjiTable7;

        [XmlElement(ElementName = "KanjiTable7Range")]
        public MasterEditTableRange KanjiTable7Range;

        [XmlElement(ElementName = "KanjiTable7RangeLower")]
        public int KanjiTable7RangeLower;
        [XmlElement(ElementName = "KanjiTable7RangeUpper")]
        public int KanjiTable7RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable8")]
        public bool UseKanjiTable8;
        [XmlElement(ElementName = "KanjiTable8Range")]
        public MasterEditTableRange KanjiTable8Range;

        [XmlElement(ElementName = "KanjiTable8RangeLower")]
        public int KanjiTable8RangeLower;

        [XmlElement(ElementName = "KanjiTable8RangeUpper")]
        public int KanjiTable8RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable9")]
        public bool UseKanjiTable9;

        [XmlElement(ElementName = "KanjiTable9Range")]
        public MasterEditTableRange KanjiTable9Range;

        [XmlElement(ElementName = "KanjiTable9RangeLower")]
        public int KanjiTable9RangeLower;
        [XmlElement(ElementName = "KanjiTable9RangeUpper")]
        public int KanjiTable9RangeUpper;

        [XmlElement(ElementName = "UseKanjiTable10")]
        public bool UseKanjiTable10;

        [XmlElement(ElementName = "KanjiTable10Range")]
        public MasterEditTableRange KanjiTable10Range;
        [XmlElement(ElementName = "KanjiTable10RangeLower")]
        public int KanjiTable10RangeLower;
        [XmlElement(ElementName = "KanjiTable10RangeUpper")]
        public int KanjiTable10RangeUpper;

        /// <summary>
        /// The store table is declared after all ten kanji tables, so its elements are written last
        /// in the XML.
        /// </summary>
        [XmlElement(ElementName = "UseStoreTable")]
        public bool UseStoreTable;

        [XmlElement(ElementName = "StoreTableRange")]
        public MasterEditTableRange StoreTableRange;

        [XmlElement(ElementName = "StoreTableRangeLower")]
        public int StoreTableRangeLower;
        [XmlElement(ElementName = "StoreTableRangeUpper")]
        public int StoreTableRangeUpper;

        /// <summary>
        /// XmlSerializer creates the object with this constructor before it fills fields from the
        /// XML. Any element missing from an older file therefore keeps these defaults: used, Range
        /// All, bounds 1 to 9999.
        /// </summary>
        public ProjectFileMasterEditSettings()
        {
            // Every table is enabled by default, so a fresh object includes the preset table, all
            // ten kanji tables and the store table.
            this.UsePresetTable = true;
            this.PresetTableRange = MasterEditTableRange.All;
            // For example, a new object has PresetTableRangeLower 1 and PresetTableRangeUpper
            // 9999, the same span given to each of the other eleven tables.
            this.PresetTableRangeLower = 1;
            this.PresetTableRangeUpper = 9999;

            // 標準での登録対象
            this.UseKanjiTable1 = true;
            this.KanjiTable1Range = MasterEditTableRange.All;
            this.KanjiTable1RangeLower = 1;
            this.KanjiTable1RangeUpper = 9999;
            this.UseKanjiTable2 = true;
            this.KanjiTable2Range = MasterEditTableRange.All;
            this.KanjiTable2RangeLower = 1;
            this.KanjiTable2RangeUpper = 9999;
            this.UseKanjiTable3 = true;
            this.KanjiTable3Range = MasterEditTableRange.All;
            this.KanjiTable3RangeLower = 1;
            this.KanjiTable3RangeUpper = 9999;
            this.UseKanjiTable4 = true;
            this.KanjiTable4Range = MasterEditTableRange.All;
            this.KanjiTable4RangeLower = 1;
            this.KanjiTable4RangeUpper = 9999;
            this.UseKanjiTable5 = true;
            this.KanjiTable5Range = MasterEditTableRange.All;
            this.KanjiTable5RangeLower = 1;
            this.KanjiTable5RangeUpper = 9999;
            this.UseKanjiTable6 = true;
            this.KanjiTable6Range = MasterEditTableRange.All;
            this.KanjiTable6RangeLower = 1;
            this.KanjiTable6RangeUpper = 9999;
            this.UseKanjiTable7 = true;
            this.KanjiTable7Range = MasterEditTableRange.All;
            this.KanjiTable7RangeLower = 1;
            this.KanjiTable7RangeUpper = 9999;

            // 拡張登録対象
            this.UseKanjiTable8 = true;
            // Tables 8 to 10 receive exactly the same values as tables 1 to 7, so the two groups
            // differ only in the comments above them.
            this.KanjiTable8Range = MasterEditTableRange.All;
            this.KanjiTable8RangeLower = 1;
            this.KanjiTable8RangeUpper = 9999;
            this.UseKanjiTable9 = true;
            this.KanjiTable9Range = MasterEditTableRange.All;
            this.KanjiTable9RangeLower = 1;
            this.KanjiTable9RangeUpper = 9999;
            this.UseKanjiTable10 = true;
            this.KanjiTable10Range = MasterEditTableRange.All;
            this.KanjiTable10RangeLower = 1;
            this.KanjiTable10RangeUpper = 9999;

            this.UseStoreTable = true;
            this.StoreTableRange = MasterEditTableRange.All;
            this.StoreTableRangeLower = 1;
            this.StoreTableRangeUpper = 9999;
        }

        /// <summary>
        /// クローンを作ります。
        /// </summary>
        public Object Clone()
        {
            // MarshalByRefObject's MemberwiseClone(false) copies every field value into a new
            // object without a remoting identity. The bool and int fields of the copy can then
            // change without affecting this instance.
            ProjectFileMasterEditSettings result = (ProjectFileMasterEditSettings)this.MemberwiseClone(false);

            return result;
        }

    }



}
