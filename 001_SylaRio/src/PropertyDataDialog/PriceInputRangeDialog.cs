using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 金額の入力範囲を設定するダイアログ
    /// </summary>
    public class PriceInputRangeDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="price">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public PriceInputRangeDialog(LayoutItemPrice price, INotifyPropertyValueChanged notify)
            : base(price, notify,
                   "MinValue",
                   "MaxValue") {
        }
    }
}
