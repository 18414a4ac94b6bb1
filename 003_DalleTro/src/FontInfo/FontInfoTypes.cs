/*
 * Flag sets whose bits match the OpenType OS/2 fsType embedding bits and fsSelection style bits,
 * so read values can be combined with bitwise OR and tested per bit.
 */
using System;

namespace DalleTro.FontInfo
{
	/// <summary>
	/// フォント埋め込みライセンスの種類を表す値
	/// </summary>
	[Flags]
	public enum FontEmbeddingLicensingTypes
	{
		/// <summary>
		/// Zero means no restriction bit is set, so HasFlag(Installable) is true for every value.
		/// </summary>
		Installable = 0,
		RestrictedLicense = 2,
		PreviewPrint = 4,
		Editable = 8,
		NoSubsetting = 256,
		BitmapEnbeddingOnly = 512,
	}

	/// <summary>
	/// フォントの性質を表す値
	/// </summary>
	[Flags]
	public enum FontNatureTypes
	{
		NoSelection = 0,
		Italic = 1,
		Underscore = 2,
		Negative = 4,
		Outlined = 8,
		Strikeout = 16,
		Bold = 32,
		Regular = 64,
		UseTypoMetrics = 128,
		Wws = 256,
		Oblique = 512,
	}
}
