/*
 * Names font character sets by the byte codes Windows GDI uses for a font's character set; the
 * byte base type keeps every value within 0 to 255.
 */
using System.ComponentModel;
using DalleTro.Elements;

namespace DalleTro.Files
{
	[TypeConverter(typeof(FontCharSetTypesConverter))]
	[DefaultValue(FontCharSetTypes.Default)]
	public enum FontCharSetTypes : byte
	{
		ANSI = 0,
		Default = 1,
		Symbol = 2,
		ShiftJIS = 128,
		Hangeul = 129,
		GB2312 = 134,
		ChineseBig5 = 136,
		OEM = 255,
		/// <summary>
		/// Members are not in numeric order: Johab is 130, so sorting by declaration does not sort
		/// by code.
		/// </summary>
		Johab = 130,
		Hebrew = 177,
		Arabic = 178,
		Greek = 161,
		Turkish = 162,
		Vietnamese = 163,
		Thai = 222,
		EastEurope = 238,
		Russian = 204,
		Mac = 77,
		Baltic = 186,
	}
}
