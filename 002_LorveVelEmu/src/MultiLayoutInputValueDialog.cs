using DalleTro.Projects;

namespace LorveVelEmu
{
	/// <summary>
	/// セット単位の入力ダイアログ。追加したレイアウトをレイアウト欄で切り替えて、それぞれに入力します。
	/// </summary>
	public class MultiLayoutInputValueDialog : InputValueDialog
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">レイアウトのプロジェクト (入力はレイアウトのコピーに対して行うので変更しない)</param>
		public MultiLayoutInputValueDialog( Project project )
		{
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 入力するレイアウトを追加します。
		/// </summary>
		/// <param name="layout">レイアウト</param>
		public void AddLayout( ProjectLayout layout )
		{
			AddSelectableLayout( layout );
		}
		#endregion
	}
}
