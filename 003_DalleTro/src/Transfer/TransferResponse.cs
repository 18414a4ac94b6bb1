/*
 * Holds the outcome of one transfer: the method used, its target, the reply text and any error
 * text. The constructors fill any omitted value with TransferMethod.Unknown or an empty string,
 * and every property can be changed afterwards. Only the ResponseMessage setter trims a trailing
 * line break; the constructors store the message unchanged.
 */
using System;

namespace DalleTro.Transfer
{
    public class TransferResponse
    {
        private TransferMethod mMethod;
        private string mTarget;
        private string mResponseMessage;
        private string mErrorMessage;

        /// <summary>
        /// Default state is an unknown method and empty strings, so no property starts as null.
        /// </summary>
        public TransferResponse()
        {
            this.mMethod = TransferMethod.Unknown;
            this.mTarget = string.Empty;
            this.mResponseMessage = string.Empty;
            this.mErrorMessage = string.Empty;
        }

        public TransferResponse( TransferMethod method, string target )
        {
            this.mMethod = method;
            this.mTarget = target;
            this.mResponseMessage = string.Empty;
            this.mErrorMessage = string.Empty;
        }

        public TransferResponse( TransferMethod method, string target, string responseMessage )
        {
            this.mMethod = method;
            this.mTarget = target;
            this.mResponseMessage = responseMessage;
            this.mErrorMessage = string.Empty;
        }

        public TransferResponse( TransferMethod method, string target, string responseMessage, string errorMessage )
        {
            this.mMethod = method;
            this.mTarget = target;
            this.mResponseMessage = responseMessage;
            this.mErrorMessage = errorMessage;
        }

        public TransferMethod Method
        {
            get
            {
                return this.mMethod;
            }
            set
            {
                this.mMethod = value;
            }
        }

        public string Target
        {
            get
            {
                return this.mTarget;
            }
            set
            {
                this.mTarget = value;
            }
        }

        public string ResponseMessage
        {
            get
            {
                return this.mResponseMessage;
            }
            // Removes only one trailing Environment.NewLine: on Windows "OK\r\n" becomes "OK",
            // "OK\r\n\r\n" becomes "OK\r\n", and a line break in the middle of the text is kept.
            set
            {
                this.mResponseMessage = value;

                // 改行が含まれている場合は削除しておく
                if( this.mResponseMessage.EndsWith( Environment.NewLine, StringComparison.Ordinal ) )
                {
                    this.mResponseMessage = this.mResponseMessage.Substring( 0, this.mResponseMessage.Length - Environment.NewLine.Length );
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.mErrorMessage;
            }
            set
            {
                this.mErrorMessage = value;
            }
        }
    }
}
