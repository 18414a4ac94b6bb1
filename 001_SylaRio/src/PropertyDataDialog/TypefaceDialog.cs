using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 書体を設定するダイアログ
    /// </summary>
    public class TypefaceDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="field">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public TypefaceDialog(LayoutItemField field, INotifyPropertyValueChanged notify)
            : base(field, notify,
                   "FontName",
                   "FontHeightPt",
                   "Bold",
                   "Italic",
                   "Underline",
                   "Proportional",
                   "CharPitch",
                   "Reverse") {
        }
    }
}
