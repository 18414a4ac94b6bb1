using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 日時の分割印字の説明を設定するダイアログ
    /// </summary>
    public class SeparateDescriptionDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dateTime">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public SeparateDescriptionDialog(LayoutItemDateTime dateTime, INotifyPropertyValueChanged notify)
            : base(dateTime, notify,
                   "AllowSeparatelyPrinting",
                   "SeparatelyPrintingStatement") {
        }
    }
}
