using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 罫線の詳細を設定するダイアログ
    /// </summary>
    public class LineDetailDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="line">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public LineDetailDialog(LayoutItemLine line, INotifyPropertyValueChanged notify)
            : base(line, notify,
                   "Direction",
                   "LineLength",
                   "LineWidth",
                   "DrawPattern") {
        }
    }
}
