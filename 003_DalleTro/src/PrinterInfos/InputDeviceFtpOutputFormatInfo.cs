/*
 * Holds the file-format and firmware-size settings read from an FtpOutputFormat XML element. Read
 * moves the reader to that element and stores each known child as a raw string or an integer. It
 * steps over other nodes and consumes the closing tag. The format properties turn each stored
 * string into an OutputFormatTypes value, falling back to FixedLength for anything that is not
 * exactly a known name.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
	public class InputDeviceFtpOutputFormatInfo
	{
		public const string	TAG_FtpOutputFormat	= "FtpOutputFormat";
		private const string TAG_PresetTableHeaderFileFormat = "PresetTableHeaderFileFormat";
		private const string TAG_PresetTableDataFileFormat   = "PresetTableDataFileFormat";
		private const string TAG_SearchNameFileFormat        = "SearchNameFileFormat";
		private const string TAG_SearchBarcodeFileFormat     = "SearchBarcodeFileFormat";
		private const string TAG_StringTableFileFormat        = "StringTableFileFormat";
		private const string TAG_GraphicTableFileFormat       = "GraphicTableFileFormat";
		private const string TAG_FirmwareFileSizeMax		 = "FirmwareFileSizeMax";

		/// <summary>
		/// Kept as the raw element text and converted only when a property is read. The constructor
		/// starts each at empty, so a missing element reads as FixedLength.
		/// </summary>
		private string mPresetTableHeaderFileFormat;
		private string mPresetTableDataFileFormat;
		private string mSearchNameFileFormat;
		private string mSearchBarcodeFileFormat;
		private string mStringTableFileFormat;
		private string mGraphicTableFileFormat;
		/// <summary>
		/// Left unset by the constructor, so it stays 0 when the XML has no FirmwareFileSizeMax
		/// element.
		/// </summary>
		private int	   mFirmwareFileSizeMax;

		public InputDeviceFtpOutputFormatInfo()
		{
			mPresetTableHeaderFileFormat = string.Empty;
			mPresetTableDataFileFormat = string.Empty;
			mSearchNameFileFormat = string.Empty;
			mSearchBarcodeFileFormat = string.Empty;
			mStringTableFileFormat = string.Empty;
			mGraphicTableFileFormat = string.Empty;
		}

		public OutputFormatTypes PresetTableHeaderFileFormat
		{
			get
			{
				// The match is exact and case-sensitive: "TabDelimited" gives TabDelimited, while
				// "tabdelimited", " TabDelimited", an empty string or any other name fall to
				// FixedLength. The other five format properties follow the same rule.
				if(mPresetTableHeaderFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mPresetTableHeaderFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}

		public OutputFormatTypes PresetTableDataFileFormat
		{
			get
			{
				if(mPresetTableDataFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mPresetTableDataFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}

		public OutputFormatTypes SearchNameFileFormat
		{
			get
			{
				if(mSearchNameFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mSearchNameFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}
		
		public OutputFormatTypes SearchBarcodeFileFormat
		{
			get
			{
				if(mSearchBarcodeFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mSearchBarcodeFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}
		
		public OutputFormatTypes StringTableFileFormat
		{
			get
			{
				if(mStringTableFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mStringTableFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}

		public OutputFormatTypes GraphicTableFileFormat
		{
			get
			{
				if(mGraphicTableFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.FixedLength))
				{
					return OutputFormatTypes.FixedLength;
				}
				else if(mGraphicTableFileFormat == Enum.GetName(typeof(OutputFormatTypes), OutputFormatTypes.TabDelimited))
				{
					return OutputFormatTypes.TabDelimited;
				}
				else
				{
					return OutputFormatTypes.FixedLength;
				}
			}
		}

		public int FirmwareFileSizeMax
		{
			get
			{
				return mFirmwareFileSizeMax;
			}
		}

		public static InputDeviceFtpOutputFormatInfo Read(XmlReader reader)
		{
			InputDeviceFtpOutputFormatInfo outputFormatInfo = new InputDeviceFtpOutputFormatInfo();

			// When the reader is not already on an FtpOutputFormat start tag, it searches inside
			// the current element. If none is found, the ReadStartElement below throws
			// XmlException.
			if (!reader.IsStartElement(TAG_FtpOutputFormat))
			{
				reader.ReadToDescendant(TAG_FtpOutputFormat);
			}
			
			reader.ReadStartElement(TAG_FtpOutputFormat);
		
			// The loop stops at the matching end tag or at end of input. In the second case the
			// ReadEndElement below throws.
			while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_FtpOutputFormat) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{

						case TAG_PresetTableHeaderFileFormat:
							// ReadElementContentAsString consumes the whole element including its
							// end tag, so no extra Read is needed. A repeated child overwrites the
							// earlier value.
							outputFormatInfo.mPresetTableHeaderFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_PresetTableDataFileFormat:
							outputFormatInfo.mPresetTableDataFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_SearchNameFileFormat:
							outputFormatInfo.mSearchNameFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_SearchBarcodeFileFormat:
							outputFormatInfo.mSearchBarcodeFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_StringTableFileFormat:
							outputFormatInfo.mStringTableFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_GraphicTableFileFormat:
							outputFormatInfo.mGraphicTableFileFormat = reader.ReadElementContentAsString();
							break;

						case TAG_FirmwareFileSizeMax:
							// Text that is not a valid integer, such as "1M", throws here and ends
							// the whole read.
							outputFormatInfo.mFirmwareFileSizeMax  = reader.ReadElementContentAsInt();
							break;

						default:
							// An unknown element is entered rather than skipped, so any child of
							// it with a known tag name is read as if it sat directly under
							// FtpOutputFormat.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}

			// Consumes the closing FtpOutputFormat tag, so the caller's reader continues after
			// this element.
			reader.ReadEndElement();
			return outputFormatInfo;
		}
	}
}
