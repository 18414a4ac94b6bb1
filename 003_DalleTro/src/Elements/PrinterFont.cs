/*
 * Declares a warning exception for characters a printer font cannot cover, and a settings holder
 * for one printer font. The holder stores printer and font numbers, dot and outline sizes, bold,
 * smoothing, proportional and outline-shape options. Because it derives from MarshalByRefObject,
 * other application domains reach it by reference. Clone gives a separate copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using DalleTro.Elements;

namespace DalleTro.Elements
{
    /// <summary>
    /// Adds no state of its own; each constructor passes straight to the matching WarningException
    /// constructor.
    /// </summary>
    public class CharNotInRangePrinterFontException : WarningException
    {
        public CharNotInRangePrinterFontException()
        {
            
        }
        public CharNotInRangePrinterFontException( string message )
            :
            base( message )
        {

        }
        public CharNotInRangePrinterFontException( SerializationInfo info, StreamingContext context )
            :
            base( info, context )
        {

        }
        public CharNotInRangePrinterFontException( string message, Exception innerException )
            :
            base( message, innerException )
        {

        }
    }
}

namespace DalleTro.Elements
{
    public class PrinterFont : MarshalByRefObject, ICloneable
    {
        private int mPrinterNo;
        private int mNo;
        /// <summary>
        /// Height and Width start at 1, while the outline sizes start at 0 and the flags at false.
        /// </summary>
        private int mHeight = 1;
        private int mWidth = 1;
        private float mOutlineHeight;
        private float mOutlineWidth;
        private bool mBold;
        private Files.FontBoldModes mBoldMode;
        private bool mSmoothing;
        private bool mProportional;
        private Files.FontOutlineShapeTypes mOutlineShape;

        public PrinterFont()
        {
            this.mHeight = 1;
            this.mWidth = 1;
            // Bold mode Right and outline shape Standard are set only here, so they are the
            // defaults of every new font.
            this.mBoldMode = Files.FontBoldModes.Right;
            this.mOutlineShape = Files.FontOutlineShapeTypes.Standard;
        }

        public object Clone()
        {
            // MarshalByRefObject.MemberwiseClone(false) copies every field and gives the clone its
            // own remoting identity instead of sharing the original's. All fields are value types
            // or enums, so the copy shares no mutable state with the source.
            object field = this.MemberwiseClone( false );
            return field;
        }

        /// <summary>
        /// Browsable(false) on each property keeps them all out of a PropertyGrid.
        /// </summary>
        [Browsable( false )]
        public int PrinterNo
        {
            get
            {
                return mPrinterNo;
            }
            set
            {
                mPrinterNo = value;
            }
        }

        [Browsable( false )]
        public int No
        {
            get
            {
                return mNo;
            }
            set
            {
                mNo = value;
            }
        }

        [Browsable( false )]
        public int Height
        {
            get
            {
                return mHeight;
            }
            // No range check is made, so zero or negative sizes are stored as given, and so are
            // the other values.
            set
            {
                mHeight = value;
            }
        }

        [Browsable( false )]
        public int Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }

        [Browsable( false )]
        public float OutlineHeight
        {
            get
            {
                return mOutlineHeight;
            }
            set
            {
                mOutlineHeight = value;
            }
        }

        [Browsable( false )]
        public float OutlineWidth
        {
            get
            {
                return mOutlineWidth;
            }
            set
            {
                mOutlineWidth = value;
            }
        }

        [Browsable( false )]
        public bool Bold
        {
            get
            {
                return mBold;
            }
            set
            {
                mBold = value;
            }
        }

        [Browsable( false )]
        public Files.FontBoldModes BoldMode
        {
            get
            {
                return mBoldMode;
            }
            set
            {
                mBoldMode = value;
            }
        }

        [Browsable( false )]
        public bool Smoothing
        {
            get
            {
                return mSmoothing;
            }
            set
            {
                mSmoothing = value;
            }
        }

        [Browsable( false )]
        public bool Proportional
        {
            get
            {
                return mProportional;
            }
            set
            {
                mProportional = value;
            }
        }

        [Browsable( false )]
        public Files.FontOutlineShapeTypes OutlineShape
        {
            get
            {
                return mOutlineShape;
            }
            set
            {
                mOutlineShape = value;
            }
        }
    }
}
