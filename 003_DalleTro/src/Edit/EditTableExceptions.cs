/*
 * Defines three exception types for edit-table and dump-input errors, each derived directly from
 * Exception with the usual four constructors. The parameterless constructor of each supplies a
 * message from the ErrorMessage resources. The other constructors pass their message, inner
 * exception or serialization data straight to the base class.
 */
using System;
using System.Runtime.Serialization;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Edit
{
    public class NoTableInputValueException : Exception
    {
        public NoTableInputValueException()
            : base(ErrorMessage.EditTableRegistrationNoError)
        {
        }
        public NoTableInputValueException(string message)
            : base(message)
        {
        }
        public NoTableInputValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// Rebuilds the exception from serialized data; the class adds no fields, so only the base
        /// state is restored.
        /// </summary>
        public NoTableInputValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    public class TableDataNotFoundException : Exception
    {
        public TableDataNotFoundException()
            : base(ErrorMessage.EditTableDataNotFoundError)
        {
        }
        public TableDataNotFoundException(string message)
            : base(message)
        {
        }
        public TableDataNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public TableDataNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    public class DumpInputDefaultValueRequiredException : Exception
    {
        /// <summary>
        /// Its default message is the generic invalid-data text rather than one specific to dump
        /// input.
        /// </summary>
        public DumpInputDefaultValueRequiredException()
            : base(ErrorMessage.InvalidDataError)
        {
        }
        public DumpInputDefaultValueRequiredException(string message)
            : base(message)
        {
        }
        public DumpInputDefaultValueRequiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public DumpInputDefaultValueRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
