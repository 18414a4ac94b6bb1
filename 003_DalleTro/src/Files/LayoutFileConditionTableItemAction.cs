/*
 * Stores one action of a condition table item as XML: which field it targets, what it does,
 * whether its value is fixed or referenced, and that value. getTargetObjectItemName turns the
 * stored field name into the name shown on screen when a layout finder is supplied.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// レイアウトファイルの条件テーブル項目の、条件に合ったときの動作を定義したクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ConditionTableItemAction")]
    public class LayoutFileConditionTableItemAction : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// 動作の対象のフィールド名を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "TargetObjectFieldName")]
        public string TargetObjectFieldName;

        /// <summary>
        /// 動作を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "ActionType")]
        public ConditionTableActionTypes ConditionTableActionType;

        /// <summary>
        /// 動作の値の指定方法(固定/参照)を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "ActionFixOrReferenceType")]
        public ConditionTableActionFixOrReferenceTypes ConditionTableActionFixOrReferenceType;

        /// <summary>
        /// 動作の値を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "ActionValue")]
        public ConditionTableActionValueTypes ConditionTableActionValue;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LayoutFileConditionTableItemAction()
            : base()
        {
            // An empty target name rather than null keeps XmlSerializer writing the
            // TargetObjectFieldName element.
            this.TargetObjectFieldName = string.Empty;
            this.ConditionTableActionType = ConditionTableActionTypes.PrintingStatus;
            this.ConditionTableActionFixOrReferenceType = ConditionTableActionFixOrReferenceTypes.Fixed;
            this.ConditionTableActionValue = ConditionTableActionValueTypes.Print;
        }

        /// <summary>
        /// 動作の対象の、画面に表示する名前を取得します。
        /// </summary>
        /// <param name="layoutFinder">対象を探すレイアウトの検索クラス</param>
        /// <returns>対象の表示名。検索クラスがない場合はファイル上の名前</returns>
        public string getTargetObjectItemName(DalleTro.Finder.LayoutItemFinder layoutFinder)
        {
            // Without a finder there is nothing to resolve the name against, so the name as stored
            // in the file is returned unchanged.
            if (layoutFinder == null)
            {
                return this.TargetObjectFieldName;
            }
            return DalleTro.Elements.LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(this.TargetObjectFieldName, layoutFinder);
        }

        /// <summary>
        /// オブジェクトの複製を作成します。
        /// </summary>
        /// <returns>複製されたオブジェクト。</returns>
        public object Clone()
        {
            // Makes a shallow copy through the MarshalByRefObject overload; false drops the
            // remoting identity, so the copy gets a fresh one if it is marshaled.
            return this.MemberwiseClone(false);
        }
    }
}
