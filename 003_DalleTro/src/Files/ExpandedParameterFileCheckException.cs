/*
 * Carries a check failure for an expanded parameter file, together with its severity and the
 * event-level and layout-level XML tag names it concerns. All three values are fixed by the
 * constructor and exposed through read-only properties.
 */
using System;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイル検査例外
    /// </summary>
    public class ExpandedParameterFileCheckException : Exception
    {
        private string mTagEventName;
        private MessageSeverity mSeverity;
        private string mTagDetailName;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="severity">エラー箇所の重要度</param>
        /// <param name="tagEventName">XMLタグ名（イベント単位）</param>
        /// <param name="tagDetailName">XMLタグ名（レイアウト単位）</param>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="innerException">内部例外</param>
        public ExpandedParameterFileCheckException(MessageSeverity severity, string tagEventName, string tagDetailName, string message, Exception innerException)
            : base(message, innerException)
        {
            // The message and inner exception go to the base Exception, and only these three
            // values are stored here. No argument is checked, so null tag names are kept as given.
            mSeverity = severity;
            mTagEventName = tagEventName;
            mTagDetailName = tagDetailName;
        }


        /// <summary>
        /// XMLタグ名（イベント単位）取得
        /// </summary>
        public string TagEventName
        {
            get { return mTagEventName; }
        }


        /// <summary>
        /// エラー箇所の重要度取得
        /// </summary>
        public MessageSeverity Severity
        {
            get { return mSeverity; }
        }


        /// <summary>
        /// XMLタグ名（レイアウト単位）取得
        /// </summary>
        public string TagDetailName
        {
            get { return mTagDetailName; }
        }
    }
}
