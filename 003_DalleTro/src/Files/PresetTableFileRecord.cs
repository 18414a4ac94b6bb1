/*
 * Holds one dictionary preset record for XML serialization: its number and names, category names,
 * delivery flag, dates and destinations, layout choices and data strings. The constructor gives
 * every string field except the two delivery dates an empty value and every collection an empty
 * instance. Clone copies the data array and both lists so the copy's collections are separate from
 * the original's.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    ///  辞書設定情報のゲッター・セッターを定義するクラスです。
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(TypeName = "Record")]
    public class PresetTableFileRecord : MarshalByRefObject, ICloneable
    {
        //機能ボタン(配信可能データリスト)で使用
        [XmlElement(ElementName = "DeliveryAvailability")]
        public bool DeliveryAvailability;

        //辞書設定情報
        [XmlElement(ElementName = "PresetNo")]
        public int PresetNo;

        [XmlElement(ElementName = "PresetName")]
        public string PresetName;

        [XmlElement(ElementName = "SearchName")]
        public string SearchName;

        [XmlElement(ElementName = "CategoryLargeName")]
        public string CategoryLargeName;

        [XmlElement(ElementName = "CategoryMiddleName")]
        public string CategoryMiddleName;

        [XmlElement(ElementName = "CategorySmallName")]
        public string CategorySmallName;

        [XmlElement(ElementName = "DeliveryStartDate")]
        public string DeliveryStartDate;

        [XmlElement(ElementName = "DeliveryEndDate")]
        public string DeliveryEndDate;

        /// <summary>
        /// With XmlElement on a list, each number is written as its own repeated
        /// DeliveryDestination element with no wrapping element. LayoutNo below is written the same
        /// way.
        /// </summary>
        [XmlElement(ElementName = "DeliveryDestination")]
        public System.Collections.Generic.List<int> DeliveryDestination;

        [XmlElement(ElementName = "DefaultLayoutNo")]
        public int DefaultLayoutNo;

        [XmlElement(ElementName = "isMultipleLayout")]
        public bool IsMultipleLayout;

        [XmlElement(ElementName = "AllSelectMultipleLayout")]
        public bool AllSelectMultipleLayout;

        [XmlElement(ElementName = "LayoutNo")]
        public System.Collections.Generic.List<int> LayoutNo;

        [XmlElement(ElementName = "ContainMasterRegNo")]
        public int ContainMasterRegNo;

        /// <summary>
        /// XmlElement on an array writes each string as a separate repeated Data element rather
        /// than inside a container element.
        /// </summary>
        [XmlElement(ElementName = "Data")]
        public string[] Datas;

        public PresetTableFileRecord()
        {
            // A new record is deliverable by default. The delivery dates start as null, so
            // XmlSerializer omits them until they are set.
            this.DeliveryAvailability = true;
            this.PresetName = string.Empty;
            this.SearchName = string.Empty;
            this.CategoryLargeName = string.Empty;
            this.CategoryMiddleName = string.Empty;
            this.CategorySmallName = string.Empty;
            this.LayoutNo = new List<int>();
            this.Datas = new string[0];
            this.DeliveryStartDate = null;
            this.DeliveryEndDate = null;
            this.DeliveryDestination = new List<int>();
        }

        public virtual object Clone()
        {
            // MemberwiseClone(false) shares every reference field with the original and gives the
            // copy no remoting identity. Shared strings are harmless because strings are
            // immutable, but the array and the lists are replaced below.
            var obj = (PresetTableFileRecord)base.MemberwiseClone(false);

            // Datas is cleared first so that a null source array leaves the copy with null. When a
            // source list is null, the copy's list is that same null.
            obj.Datas = null;
            if (this.Datas != null)
            {
                obj.Datas = new string[this.Datas.Length];
                // Only the string references are copied. Because strings are immutable, assigning
                // an element in either array later does not affect the other.
                Array.Copy(this.Datas, obj.Datas, this.Datas.Length);
            }
            if (this.LayoutNo != null)
            {
                obj.LayoutNo = new List<int>(this.LayoutNo);
            }
            if (this.DeliveryDestination != null)
            {
                obj.DeliveryDestination = new List<int>(this.DeliveryDestination);
            }
            return obj;
        }
    }
}
