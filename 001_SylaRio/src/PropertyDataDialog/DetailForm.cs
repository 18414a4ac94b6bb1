/*
 * Base form for property editing dialogs: it holds the object being edited and up to three
 * notification receivers, and relays change notices from derived forms to them. Derived forms
 * override LoadProperty to fill their controls, and the CurrentObject setter runs it after storing
 * the new object. Font, text layout and line feed notices go to the font receiver, and underlying
 * object, relative value and base point go to the vertical relative position receiver. Each relay
 * method checks its receiver for null and does nothing when it is absent, so any receiver that is
 * left null simply drops those notices.
 */
using System.Windows.Forms;

using DalleTro.Files;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// プロパティ編集画面の基底クラス
    /// </summary>
    public class DetailForm : Form {
        /// <summary>プロパティを編集する対象のデータ</summary>
        object mCurrentObject = null;
        /// <summary>変更通知用のインターフェイス</summary>
        INotifyPropertyValueChanged mNotify = null;
        /// <summary>フォント支援用変更通知インターフェイス</summary>
        INotifyPropertyFontValueChanged mNotifyFont = null;
        /// <summary>垂直相対位置用メッセージを通知用</summary>
        INotifyPropertyVerticalRelativePositionValueChanged mNotifyVerticalRelativePosition = null;

        /// <summary>
        /// フォームディザイナ用
        /// </summary>
        public DetailForm() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="currentObject">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        public DetailForm(object currentObject, INotifyPropertyValueChanged notify) {
            // Unlike the CurrentObject setter, this constructor assigns the field directly, so
            // LoadProperty is not run here; the font and vertical position receivers stay null and
            // their notices are dropped.
            mCurrentObject = currentObject;
            mNotify = notify;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="currentObject">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        /// <param name="notifyFont">変更通知を受けるフォーム（フォント関連）</param>
        public DetailForm(object currentObject, INotifyPropertyValueChanged notify, INotifyPropertyFontValueChanged notifyFont, INotifyPropertyVerticalRelativePositionValueChanged notifyRelativePosition) {
            // Any of the three receivers may be passed as null, because every relay method tests
            // its own receiver before calling it.
            mCurrentObject = currentObject;
            mNotify = notify;
            mNotifyFont = notifyFont;
            mNotifyVerticalRelativePosition = notifyRelativePosition;
        }

        /// <summary>
        /// プロパティを編集するデータ
        /// </summary>
        public virtual object CurrentObject {
            get {
                return mCurrentObject;
            }
            set {
                // The field is stored before LoadProperty runs, so an override that reads
                // CurrentObject sees the new object, not the previous one.
                mCurrentObject = value;
                // Runs on every assignment, even when the same object or null is assigned again,
                // so LoadProperty overrides should tolerate repeated calls and a null object.
                LoadProperty();
            }
        }

        /// <summary>
        /// プロパティ編集するデータからプロパティ情報を読み込む
        /// </summary>
        public virtual void LoadProperty() {
        }

        /// <summary>
        /// 変更されたことを通知する
        /// </summary>
        public void OnPropertyValueChanged() {
            // Without this check, a form built with the parameterless designer constructor would
            // throw on the first change notice, since mNotify is never set there.
            if( mNotify != null ) {
                mNotify.OnPropertyValueChanged();
            }
        }

        /// <summary>
        /// 太字フラグ変更通知 
        /// </summary>
        /// <param name="fontBold">太字フラグ</param>
        public void OnPropertyValueFontBoldChanged(bool fontBold) {
            // Every font related relay below follows this pattern: a null mNotifyFont makes the
            // call a no-op, and the value is passed through unchanged.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontBoldChanged(fontBold);
            }
        }

        /// <summary>
        /// イタリックフラグ変更通知
        /// </summary>
        /// <param name="fontItalic">イタリックフラグ</param>
        public void OnPropertyValueFontItalicChanged(bool fontItalic) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontItalicChanged(fontItalic);
            }
        }

        /// <summary>
        /// アンダーラインフラグ変更通知
        /// </summary>
        /// <param name="fontUnderLine">アンダーラインフラグ</param>
        public void OnPropertyValueFontUnderLineChanged(bool fontUnderLine) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontUnderLineChanged(fontUnderLine);
            }
        }

        /// <summary>
        /// プロポーショナルフラグ変更通知
        /// </summary>
        /// <param name="fontProportional">プロポーショナルフラグ</param>
        public void OnPropertyValueFontProportionalChanged(bool fontProportional) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontProportionalChanged(fontProportional);
            }
        }

        /// <summary>
        /// 垂直アライメント検知
        /// </summary>
        /// <param name="verticalAlignmentType">垂直アライメント</param>
        public void OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes verticalAlignmentType) {
            // Vertical alignment is sent to the font receiver, not to the vertical relative
            // position receiver, even though both concern vertical placement.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueVerticalAlignmentTypeChanged(verticalAlignmentType);
            }
        }

        /// <summary>
        /// 改行タイプ検知
        /// </summary>
        /// <param name="lineFeedType">改行タイプ</param>
        public void OnPropertyLineFeedTypesChanged(LineFeedTypes lineFeedType) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyLineFeedTypesChanged(lineFeedType);
            }
        }

        /// <summary>
        /// 1列のバイト数変更検知 
        /// </summary>
        /// <param name="charsPerLine">1列のバイト数</param>
        public void OnPropertyCharsPerLineChanged(int charsPerLine) {
            // The count is passed on without range checking, so zero or negative values reach the
            // receiver as given.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyCharsPerLineChanged(charsPerLine);
            }
        }

        /// <summary>
        /// 改行ピッチ変更検知
        /// </summary>
        /// <param name="lineFeedPitch">改行ピッチ</param>
        public void OnPropertyLineFeedPitchChanged(decimal lineFeedPitch) {
            // The decimal pitch is forwarded as is, with no rounding or unit conversion in this
            // form.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyLineFeedPitchChanged(lineFeedPitch);
            }
        }

        /// <summary>
        /// 改行文字変更検知
        /// </summary>
        /// <param name="lineFeedString">改行文字</param>
        public void OnPropertyValueLineFeedStringChanged(string lineFeedString) {
            // The string is forwarded as given, so an empty string or null reaches the receiver
            // unchanged.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueLineFeedStringChanged(lineFeedString);
            }
        }

        /// <summary>
        /// 改行可能文字列変更検知
        /// </summary>
        /// <param name="lineFeedableChars">改行可能文字列</param>
        public void OnPropertyValueLineFeedableCharsChanged(string lineFeedableChars) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueLineFeedableCharsChanged(lineFeedableChars);
            }
        }

        /// <summary>
        /// 枠調整使用チェック変更検知
        /// </summary>
        /// <param name="useRectangleAdjust">枠調整変更フラグ</param>
        public void OnPropertyUseRectangleAdjustChanged(bool useRectangleAdjust) {
            // Calls OnPropertyUseRectangleAdjustChanged on the receiver;
            // OnPropertyValueFontUseRectangleAdjustChanged further down takes the same flag but
            // calls a different receiver method, so derived forms must pick the one their receiver
            // expects.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyUseRectangleAdjustChanged(useRectangleAdjust);
            }
        }

        /// <summary>
        /// 枠調整変更検知
        /// </summary>
        /// <param name="rectangleAdjust">枠調整値</param>
        public void OnPropertyRectangleAdjustChanged(decimal rectangleAdjust) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyRectangleAdjustChanged(rectangleAdjust);
            }
        }

        /// <summary>
        /// 最小行数値変更検知
        /// </summary>
        /// <param name="minimumNumberOfLines">最小行数値</param>
        public void OnPropertyMinimumNumberOfLinesChanged(int minimumNumberOfLines) {
            // The minimum line count is relayed without validation, just like the characters per
            // line value.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyMinimumNumberOfLinesChanged(minimumNumberOfLines);
            }
        }

        /// <summary>
        /// ダンプ時印字変更検知
        /// </summary>
        /// <param name="printableOnlyWhenDump">ダンプ時印字フラグ</param>
        public void OnPropertyValueFontPrintableOnlyWhenDumpChanged(bool printableOnlyWhenDump) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontPrintableOnlyWhenDumpChanged(printableOnlyWhenDump);
            }
        }

        /// <summary>
        /// 枠調整使用フラグ変更通知
        /// </summary>
        /// <param name="useRectangleAdjust">枠調整使用フラグ</param>
        public void OnPropertyValueFontUseRectangleAdjustChanged(bool useRectangleAdjust) {
            // This relay invokes OnPropertyValueFontUseRectangleAdjustChanged on the receiver,
            // which is separate from the OnPropertyUseRectangleAdjustChanged relay above.
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueFontUseRectangleAdjustChanged(useRectangleAdjust);
            }
        }

        /// <summary>
        /// This flag also goes through the font receiver, so it is dropped when the form was built
        /// without one.
        /// </summary>
        public void OnPropertyValueTextEditingForLorveVelCompatibilityChanged(bool textEditingForLorveVelCompatibility) {
            if( mNotifyFont != null ) {
                mNotifyFont.OnPropertyValueTextEditingForLorveVelCompatibilityChanged(textEditingForLorveVelCompatibility);
            }
        }

        /// <summary>
        /// 垂直相対位置：基準オブジェクト名
        /// </summary>
        /// <param name="underlyingObjectName">基準オブジェクト名</param>
        public void OnPropertyValueUnderlyingObjectChanged(string underlyingObjectName) {
            // Underlying object and relative value notices use mNotifyVerticalRelativePosition,
            // which only the four argument constructor sets.
            if( mNotifyVerticalRelativePosition != null ) {
                mNotifyVerticalRelativePosition.OnPropertyValueUnderlyingObjectChanged(underlyingObjectName);
            }
        }

        /// <summary>
        /// 垂直相対位置：相対値
        /// </summary>
        /// <param name="relativeValue">相対値</param>
        public void OnPropertyRelativeValueChanged(decimal relativeValue) {
            // The relative value is forwarded unchanged; this form does not apply it to any
            // coordinate itself.
            if( mNotifyVerticalRelativePosition != null ) {
                mNotifyVerticalRelativePosition.OnPropertyRelativeValueChanged(relativeValue);
            }
        }

        /// <summary>
        /// 垂直相対位置：基準ポイント
        /// </summary>
        public int GetBasePointYDot() {
            // Unlike the other relays, this one reads a value back from the receiver instead of
            // pushing one to it.
            if( mNotifyVerticalRelativePosition != null ) {
                return mNotifyVerticalRelativePosition.GetBasePointYDot();
            }
            // With no vertical position receiver the result is 0, which a caller cannot tell apart
            // from a real base point at Y dot 0.
            return 0;
        }
    }
}
