/*
 * Holds Win32 message codes for left, right and middle mouse-button presses in client and
 * non-client areas.
 */
namespace SylaRio
{
	/// <summary>
	/// ウィンドウメッセージの定数
	/// </summary>
	internal static class Constants
	{
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_MBUTTONDOWN = 0x0207;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		public const int WM_NCMBUTTONDOWN = 0x00A7;
	}
}
