/*
 * Carries errors from a table import, each with a record number and a severity, and can gather
 * many such errors into one exception. Constructors without a record number use 0 and Error.
 * Custom serialization writes and reads the record number, the severity and the gathered list
 * under fixed keys. Add flattens whatever it receives, so the list holds leaf errors rather than
 * nested containers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalleTro.Elements
{
    [Serializable]
    public class TableImportException : Exception
    {
        private int mRecordNo;
        private MessageSeverity mSeverity;

        public TableImportException()
        {
            this.mRecordNo = 0;
            this.mSeverity = MessageSeverity.Error;
        }

        public TableImportException( string message )
            : base( message )
        {
            this.mRecordNo = 0;
            this.mSeverity = MessageSeverity.Error;
        }

        public TableImportException( int recordNo, MessageSeverity severity, string message )
            : base( message )
        {
            this.mRecordNo = recordNo;
            this.mSeverity = severity;
        }

        public TableImportException( string message, Exception innerException )
            : base( message, innerException )
        {
            this.mRecordNo = 0;
            this.mSeverity = MessageSeverity.Error;
        }

        public TableImportException( int recordNo, MessageSeverity severity, string message, Exception innerException )
            : base( message, innerException )
        {
            this.mRecordNo = recordNo;
            this.mSeverity = severity;
        }

        /// <summary>
        /// The field initializer runs before this body, and the deserialized list then replaces the
        /// empty list it created.
        /// </summary>
        protected TableImportException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            this.mRecordNo = info.GetInt32( "RecordNo" );
            this.mSeverity = (MessageSeverity)info.GetValue( "Severity", typeof( MessageSeverity ) );
            this.mInnerTableImportExceptions = (List<TableImportException>)info.GetValue( "InnerTableImportExceptions", typeof( List<TableImportException> ) );
        }

        /// <summary>
        /// The keys must match those read by the serialization constructor, or deserialization
        /// fails.
        /// </summary>
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
            info.AddValue( "RecordNo", this.mRecordNo );
            info.AddValue( "Severity", this.mSeverity, typeof( MessageSeverity ) );
            info.AddValue( "InnerTableImportExceptions", this.mInnerTableImportExceptions, typeof( List<TableImportException> ) );
        }

        private List<TableImportException> mInnerTableImportExceptions = new List<TableImportException>();

        public int RecordNo
        {
            get
            {
                return mRecordNo;
            }
        }

        public MessageSeverity Severity
        {
            get
            {
                return mSeverity;
            }
        }

        public IList<TableImportException> InnerTableImportExceptions
        {
            get
            {
                List<TableImportException> result;
                // With nothing gathered, a one-item list holding this exception is returned, so
                // callers always get at least one entry. Both branches return read-only views.
                if ( mInnerTableImportExceptions.Count <= 0 )
                {
                    result = new List<TableImportException>();
                    result.Add( this );
                }
                else
                {
                    result = mInnerTableImportExceptions;
                }
                return result.AsReadOnly();
            }
        }

        public void Add( TableImportException exception )
        {
            // Copies the other exception's inner list rather than the exception itself. For
            // example, if e1 has no inner errors and e2.Add(e1) runs, e2 holds [e1]; a later
            // e3.Add(e2) gives e3 [e1], not [e2].
            foreach ( TableImportException inner in exception.InnerTableImportExceptions )
            {
                this.mInnerTableImportExceptions.Add( inner );
            }
        }
    }
}
