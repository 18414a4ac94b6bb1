/*
 * Holds one condition-table row of a layout file as an XML-serializable object: which field to
 * test, how to judge it (format, comparison and value type), up to two judgment values, and the
 * list of actions attached to it. The constructor gives every string an empty value and creates an
 * empty action list, so a fresh item serializes without nulls. Clone returns an independent copy
 * whose action list holds clones of each action, so editing the copy's actions leaves the original
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// レイアウトファイルの条件テーブル項目を定義したクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ConditionTableItem")]
    public class LayoutFileConditionTableItem : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// フィールド名設定文字列を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "FieldName")]
        public string FieldName;

        /// <summary>
        /// フィールド値設定文字列を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "FieldValue")]
        public string FieldValue;

        /// <summary>
        /// 判定形式を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "JudgmentFormatType")]
        public ConditionTableJudgmentFormatTypes ConditionTableJudgmentFormatType;

        /// <summary>
        /// 比較条件を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "JudgmentCondition")]
        public ConditionTableJudgmentConditionTypes ConditionTableJudgmentConditionType;

        /// <summary>
        /// 判定値タイプを取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "JudgmentValueType")]
        public ConditionTableJudgmentValueTypes ConditionTableJudgmentValueType;

        /// <summary>
        /// 判定値１を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "JudgmentValue1")]
        public string JudgmentValue1;

        /// <summary>
        /// 判定値２を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "JudgmentValue2")]
        public string JudgmentValue2;

        /// <summary>
        /// 動作設定を取得または設定します。
        /// </summary>
        [XmlElement(ElementName = "Actions")]
        public List<LayoutFileConditionTableItemAction> Actions;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LayoutFileConditionTableItem()
            : base()
        {
            // Strings start empty rather than null, so XML output and callers comparing these
            // values never meet a null on a freshly built item.
            this.FieldName = string.Empty;
            this.FieldValue = string.Empty;
            // Only the value type gets an explicit default; the format and condition enums keep
            // the zero value of their enum type.
            this.ConditionTableJudgmentValueType = ConditionTableJudgmentValueTypes.Fixed;
            this.JudgmentValue1 = string.Empty;
            this.JudgmentValue2 = string.Empty;

            // The list is created here so Add can be called right after construction.
            this.Actions = new List<LayoutFileConditionTableItemAction>();
        }

        /// <summary>
        /// オブジェクトの複製を作成します。
        /// </summary>
        /// <returns>複製されたオブジェクト。</returns>
        public object Clone()
        {
            // The false argument makes a plain field copy with no remoting identity; strings and
            // enums are then correctly shared, but the action list reference still points at the
            // original list.
            LayoutFileConditionTableItem copiedObject = (LayoutFileConditionTableItem)this.MemberwiseClone(false);

            // A null action list stays null in the copy because the memberwise copy already
            // carried the null over.
            if (this.Actions != null)
            {
                // A new list replaces the shared reference so adding or removing actions on the
                // copy does not change the original.
                copiedObject.Actions = new List<LayoutFileConditionTableItemAction>();
                foreach (LayoutFileConditionTableItemAction item in this.Actions)
                {
                    copiedObject.Actions.Add((LayoutFileConditionTableItemAction)item.Clone());
                }
            }

            return copiedObject;
        }
    }
}
