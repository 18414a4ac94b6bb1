/*
 * Reads a PastingPosition element from printer info XML into four read-only decimals taken from
 * its Min, Max, Accelerations and DefaultValue children. Read is the only place that sets them, so
 * a new instance, or any child that is absent, leaves the value at 0.
 */
using System.Xml;

namespace DalleTro.PrinterInfos {
	public class PasteMethodPastingPositionInfo {

		public const string TAG_PastingPositionInfo = "PastingPosition";
		private const string TAG_PastingPositionMinInfo = "Min";
		private const string TAG_PastingPositionMaxInfo = "Max";
		private const string TAG_PastingPositionAccelerationsInfo = "Accelerations";
		private const string TAG_DefaultPastingPositionInfo = "DefaultValue";

		private decimal mPastingPositionMin;
		private decimal mPastingPositionMax;
		private decimal mPastingPositionAccelerations;
		private decimal mDefaultPastingPosition;

		public PasteMethodPastingPositionInfo() {
			this.mPastingPositionMin = 0;
			this.mPastingPositionMax = 0;
			this.mPastingPositionAccelerations = 0;
			this.mDefaultPastingPosition = 0;
		}

		public decimal PastingPositionMin {
			get { return this.mPastingPositionMin; }
		}
		public decimal PastingPositionMax {
			get { return this.mPastingPositionMax; }
		}
		public decimal PastingPositionAccelerations {
			get { return this.mPastingPositionAccelerations; }
		}
		public decimal DefaultPastingPosition {
			get { return this.mDefaultPastingPosition; }
		}

		public static PasteMethodPastingPositionInfo Read(XmlReader reader) {
			PasteMethodPastingPositionInfo ppi = new PasteMethodPastingPositionInfo();

			// When the reader is not on a PastingPosition start tag it moves down to the first
			// descendant of that name; if none exists, ReadStartElement then throws XmlException.
			if (!reader.IsStartElement(TAG_PastingPositionInfo)) {
				reader.ReadToDescendant(TAG_PastingPositionInfo);
			}

			reader.ReadStartElement(TAG_PastingPositionInfo);
			// The loop stops at the end tag of PastingPosition, or at end of input if that tag
			// never comes.
			while ((reader.NodeType != XmlNodeType.EndElement ||
				   reader.Name != TAG_PastingPositionInfo) && !reader.EOF
			) {
				if (reader.IsStartElement()) {
					switch (reader.Name) {
						case TAG_PastingPositionMinInfo:
							// ReadElementContentAsDecimal consumes the whole element, end tag
							// included, so no extra Read is needed; content that is not a decimal
							// throws.
							ppi.mPastingPositionMin = reader.ReadElementContentAsDecimal();
							break;
						case TAG_PastingPositionMaxInfo:
							ppi.mPastingPositionMax = reader.ReadElementContentAsDecimal();
							break;
						case TAG_PastingPositionAccelerationsInfo:
							ppi.mPastingPositionAccelerations = reader.ReadElementContentAsDecimal();
							break;
						case TAG_DefaultPastingPositionInfo:
							ppi.mDefaultPastingPosition = reader.ReadElementContentAsDecimal();
							break;
						default:
							// Read advances a single node, so the loop still visits the children
							// of an unknown element, and a child there named like a known tag is
							// read as that value.
							reader.Read();
							break;
					}
				}
				else {
					reader.Read();
				}
			}
			// Consumes the closing PastingPosition tag, which leaves the caller's reader on the
			// node after it.
			reader.ReadEndElement();
			return ppi;
		}
	}
}
