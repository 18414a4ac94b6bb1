/*
 * Holds one detailSettings entry of the errorCheck section as read by XmlSerializer: the layoutNo
 * attribute, one child object per single event element, and two lists for the repeatable
 * eventMultipleLabelPeeling and eventObjectValueConfirm elements. XmlSerializer builds it through
 * the parameterless constructor and then assigns only the members present in the XML. Every event
 * member is therefore non-null before any element is read, and each event type carries its own
 * list of function elements. Clone copies fields shallowly, so a clone shares all child objects
 * and lists with its source.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのdetailSettings要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileDetailSettings : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// layoutNo属性要素
        /// </summary>
        [XmlAttribute(AttributeName = "layoutNo")]
        public string LayoutNo;

        /// <summary>
        /// eventPrint要素
        /// </summary>
        [XmlElement(ElementName = "eventPrint")]
        public ErrorCheckExpandedParameterFileDetailSettingsEventPrint ErrorCheckExpandedParameterFileDetailSettingsEventPrint;

        /// <summary>
        /// eventPeeling要素
        /// </summary>
        [XmlElement(ElementName = "eventPeeling")]
        public ErrorCheckExpandedParameterFileDetailSettingsEventPeeling ErrorCheckExpandedParameterFileDetailSettingsEventPeeling;

        /// <summary>
        /// eventHeaderLabelPeeling要素
        /// </summary>
        [XmlElement(ElementName = "eventHeaderLabelPeeling")]
        public ErrorCheckExpandedParameterFileDetailSettingsEventHeaderLabelPeeling ErrorCheckExpandedParameterFileDetailSettingsEventHeaderLabelPeeling;

        /// <summary>
        /// eventMultipleLabelPeeling要素リスト
        /// </summary>
        [XmlElement(ElementName = "eventMultipleLabelPeeling")]
        public List<ErrorCheckExpandedParameterFileDetailSettingsEventMultipleLabelPeeling> ErrorCheckExpandedParameterFileDetailSettingsEventMulitipleLabelPeeling;

        /// <summary>
        /// eventTailLabelPeeling要素
        /// </summary>
        [XmlElement(ElementName = "eventTailLabelPeeling")]
        public ErrorCheckExpandedParameterFileDetailSettingsEventTailLabelPeeling ErrorCheckExpandedParameterFileDetailSettingsEventTailLabelPeeling;

        /// <summary>
        /// eventBaseDateTimeChange要素
        /// </summary>
        [XmlElement(ElementName = "eventBaseDateTimeChange")]
        public ErrorCheckExpandedParameterFileDetailSettingsEventBaseDateTimeChange ErrorCheckExpandedParameterFileDetailSettingsEventBaseDateTimeChange;

        /// <summary>
        /// eventObjectValueConfirm要素リスト
        /// </summary>
        [XmlElement(ElementName = "eventObjectValueConfirm")]
        public List<ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirm> ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirms;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileDetailSettings()
        {
            // Stays null when the layoutNo attribute is absent, and XmlSerializer omits a null
            // attribute on write, so callers must handle null rather than an empty string.
            LayoutNo = null;
            // These default objects mean a missing event element still gives an event with an
            // empty function list instead of null, so readers can walk its functions without a
            // null check.
            this.ErrorCheckExpandedParameterFileDetailSettingsEventPrint = new ErrorCheckExpandedParameterFileDetailSettingsEventPrint();
            this.ErrorCheckExpandedParameterFileDetailSettingsEventPeeling = new ErrorCheckExpandedParameterFileDetailSettingsEventPeeling();
            this.ErrorCheckExpandedParameterFileDetailSettingsEventHeaderLabelPeeling = new ErrorCheckExpandedParameterFileDetailSettingsEventHeaderLabelPeeling();
            // XmlElement is applied to the list without XmlArray, so each
            // eventMultipleLabelPeeling is a repeated sibling element rather than a wrapped one.
            // XmlSerializer appends each one to this pre-created list, which stays empty when none
            // are present.
            this.ErrorCheckExpandedParameterFileDetailSettingsEventMulitipleLabelPeeling = new List<ErrorCheckExpandedParameterFileDetailSettingsEventMultipleLabelPeeling>();
            this.ErrorCheckExpandedParameterFileDetailSettingsEventTailLabelPeeling = new ErrorCheckExpandedParameterFileDetailSettingsEventTailLabelPeeling();
            this.ErrorCheckExpandedParameterFileDetailSettingsEventBaseDateTimeChange = new ErrorCheckExpandedParameterFileDetailSettingsEventBaseDateTimeChange();
            this.ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirms = new List<ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirm>();

        }
        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // MemberwiseClone(false) copies field references only and gives the copy a new
            // remoting identity. The lists and event objects are the same instances as in the
            // source, so changing them through the clone also changes the original.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
