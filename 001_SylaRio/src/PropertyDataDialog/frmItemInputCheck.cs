using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 入力チェックを設定するダイアログ
    /// </summary>
    public class frmItemInputCheck : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="field">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public frmItemInputCheck(LayoutItemField field, INotifyPropertyValueChanged notify)
            : base(field, notify,
                   "InputCharCheckType",
                   "InputLengthCheck",
                   "SequenceInputLengthCheck",
                   "CheckDigitBehavior",
                   "AllowScannerInput") {
        }
    }
}
