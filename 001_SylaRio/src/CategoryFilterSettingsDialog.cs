/*
 * Lets the user pick a category path up to three levels deep through three cascading drop-down
 * lists. mFilter holds the chosen path: entry 0 is a top-level category of mProject, entry 1 is
 * one of its SubCategories, and entry 2 is a subcategory of entry 1. Each selection handler cuts
 * mFilter back to its own level, appends the picked category, and then calls UpdateFilterComboBox,
 * which rebuilds all three lists from mProject and mFilter. A path assigned through Filter before
 * Load is what the lists first show.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;
using DalleTro.Help;
using DalleTro.Projects;

namespace SylaRio
{
	/// <summary>
	/// カテゴリフィルタ設定ダイアログ。
	/// </summary>
	public partial class CategoryFilterSettingsDialog : Form
	{
		public CategoryFilterSettingsDialog(Project project)
		{
			InitializeComponent();
			mProject = project;
			mFilter = new List<ProjectCategory>();
		}

		#region 公開プロパティ

		/// <summary>
		/// カテゴリフィルタ設定を読み取るか、書き込みます。
		/// </summary>
		public IList<ProjectCategory> Filter
		{
			get
			{
				// Callers get a read-only wrapper over mFilter rather than the list itself, so
				// they cannot change the path behind the dialog's back.
				return mFilter.AsReadOnly();
			}

			set
			{
				// The setter copies the given entries into mFilter, and a null value leaves the
				// path empty, which means no filter.
				mFilter.Clear();

				if (value != null)
				{
					mFilter.AddRange(value);
				}
			}
		}

		#endregion

		#region プライベートメソッド

		private void CategoryFilterSettingsDialog_Load(object sender, EventArgs e)
		{
			try
			{

				int count;
				if (mProject != null)
				{
					count = mProject.CategoryRecursiveCount;
				}
				else
				{
					count = -1;
				}

				// The number of visible levels follows CategoryRecursiveCount. For example, a
				// count of 1 shows the large and middle lists and hides the small one, while a
				// null project gives -1 and hides all three.
				bool categoryLarge = (count >= 0);
				bool categoryMiddle = (count >= 1);
				bool categorySmall = (count >= 2);

				labelCategoryLarge.Visible = categoryLarge;
				comboBoxCategoryLarge.Visible = categoryLarge;

				labelCategoryMiddle.Visible = categoryMiddle;
				comboBoxCategoryMiddle.Visible = categoryMiddle;

				labelCategorySmall.Visible = categorySmall;
				comboBoxCategorySmall.Visible = categorySmall;

				UpdateFilterComboBox();
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void CategoryFilterSettingsDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Cancelling stops the form from entering its question-mark cursor mode, so the
				// help page opens directly instead.
				e.Cancel = true;
				ShowHelp();
				return;

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void CategoryFilterSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				// Marking the event handled keeps F1 help from also being passed up to a parent
				// control.
				hlpevent.Handled = true;
				ShowHelp();
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void comboBoxCategoryLarge_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				// A top-level pick discards any deeper picks. If the user chose the "all" entry,
				// the cast yields null and the path stays empty.
				mFilter.Clear();

				ProjectCategory category = comboBoxCategoryLarge.SelectedItem as ProjectCategory;
				if (category != null)
				{
					mFilter.Add(category);
				}

				UpdateFilterComboBox();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void comboBoxCategoryMiddle_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				// The path is trimmed to the top-level entry. A middle pick is only kept when a
				// top-level category exists, so the path never has gaps.
				while (mFilter.Count > 1)
				{
					mFilter.RemoveAt(mFilter.Count - 1);
				}
				if (mFilter.Count == 1)
				{
					ProjectCategory category = comboBoxCategoryMiddle.SelectedItem as ProjectCategory;
					if (category != null)
					{
						mFilter.Add(category);
					}
				}

				UpdateFilterComboBox();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void comboBoxCategorySmall_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				// The path is trimmed to two entries. A small pick is only appended when both
				// higher levels are set.
				while (mFilter.Count > 2)
				{
					mFilter.RemoveAt(mFilter.Count - 1);
				}
				if (mFilter.Count == 2)
				{
					ProjectCategory category = comboBoxCategorySmall.SelectedItem as ProjectCategory;
					if (category != null)
					{
						mFilter.Add(category);
					}
				}

				UpdateFilterComboBox();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		private void buttonClearCondition_Click(object sender, EventArgs e)
		{
			try
			{
				mFilter.Clear();
				UpdateFilterComboBox();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// The lists must be rebuilt in this order because each level's items come from the
		/// previous path entry's SubCategories. For example, with mFilter = [A], the large list
		/// selects A, the middle list holds "all" plus A's subcategories with "all" selected, and
		/// the small list holds only "all".
		/// </summary>
		private void UpdateFilterComboBox()
		{
			comboBoxCategoryLarge.BeginUpdate();
			try
			{
				ComboBox.ObjectCollection items = comboBoxCategoryLarge.Items;

				items.Clear();
				items.Add(Strings.CategoryFilterAll);
				if (mProject != null)
				{
					foreach (ProjectCategory category in mProject.Categories)
					{
						items.Add(category);
					}
				}

				if (mFilter.Count > 0)
				{
					comboBoxCategoryLarge.SelectedItem = mFilter[0];
				}
				else
				{
					comboBoxCategoryLarge.SelectedItem = Strings.CategoryFilterAll;
				}
			}
			finally
			{
				comboBoxCategoryLarge.EndUpdate();
			}

			comboBoxCategoryMiddle.BeginUpdate();
			try
			{
				ComboBox.ObjectCollection items = comboBoxCategoryMiddle.Items;

				items.Clear();
				items.Add(Strings.CategoryFilterAll);
				if (mFilter.Count > 0)
				{
					foreach (ProjectCategory category in mFilter[0].SubCategories)
					{
						items.Add(category);
					}
				}

				if (mFilter.Count > 1)
				{
					comboBoxCategoryMiddle.SelectedItem = mFilter[1];
				}
				else
				{
					comboBoxCategoryMiddle.SelectedItem = Strings.CategoryFilterAll;
				}
			}
			finally
			{
				comboBoxCategoryMiddle.EndUpdate();
			}

			comboBoxCategorySmall.BeginUpdate();
			try
			{
				ComboBox.ObjectCollection items = comboBoxCategorySmall.Items;

				items.Clear();
				items.Add(Strings.CategoryFilterAll);
				if (mFilter.Count > 1)
				{
					foreach (ProjectCategory category in mFilter[1].SubCategories)
					{
						items.Add(category);
					}
				}

				if (mFilter.Count > 2)
				{
					comboBoxCategorySmall.SelectedItem = mFilter[2];
				}
				else
				{
					comboBoxCategorySmall.SelectedItem = Strings.CategoryFilterAll;
				}
			}
			finally
			{
				comboBoxCategorySmall.EndUpdate();
			}
		}

		/// <summary>
		/// The key passed to HelpInfo.ShowHelp names this dialog's help topic.
		/// </summary>
		private void ShowHelp()
		{
			HelpInfo.ShowHelp("CategoryFilterSettingsDialog");
		}

		#endregion

		#region プライベートメンバ変数

		private Project mProject;
		private List<ProjectCategory> mFilter;

		#endregion
	}
}
