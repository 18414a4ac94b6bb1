#pragma warning disable 1591

namespace SylaRio.ProjectViews
{
    partial class CategoryListView
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryListView));
            this.columnHeaderDisplayOrder = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderClassification = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLayoutCount = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // columnHeaderDisplayOrder
            // 
            resources.ApplyResources(this.columnHeaderDisplayOrder, "columnHeaderDisplayOrder");
            // 
            // columnHeaderClassification
            // 
            resources.ApplyResources(this.columnHeaderClassification, "columnHeaderClassification");
            // 
            // columnHeaderLayoutCount
            // 
            resources.ApplyResources(this.columnHeaderLayoutCount, "columnHeaderLayoutCount");
            // 
            // CategoryListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDisplayOrder,
            this.columnHeaderClassification,
            this.columnHeaderLayoutCount});
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.View = System.Windows.Forms.View.Details;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeaderDisplayOrder;
        private System.Windows.Forms.ColumnHeader columnHeaderClassification;
        private System.Windows.Forms.ColumnHeader columnHeaderLayoutCount;
    }
}

#pragma warning restore 1591
