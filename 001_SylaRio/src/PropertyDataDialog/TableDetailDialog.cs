using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 表の詳細を設定するダイアログ
    /// </summary>
    public class TableDetailDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="table">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public TableDetailDialog(LayoutItemTable table, INotifyPropertyValueChanged notify)
            : base(table, notify,
                   "CornerRadius",
                   "FrameLineWidth",
                   "HorizontalLineWidth",
                   "VerticalLineWidth",
                   "FramePatternHexString",
                   "HorizontalLinePatternHexString",
                   "VerticalLinePatternHexString") {
        }
    }
}
