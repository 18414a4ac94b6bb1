using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 通し番号の表示を設定するダイアログ
    /// </summary>
    public class SequenceDetailDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="field">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public SequenceDetailDialog(LayoutItemField field, INotifyPropertyValueChanged notify)
            : base(field, notify,
                   "FontName",
                   "FontHeightPt",
                   "Bold",
                   "Italic",
                   "Underline",
                   "Proportional",
                   "CharPitch",
                   "Reverse",
                   "Filling") {
        }
    }
}
