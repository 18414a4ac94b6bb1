/*
 * A serializable list of layout-file calculation operators that can make a copy of itself. Clone
 * builds a new list from each operator's own Clone result in the same order. It keeps null entries
 * as null, so operator positions do not shift.
 */
using System;
using System.Collections.Generic;

namespace DalleTro.Elements
{
	/// <summary>
	/// レイアウトファイル中の計算式を表す配列クラスです。
	/// </summary>
	[Serializable]
	public class ArrayOfLayoutFileItemCalculateOperator : List<DalleTro.Files.LayoutFileItemCalculateOperator>
	{
		#region 初期化と解放
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public ArrayOfLayoutFileItemCalculateOperator()
		{
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 自分自身の複製を作成します。
		/// </summary>
		/// <returns>自分自身の複製</returns>
		public Object Clone()
		{
			ArrayOfLayoutFileItemCalculateOperator newInstance = new
			ArrayOfLayoutFileItemCalculateOperator();
			foreach (DalleTro.Files.LayoutFileItemCalculateOperator o in this)
			{
				if (o == null)
				{
					newInstance.Add((DalleTro.Files.LayoutFileItemCalculateOperator)null);
				}
				else
				{
					newInstance.Add(o.Clone() as DalleTro.Files.LayoutFileItemCalculateOperator);
				}
			}
			return newInstance;
		}
		#endregion
	}
}
