/*
 * Holds the layouts one preview page can switch between and which one is chosen; the index is
 * stored as given and only clamped when read through GetSelectedLayoutIndex or SelectedLayout.
 */
using System;
using System.Collections.Generic;
using DalleTro.Projects;

namespace LorveVelEmu
{
	/// <summary>
	/// プレビューの1ページ分のレイアウトです。選択できるレイアウトと、選択されているレイアウトを保持します。
	/// </summary>
	public class PreviewLayout
	{
		#region メンバ変数
		private ProjectLayout[] mSelectableLayouts;		// 選択できるレイアウト
		private int mSelectedLayoutIndex;				// 選択されているレイアウトのインデックス
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="selectedLayoutIndex">選択されているレイアウトのインデックス</param>
		/// <param name="layouts">選択できるレイアウト</param>
		public PreviewLayout( int selectedLayoutIndex, IEnumerable<ProjectLayout> layouts )
		{
			// Copying into an array fixes the choices, so later changes to the passed sequence do
			// not affect this page.
			mSelectableLayouts = new List<ProjectLayout>( layouts ).ToArray();
			mSelectedLayoutIndex = selectedLayoutIndex;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 選択できるレイアウト
		/// </summary>
		public ProjectLayout[] SelectableLayouts
		{
			get { return mSelectableLayouts; }
		}

		/// <summary>
		/// 選択されているレイアウトのインデックス
		/// </summary>
		public int SelectedLayoutIndex
		{
			get { return mSelectedLayoutIndex; }
			set { mSelectedLayoutIndex = value; }
		}

		/// <summary>
		/// 選択されているレイアウト
		/// </summary>
		public ProjectLayout SelectedLayout
		{
			get { return mSelectableLayouts[GetSelectedLayoutIndex()]; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 選択されているレイアウトのインデックスを、選択できるレイアウトの範囲に収めて取得します。
		/// </summary>
		/// <returns>インデックス</returns>
		public int GetSelectedLayoutIndex()
		{
			// Clamps into 0..Length-1: with three layouts, 5 gives 2 and -1 gives 0. With no
			// layouts the result is 0, and SelectedLayout then throws IndexOutOfRangeException.
			return Math.Max( 0, Math.Min( mSelectedLayoutIndex, mSelectableLayouts.Length - 1 ) );
		}
		#endregion
	}
}
