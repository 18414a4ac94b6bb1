/*
 * Sorts ListView rows that carry a ProjectTable in their Tag, so it is meant to be assigned as a
 * ListView's ListViewItemSorter. Compare pulls the two tables out of the rows and sends any row
 * without a table to the end. It then runs the ascending comparison chosen by the compare type and
 * finally applies the sort order. Both comparisons take the project's kanji table list, which
 * keeps kanji tables ahead of the other tables when ordering by number. The three settings are
 * fixed at construction, so changing the column or direction means creating a new comparer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using DalleTro.Projects;


namespace SylaRio.ProjectViews
{
    /// <summary>
    /// テーブル一覧の比較クラス
    /// </summary>
    public class ListViewTableComparer : IComparer
    {
        /// <summary>
        /// Selects which ascending comparison Compare runs; None, or any value not handled, makes
        /// every pair compare as equal.
        /// </summary>
        private TableCompareTypes mCompareType;
        /// <summary>
        /// Applied after the comparison: Ascending keeps the result, Descending flips its sign, and
        /// None makes every pair equal.
        /// </summary>
        private SortOrder mSortOrder;
        /// <summary>
        /// May be null, in which case no table counts as a kanji table.
        /// </summary>
        private DalleTro.Projects.Project mProject = null;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="compareType">比較種別</param>
        /// <param name="sortOrder">並び順</param>
        /// <param name="project">プロジェクト</param>
        public ListViewTableComparer(
            TableCompareTypes compareType,
            SortOrder sortOrder,
            DalleTro.Projects.Project project)
        {
            this.mCompareType = compareType;
            this.mSortOrder = sortOrder;
            this.mProject = project;
        }
        
        
        
        /// <summary>
        /// 比較処理
        /// </summary>
        /// <param name="x">比較対象xのインスタンス</param>
        /// <param name="y">比較対象yのインスタンス</param>
        /// <returns>
        /// xがyより小さい場合：-1
        /// xがyより大きい場合：1
        /// 等しい場合：0</returns>
        public int Compare(object x, object y)
        {
            int result;

            // Both arguments are used as ListViewItem and their Tag is read right away, so only
            // ListViewItem rows are expected here.
            ListViewItem itemx = x as ListViewItem;
            ListViewItem itemy = y as ListViewItem;

            // データ取得
            DalleTro.Projects.ProjectTable tableX = itemx.Tag as DalleTro.Projects.ProjectTable;
            DalleTro.Projects.ProjectTable tableY = itemy.Tag as DalleTro.Projects.ProjectTable;
            
            // 比較
            if (tableX == null && tableY == null)
            {
                result = 0;
            }
            else if (tableX == null)
            {
                // A row whose Tag holds no ProjectTable sorts after one that does; in descending
                // order the sign flip moves such rows to the top.
                result = 1;
            }
            else if (tableY == null)
            {
                result = -1;
            }
            else
            {
                // Starts as an empty list so that, without a project, the Contains checks in the
                // helpers are always false and no kanji grouping happens.
                System.Collections.Generic.IList<DalleTro.Projects.ProjectTable> kanjiTables = new List<ProjectTable>();
                if (this.mProject != null)
                {
                    kanjiTables = this.mProject.KanjiTables;
                }

                switch (this.mCompareType)
                {
                    case TableCompareTypes.No:
                        result = ListViewTableComparer.CompareByNoAscending(kanjiTables, tableX, tableY);
                        break;

                    case TableCompareTypes.Name:
                        result = ListViewTableComparer.CompareByNameAscending(kanjiTables, tableX, tableY);
                        break;

                    case TableCompareTypes.None:
                    default:
                        result = 0;
                        break;
                }
            }

            // ソート方法
            int iResult;
            switch (this.mSortOrder)
            {
                case SortOrder.Ascending:
                    iResult = result;
                    break;

                // Maps the result onto -1, 0 or 1 with the opposite sign, e.g. a result of -1
                // becomes 1; string.Compare in the name path may return other magnitudes, and only
                // their sign is kept here.
                case SortOrder.Descending:
                    if (result < 0)
                    {
                        iResult = 1;
                    }
                    else if (result == 0)
                    {
                        iResult = 0;
                    }
                    else
                    {
                        iResult = -1;
                    }
                    break;

                // With no sort order the rows are left as equal, so the sort gives no defined
                // order.
                case SortOrder.None:
                default:
                    iResult = 0;
                    break;
            }

            return iResult;
        }



        #region プロパティ
        
        /// <summary>
        /// 比較種別プロパティ
        /// </summary>
        public TableCompareTypes CompareType
        {
            get
            {
                return this.mCompareType;
            }
        }
        
        /// <summary>
        /// 並び順プロパティ
        /// </summary>
        public SortOrder SortOrder
        {
            get
            {
                return this.mSortOrder;
            }
        }

        #endregion
        
        
        #region private methods

        /// <summary>
        /// Compare by No.
        /// </summary>
        /// <param name="kanjiTables">A ProjectTable list.</param>
        /// <param name="x">A ProjectTable object.</param>
        /// <param name="y">A ProjectTable object.</param>
        /// <returns>比較結果（-1、0、1のいずれか）</returns>
        private static int CompareByNoAscending(System.Collections.Generic.IList<DalleTro.Projects.ProjectTable> kanjiTables, ProjectTable x, ProjectTable y)
        {
            // 漢字テーブルを別にする
            if (kanjiTables.Contains(x) && !kanjiTables.Contains(y))
            {
                // Kanji tables always come before non-kanji tables, whatever their numbers; the No
                // values are compared only when both tables are in the same group.
                return -1;
            }
            if (!kanjiTables.Contains(x) && kanjiTables.Contains(y))
            {
                return 1;
            }

            int result;
            // Compares the No values directly, not by subtraction. Example: a non-kanji table with
            // No 3 against a non-kanji table with No 5 gives -1.
            int noX = x.No;
            int noY = y.No;
            if (noX < noY)
            {
                result = -1;
            }
            else if (noX == noY)
            {
                result = 0;
            }
            else
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Compare by Name.
        /// </summary>
        /// <param name="kanjiTables">A ProjectTable list.</param>
        /// <param name="x">A ProjectTable object.</param>
        /// <param name="y">A ProjectTable object.</param>
        /// <returns>比較結果（-1、0、1のいずれか）</returns>
        private static int CompareByNameAscending(System.Collections.Generic.IList<DalleTro.Projects.ProjectTable> kanjiTables, ProjectTable x, ProjectTable y)
        {
            int result;
            // Reads Name through ProjectBase, the type that declares it.
            string nameX = ((ProjectBase)x).Name;
            string nameY = ((ProjectBase)y).Name;
            if (nameX == null && nameY == null)
            {
                result = 0;
            }
            else if (nameX == null)
            {
                // A null name sorts before any non-null name.
                result = -1;
            }
            else if (nameY == null)
            {
                result = 1;
            }
            else
            {
                // The comparison uses the current culture and ignores case, so "Abc" and "aBC" tie
                // and fall through to the number comparison.
                result = string.Compare(
                    nameX,
                    nameY,
                    StringComparison.CurrentCultureIgnoreCase);
            }

            if (result == 0)
            {
                // Tables with equal names are ordered as in number mode, so the kanji grouping
                // applies in name mode only to tables whose names tie.
                result = ListViewTableComparer.CompareByNoAscending(kanjiTables, x, y);
            }

            return result;
        }

        #endregion
	}
}
