/*
 * Adds derived values to the generated settings: a title chosen from the ToolType and Edition
 * settings, and the executable's icon, loaded once and kept in a static field.
 */
using System.Drawing;
using System.Windows.Forms;
using LorveVelEmu.Language;

namespace LorveVelEmu.Properties
{
	/// <summary>
	/// アプリケーション設定のうち、設定値から決まるものを提供します。
	/// </summary>
	internal sealed partial class Settings
	{
		private static Icon mApplicationIcon;

		/// <summary>
		/// アプリケーションのタイトル (ツール種別とエディションで決まる)
		/// </summary>
		public string ApplicationTitle
		{
			get
			{
				switch (ToolType)
				{
					case ToolTypes.FITool:
						// Only the FITool type looks at Edition; every type without its own case,
						// the default SylaRio setting among them, gets the SylaRio title.
						return Edition == Editions.Professional ? Strings.ApplicationTitleFIToolProfessional : Strings.ApplicationTitleFITool;
					case ToolTypes.BarlabeTempoTool:
						return Strings.ApplicationTitleBarlabeTempoTool;
					case ToolTypes.SmaPriDesigner:
						return Strings.ApplicationTitleSmaPriDesigner;
					case ToolTypes.ELabeDesigner:
						return Strings.ApplicationTitleELabeDesigner;
					default:
						return Strings.ApplicationTitleSylaRio;
				}
			}
		}

		/// <summary>
		/// アプリケーションのアイコン (実行ファイルのアイコン)
		/// </summary>
		public Icon ApplicationIcon
		{
			get
			{
				if (mApplicationIcon == null)
				{
					// The icon is extracted on the first read only, and the static field is shared
					// by every Settings instance.
					mApplicationIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
				}
				return mApplicationIcon;
			}
		}
	}
}
