/*
 * Holds a group of settings as public fields that XmlSerializer writes as elements named by their
 * attributes: conveyor speed and flow, setting direction, paste method, two timer widths, and
 * whether the container table is used. Note that PasteMethod is written under the element name
 * PasteMethods.
 */
using System;
using System.Xml.Serialization;


namespace DalleTro.Files
{
    /// <summary>
    /// DalleTro チェンジノズルズ情報クラス
    /// DalleTro.Files
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "SettingContainMaster")]
    public class ProjectFileSettingContainMaster : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// ProjectFileSettingContainMasterコンストラクタです。
        /// </summary>
        public ProjectFileSettingContainMaster()
        {
            // These values remain when the XML lacks an element, because XmlSerializer runs this
            // constructor before it fills the fields it finds.
            ConveyorSpeed = 0M;
            ConveyorFlow = ConveyorFlows.LeftFlow;
            SettingDirection = SettingDirections.TopPaste;
            PasteMethod = PasteMethods.Roller;
            CrimpingTimer = 0M;
            ImpulseTimer = 0m;
            UseContainerMasterTable = true;
        }

        /// <summary>
        /// このオブジェクトのコピーを作成します。
        /// </summary>
        /// <returns>このインスタンスの複製</returns>
        public object Clone()
        {
            // A field-by-field copy is independent of the original because every field is a value
            // type.
            ProjectFileSettingContainMaster sc = (ProjectFileSettingContainMaster)this.MemberwiseClone(false);
            return sc;
        }

        /// <summary>
        /// ベルトコンベア速度
        /// </summary>
        [XmlElement(ElementName = "ConveyorSpeed")]
        public decimal ConveyorSpeed;

        /// <summary>
        /// ベルトコンベア流れ方向
        /// </summary>
        [XmlElement(ElementName = "ConveyorFlow")]
        public ConveyorFlows ConveyorFlow;

        /// <summary>
        /// チェンジノズル設定方向
        /// </summary>
        [XmlElement(ElementName = "SettingDirection")]
        public SettingDirections SettingDirection;

        /// <summary>
        /// 充填方法
        /// </summary>
        [XmlElement(ElementName = "PasteMethods")]
        public PasteMethods PasteMethod;

        /// <summary>
        /// かしめ幅
        /// </summary>
        [XmlElement(ElementName = "CrimpingTimer")]
        public decimal CrimpingTimer;

        /// <summary>
        /// インパルス幅
        /// </summary>
        [XmlElement(ElementName = "ImpulseTimer")]
        public decimal ImpulseTimer;

        /// <summary>
        /// 容器情報を使用する場合は true; それ以外は false
        /// </summary>
        [XmlElement(ElementName = "UseContainerMasterTable")]
        public bool UseContainerMasterTable;
    }
}
