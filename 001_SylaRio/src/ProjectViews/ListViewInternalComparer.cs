/*
 * Orders ListView rows by the ProjectInternal stored in each item's Tag, for use as a WinForms
 * list sorter. The constructor fixes a comparison kind and a sort order. Compare first handles
 * rows whose Tag holds no project, then picks a name or extension comparison that is always
 * computed ascending, and finally applies the sort order to that result. A sort order other than
 * Ascending or Descending makes every pair compare equal.
 */
namespace SylaRio.ProjectViews
{
    using DalleTro.Projects;
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public class ListViewInternalComparer : IComparer
    {
        private System.Windows.Forms.SortOrder mSortOrder;
        /// <summary>
        /// Any value other than Name or TypeName makes all project pairs compare equal.
        /// </summary>
        private InternalCompareTypes mCompareType;

        public ListViewInternalComparer(InternalCompareTypes compareType, System.Windows.Forms.SortOrder sortOrder)
        {
            this.mCompareType = compareType;
            this.mSortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            int result;
            int num;
            ListViewItem xItem = x as ListViewItem;
            ListViewItem yItem = y as ListViewItem;
            ProjectInternal xProject = xItem.Tag as ProjectInternal;
            ProjectInternal yProject = yItem.Tag as ProjectInternal;
            // Rows without a project sort after project rows when ascending. Because the
            // descending flip below also applies here, they sort first when descending.
            if ((xProject == null) && (yProject == null))
            {
                result = 0;
            }
            else if (xProject == null)
            {
                result = 1;
            }
            else if (yProject == null)
            {
                result = -1;
            }
            else
            {
                switch (this.mCompareType)
                {
                    case InternalCompareTypes.Name:
                        result = CompareByNameAscending(xProject, yProject);
                        break;

                    case InternalCompareTypes.TypeName:
                        result = CompareByTypeNameAscending(xProject, yProject);
                        break;

                    default:
                        result = 0;
                        break;
                }
            }
            // Descending maps a negative result to 1, zero to 0 and a positive result to -1
            // instead of negating it. For example, a string.Compare result of -3 becomes 1, and
            // int.MinValue never has to be negated.
            switch (this.mSortOrder)
            {
                case System.Windows.Forms.SortOrder.Ascending:
                    num = result;
                    break;

                case System.Windows.Forms.SortOrder.Descending:
                    if (result < 0)
                    {
                        num = 1;
                    }
                    else if (result == 0)
                    {
                        num = 0;
                    }
                    else
                    {
                        num = -1;
                    }
                    break;

                default:
                    num = 0;
                    break;
            }
            return num;
        }

        /// <summary>
        /// A null name sorts before any name. A type file always follows a non-type file whatever
        /// the names, so a non-type "zeta" precedes a type "alpha". Only rows of the same kind are
        /// compared by name.
        /// </summary>
        private static int CompareByNameAscending(ProjectInternal x, ProjectInternal y)
        {
            int result;
            string xName = x.Name;
            string yName = y.Name;
            if ((xName == null) && (yName == null))
            {
                result = 0;
            }
            else if (xName == null)
            {
                result = -1;
            }
            else if (yName == null)
            {
                result = 1;
            }
            else if (x.IsTypeFile != y.IsTypeFile)
            {
                result = x.IsTypeFile ? 1 : -1;
            }
            else
            {
                result = string.Compare(xName, yName, StringComparison.CurrentCultureIgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// Path.GetExtension gives an empty string for a name with no extension, so such rows sort
        /// before ".cs". Equal extensions compare as 0, which leaves those rows' relative order to
        /// the sort.
        /// </summary>
        private static int CompareByTypeNameAscending(ProjectInternal x, ProjectInternal y)
        {
            int result;
            string xExtension = System.IO.Path.GetExtension(x.Name);
            string yExtension = System.IO.Path.GetExtension(y.Name);
            if ((xExtension == null) && (yExtension == null))
            {
                result = 0;
            }
            else if (xExtension == null)
            {
                result = -1;
            }
            else if (yExtension == null)
            {
                result = 1;
            }
            else
            {
                result = string.Compare(xExtension, yExtension, StringComparison.CurrentCultureIgnoreCase);
            }
            return result;
        }

        public InternalCompareTypes CompareType =>
            this.mCompareType;

        public System.Windows.Forms.SortOrder SortOrder =>
            this.mSortOrder;
    }
}
