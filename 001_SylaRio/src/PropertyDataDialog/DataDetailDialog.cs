using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// データの用途を設定するダイアログ
    /// </summary>
    public class DataDetailDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="field">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public DataDetailDialog(LayoutItemField field, INotifyPropertyValueChanged notify)
            : base(field, notify,
                   "TextUseage") {
        }
    }
}
