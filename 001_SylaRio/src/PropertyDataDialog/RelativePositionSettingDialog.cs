using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 基準オブジェクトからの相対位置 (または相対サイズ) を設定するダイアログ
    /// </summary>
    public class RelativePositionSettingDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">プロパティを編集するオブジェクト</param>
        /// <param name="size">高さ・長さの相対値を設定する場合は true、縦位置の相対値を設定する場合は false</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public RelativePositionSettingDialog(LayoutItem item, bool size, INotifyPropertyValueChanged notify)
            : base(item, notify, size
                ? new string[] { "UnderlyingObjectHeight", "RelativeValueHeight", "UnderlyingObjectLength", "RelativeValueLength" }
                : new string[] { "UnderlyingObject", "RelativeValue" }) {
        }
    }
}
