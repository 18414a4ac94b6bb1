using System;
using System.Collections;
using System.Collections.Generic;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System.Windows.Forms;

namespace DalleTro.Elements
{
	/// <summary>
	/// GraphicTableRecordのコレクションのソートに適用されるカスタムソートを実装します。
	/// </summary>
	public class GraphicTableRecordComparer : IComparer<GraphicTableRecord>
	{
		/// <summary>並び替え対象を示す変数</summary>
		private GraphicTable.SortTargets mSortTarget;
		/// <summary>並び順を示す変数</summary>
		private SortOrder mSortOrder;

		/// <summary>
		/// 初期化されたGraphicTableRecordComparerクラスの新しいインスタンスを生成する
		/// </summary>
		public GraphicTableRecordComparer(GraphicTable.SortTargets sortTarget, SortOrder sortOrder)
		{
			mSortTarget = sortTarget;
			mSortOrder = sortOrder;
		}

		/// <summary>
		/// 比較処理
		/// </summary>
		/// <param name="x">１つ目のオブジェクト</param>
		/// <param name="y">２つ目のオブジェクト</param>
		/// <returns>負数　：　xはyより前に表示される値</returns>
		///<returns>ゼロ　：　xはyと同じ位置で表示</returns>
		///<returns>正数　：　xはyより後に表示される値</returns>
		public int Compare(GraphicTableRecord x, GraphicTableRecord y)
		{
			int ans;

			// Descending order swaps the arguments, so the tie-break also runs in reverse.
			if (mSortOrder == SortOrder.Descending)
			{
				// 降順は、x yの中身を入れ替えて比較することで実現する
				GraphicTableRecord tmp = x;
				x = y;
				y = tmp;
			}

			switch (mSortTarget)
			{
			case GraphicTable.SortTargets.GraphicName:
				// Ties on name fall back to registration number, and ties on number fall back to
				// name, so the order stays stable in both modes.
				ans = CompareGraphicName(x, y);
				if (ans == 0)
				{
					ans = CompareRegistrationNo(x, y);
				}
				break;

			case GraphicTable.SortTargets.RegistrationNo:
			// Any sort target that is not recognized sorts by registration number.
			default:
				ans = CompareRegistrationNo(x, y);
				if (ans == 0)
				{
					ans = CompareGraphicName(x, y);
				}
				break;
			}

			return ans;
		}

		/// <summary>
		/// 比較処理（登録番号欄）
		/// 空より登録番号が大きいとみなし、また、同じ空同士の場合は等価な値とみなす
		/// </summary>
		/// <param name="x">１つ目のオブジェクト</param>
		/// <param name="y">２つ目のオブジェクト</param>
		/// <returns>負数　：　xはyより前に表示される値</returns>
		///<returns>ゼロ　：　xはyと同じ位置で表示</returns>
		///<returns>正数　：　xはyより後に表示される値</returns>
		private int CompareRegistrationNo(GraphicTableRecord x, GraphicTableRecord y)
		{
			int ans;

			// A record with no registration number sorts before one that has a number in ascending
			// order; two without numbers compare equal here.
			if (x.IsEnabledRegistrationNo)
			{
				if (y.IsEnabledRegistrationNo)
				{
					// The plain difference of the two numbers is used as the result, for example 5
					// - 2 = 3, which puts x after y.
					ans = x.RegistrationNo - y.RegistrationNo;
				}
				else
				{
					// 数字が空のケース
					ans = 1; // Ex. xが数字の"2"、yが空
				}
			}
			else
			{
				if (y.IsEnabledRegistrationNo)
				{
					// 数字が空のケース
					ans = -1; // Ex. xが空、yが数字の"2"
				}
				else
				{
					ans = 0;
				}
			}

			return ans;
		}

		/// <summary>
		/// 比較処理（名称欄）
		/// </summary>
		/// <param name="x">比較対象オブジェクト１</param>
		/// <param name="y">比較対象オブジェクト２</param>
		/// <returns>負数　：　xはyより前に表示される値</returns>
		///<returns>ゼロ　：　xはyと同じ位置で表示</returns>
		///<returns>正数　：　xはyより後に表示される値</returns>
		private int CompareGraphicName(GraphicTableRecord x, GraphicTableRecord y)
		{
			// An ordinal comparison orders names by character code, so the result does not depend
			// on culture or case folding.
			int ans = String.Compare(x.GraphicName, y.GraphicName, StringComparison.Ordinal);
			return ans;
		}
	}
}
