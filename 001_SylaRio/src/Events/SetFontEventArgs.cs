/*
 * Carries a set of text and font settings from the code that raises an event to its handlers: font
 * name and size, pitch, horizontal and vertical alignment, line-feed rules, rectangle adjustment
 * and print flags. It holds data only; every setter assigns just when the new value differs, with
 * no validation and no change notification, so the last value set is what a handler reads.
 * OpenObjectEventArgs, below it, carries one object reference fixed at construction.
 */
using DalleTro.Files;

namespace SylaRio.Events {

    public class SetFontEventArgs : System.EventArgs {

        /// <summary>
        /// Null until FontName is set; no check is made on its content.
        /// </summary>
        private string mFontName;

        /// <summary>
        /// Height and width are kept as text; nothing here parses them, so any string is stored as
        /// given.
        /// </summary>
        private string mFontHeight;

        private string mFontWidth;

        /// <summary>
        /// Its scale is kept as first stored, because the setter ignores values equal apart from
        /// trailing zeros.
        /// </summary>
        private decimal mFontPitch;

        /// <summary>
        /// Enum fields start at the member whose value is 0 until their properties are set.
        /// </summary>
        private HorizontalAlignmentTypes mHorizontalAlignmentType;

        private bool mIsFontFillingAlignRightWithZero;

        private bool mIsFontVertical;

        private bool mIsAutoLineFeed;

        private bool mIsAutoAdjust;

        private bool mIsAutoWidthReduction;

        private bool mIsReverse;

        private bool mIsPrintable;

        private bool mIsFontBold;

        private bool mIsFontItalic;

        private bool mIsFontUnderLine;

        private bool mIsFontProportional;

        private VerticalAlignmentTypes mVerticalAlignmentType;

        private LineFeedTypes mLineFeedType;

        /// <summary>
        /// No range check: zero or negative values are stored as given.
        /// </summary>
        private int mCharsPerLine;

        private decimal mLineFeedPitch;

        private string mLineFeedString;

        private string mLineFeedableChars;

        private bool mUseRectangleAdjust;

        private decimal mRectangleAdjust;

        private int mMinimumNumberOfLines;

        private bool mIsPrintableOnlyWhenDump;

        private bool mIsTextEditingForLorveVelCompatibility;

        /// <summary>
        /// All fields start at their defaults, null strings, zero numbers, false flags and
        /// zero-valued enums, and handlers see those for any property the raiser doesn't set.
        /// </summary>
        public SetFontEventArgs() {
        }

        #region プロパティ

        public string FontName {
            get {
                return mFontName;
            }
            set {
                // String != compares contents, so assigning an equal string keeps the existing
                // instance, while null and an empty string count as different.
                if (value != mFontName) {
                    mFontName = value;
                }
            }
        }

        public string FontHeight {
            get {
                return mFontHeight;
            }
            set {
                if (value != mFontHeight) {
                    mFontHeight = value;
                }
            }
        }

        public string FontWidth {
            get {
                return mFontWidth;
            }
            set {
                if (value != mFontWidth) {
                    mFontWidth = value;
                }
            }
        }

        public decimal FontPitch {
            get {
                return mFontPitch;
            }
            set {
                // Decimal equality ignores trailing zeros: with 1.5m stored, assigning 1.50m
                // compares equal, so the field keeps 1.5m and ToString gives 1.5, not 1.50.
                if (value != mFontPitch) {
                    mFontPitch = value;
                }
            }
        }

        public HorizontalAlignmentTypes HorizontalAlignmentType {
            get {
                return mHorizontalAlignmentType;
            }
            set {
                if (mHorizontalAlignmentType != value) {
                    mHorizontalAlignmentType = value;
                }
            }
        }

        public bool IsFontFillingAlignRightWithZero {
            get {
                return mIsFontFillingAlignRightWithZero;
            }
            set {
                if (mIsFontFillingAlignRightWithZero != value) {
                    mIsFontFillingAlignRightWithZero = value;
                }
            }
        }

        /// <summary>
        /// Like most flag properties here, this one drops the field's Is prefix: FontVertical reads
        /// and writes mIsFontVertical, while IsFontFillingAlignRightWithZero keeps the prefix.
        /// </summary>
        public bool FontVertical {
            get {
                return mIsFontVertical;
            }
            set {
                if (mIsFontVertical != value) {
                    mIsFontVertical = value;
                }
            }
        }

        public bool AutoLineFeed {
            get {
                return mIsAutoLineFeed;
            }
            set {
                if (mIsAutoLineFeed != value) {
                    mIsAutoLineFeed = value;
                }
            }
        }

        public bool AutoAdjust {
            get {
                return mIsAutoAdjust;
            }
            set {
                if (mIsAutoAdjust != value) {
                    mIsAutoAdjust = value;
                }
            }
        }

        public bool AutoWidthReduction {
            get {
                return mIsAutoWidthReduction;
            }
            set {
                if (mIsAutoWidthReduction != value) {
                    mIsAutoWidthReduction = value;
                }
            }
        }

        public bool Reverse {
            get {
                return mIsReverse;
            }
            set {
                if (mIsReverse != value) {
                    mIsReverse = value;
                }
            }
        }

        public bool Printable {
            get {
                return mIsPrintable;
            }
            set {
                if (mIsPrintable != value) {
                    mIsPrintable = value;
                }
            }
        }

        public bool FontBold {
            get {
                return mIsFontBold;
            }
            set {
                if (mIsFontBold != value) {
                    mIsFontBold = value;
                }
            }
        }

        public bool FontItalic {
            get {
                return mIsFontItalic;
            }
            set {
                if (mIsFontItalic != value) {
                    mIsFontItalic = value;
                }
            }
        }

        public bool FontUnderLine {
            get {
                return mIsFontUnderLine;
            }
            set {
                if (mIsFontUnderLine != value) {
                    mIsFontUnderLine = value;
                }
            }
        }

        public bool FontProportional {
            get {
                return mIsFontProportional;
            }
            set {
                if (mIsFontProportional != value) {
                    mIsFontProportional = value;
                }
            }
        }

        public VerticalAlignmentTypes VerticalAlignmentType {
            get {
                return mVerticalAlignmentType;
            }
            set {
                if (mVerticalAlignmentType != value) {
                    mVerticalAlignmentType = value;
                }
            }
        }

        public LineFeedTypes LineFeedType {
            get {
                return mLineFeedType;
            }
            set {
                if (mLineFeedType != value) {
                    mLineFeedType = value;
                }
            }
        }

        public int CharsPerLine {
            get {
                return mCharsPerLine;
            }
            // Any int is accepted, including 0 and negatives; the value isn't checked against
            // MinimumNumberOfLines or anything else.
            set {
                if (mCharsPerLine != value) {
                    mCharsPerLine = value;
                }
            }
        }

        public decimal LineFeedPitch {
            get {
                return mLineFeedPitch;
            }
            set {
                // Same decimal rule as FontPitch: a value equal apart from trailing zeros leaves
                // the old scale in place.
                if (mLineFeedPitch != value) {
                    mLineFeedPitch = value;
                }
            }
        }

        public string LineFeedString {
            get {
                return mLineFeedString;
            }
            set {
                // Same string rule as FontName; the line-feed text is stored as given, with no
                // escaping or splitting.
                if (mLineFeedString != value) {
                    mLineFeedString = value;
                }
            }
        }

        public string LineFeedableChars {
            get {
                return mLineFeedableChars;
            }
            set {
                if (mLineFeedableChars != value) {
                    mLineFeedableChars = value;
                }
            }
        }

        public bool UseRectangleAdjust {
            get {
                return mUseRectangleAdjust;
            }
            set {
                if (mUseRectangleAdjust != value) {
                    mUseRectangleAdjust = value;
                }
            }
        }

        public decimal RectangleAdjust {
            get {
                return mRectangleAdjust;
            }
            set {
                // Stored whether or not UseRectangleAdjust is set; the two are independent here.
                if (mRectangleAdjust != value) {
                    mRectangleAdjust = value;
                }
            }
        }

        public int MinimumNumberOfLines {
            get {
                return mMinimumNumberOfLines;
            }
            set {
                // No check is made against CharsPerLine or for negative counts.
                if (mMinimumNumberOfLines != value) {
                    mMinimumNumberOfLines = value;
                }
            }
        }

        public bool PrintableOnlyWhenDump {
            get {
                return mIsPrintableOnlyWhenDump;
            }
            set {
                if (mIsPrintableOnlyWhenDump != value) {
                    mIsPrintableOnlyWhenDump = value;
                }
            }
        }

        public bool TextEditingForLorveVelCompatibility {
            get {
                return mIsTextEditingForLorveVelCompatibility;
            }
            set {
                if (mIsTextEditingForLorveVelCompatibility != value) {
                    mIsTextEditingForLorveVelCompatibility = value;
                }
            }
        }

        #endregion プロパティ

    }

    /// <summary>
    /// Wraps a single object for handlers that open it; the reference is set only in the
    /// constructor and has no setter, so handlers cannot swap it.
    /// </summary>
    public class OpenObjectEventArgs : System.EventArgs {

        private object mObjectToOpen;

        public OpenObjectEventArgs(object objectToOpen) {
            // Stored as given with no null check, so a null target reaches handlers unchanged.
            this.mObjectToOpen = objectToOpen;
        }

        public object ObjectToOpen {
            get {
                // Returns the same reference, so changes a handler makes to the object itself are
                // visible to the raiser.
                return this.mObjectToOpen;
            }
        }

    }

}
