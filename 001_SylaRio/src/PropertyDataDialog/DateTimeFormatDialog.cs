using DalleTro.Elements;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 日時のユーザー定義書式を設定するダイアログ
    /// </summary>
    public class DateTimeFormatDialog : PropertyListDetailForm {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dateTime">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public DateTimeFormatDialog(LayoutItemDateTime dateTime, INotifyPropertyValueChanged notify)
            : base(dateTime, notify,
                   "UserDefinedDateFormat",
                   "UserDefinedTimeFormat",
                   "DateTimeDelimiter",
                   "UserDefinedFilling",
                   "UserDefinedHourFilling",
                   "UserDefinedMinuteFilling") {
        }
    }
}
