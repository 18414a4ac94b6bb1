/*
 * Callback contract through which a property dialog reports font and line-feed settings one value
 * at a time. Each method receives only the new value of one setting, and the implementer decides
 * how to apply it. PropertyDataWindow forwards each call as an event that carries
 * SetFontEventArgs. In that class, OnPropertyUseRectangleAdjustChanged and
 * OnPropertyValueFontUseRectangleAdjustChanged both raise the same SetUseRectangleAdjust event, so
 * the two calls have the same effect there.
 */
using DalleTro.Files;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// フォント関連プロパティ値変更通知インターフェース
    /// </summary>
    public interface INotifyPropertyFontValueChanged
    {
        void OnPropertyValueFontBoldChanged(bool fontBold);

        void OnPropertyValueFontItalicChanged(bool fontItalic);

        void OnPropertyValueFontUnderLineChanged(bool fontUnderLine);

        void OnPropertyValueFontProportionalChanged(bool fontProportional);

        void OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes verticalAlignmentType);

        void OnPropertyLineFeedTypesChanged(LineFeedTypes lineFeedType);

        void OnPropertyCharsPerLineChanged(int charsPerLine);

        void OnPropertyLineFeedPitchChanged(decimal lineFeedPitch);

        void OnPropertyValueLineFeedStringChanged(string lineFeedString);

        void OnPropertyValueLineFeedableCharsChanged(string lineFeedableChars);

        void OnPropertyUseRectangleAdjustChanged(bool useRectangleAdjust);

        void OnPropertyRectangleAdjustChanged(decimal rectangleAdjust);

        void OnPropertyMinimumNumberOfLinesChanged(int minimumNumberOfLines);

        void OnPropertyValueFontPrintableOnlyWhenDumpChanged(bool printableOnlyWhenDump);

        void OnPropertyValueFontUseRectangleAdjustChanged(bool useRectangleAdjust);

        void OnPropertyValueTextEditingForLorveVelCompatibilityChanged(bool textEditingForLorveVelCompatibility);
    }
}
