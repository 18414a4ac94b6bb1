/*
 * Reports that a table record could not be turned into the form used for sending, and can carry
 * the record that failed.
 */
using System;
using System.Runtime.Serialization;

namespace DalleTro.Elements
{
    /// <summary>
    /// テーブルのレコードを送信用の形式に変換できなかったことを表す例外です。
    /// </summary>
    [Serializable]
    public class TableFormatException : Exception
    {
        /// <summary>
        /// Left out of serialization, and the serialization constructor restores only the base
        /// data, so a deserialized exception has a null Record.
        /// </summary>
        [NonSerialized]
        private TableRecord mRecord;

        public TableFormatException( string message, Exception innerException )
            : base( message, innerException )
        {
        }

        public TableFormatException( TableRecord record, string message, Exception innerException )
            : base( message, innerException )
        {
            this.mRecord = record;
        }

        protected TableFormatException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        /// <summary>
        /// 変換できなかったレコード(レコードが無い場合はnull)
        /// </summary>
        public TableRecord Record
        {
            get { return this.mRecord; }
        }
    }
}
