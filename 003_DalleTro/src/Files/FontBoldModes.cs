using System.ComponentModel;
using DalleTro.Elements;

namespace DalleTro.Files
{
	/// <summary>
	/// 斜体補正の方法を表す値
	/// </summary>
	[TypeConverter(typeof(FontBoldModesConverter))]
	public enum FontBoldModes
	{
		/// <summary>
		/// 右へ
		/// </summary>
		Right = 1,
		/// <summary>
		/// 下へ
		/// </summary>
		Lower = 2,
		/// <summary>
		/// 右下へ
		/// </summary>
		LowerRight = 3,
	}
}
