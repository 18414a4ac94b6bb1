// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (the Windows API Code Pack save dialog, a COM
// IFileDialog wrapper that no registry serves). Only the members the suite calls, over the
// Windows Forms SaveFileDialog. A SaveFileDialog cannot show extra controls, so an added check box
// keeps the value it was made with.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult
	{
		None,
		Ok,
		Cancel,
	}

	public class CommonFileDialogFilter
	{
		public CommonFileDialogFilter(string displayName, string extensionList)
		{
			this.DisplayName = displayName;
			foreach (string extension in extensionList.Split(',', ';'))
			{
				string trimmed = extension.Trim().TrimStart('*').TrimStart('.');
				if (trimmed.Length > 0)
				{
					this.Extensions.Add(trimmed);
				}
			}
		}

		public string DisplayName { get; set; }

		public bool ShowExtensions { get; set; } = true;

		/// <summary>Extensions without "*." or ".".</summary>
		public Collection<string> Extensions { get; } = new Collection<string>();
	}

	public class CommonSaveFileDialog : IDisposable
	{
		private readonly SaveFileDialog mDialog = new SaveFileDialog();

		public string InitialDirectory { get; set; }

		public string Title { get; set; }

		public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();

		public string DefaultFileName { get; set; }

		public string DefaultExtension { get; set; }

		public bool RestoreDirectory { get; set; }

		public Collection<CommonFileDialogControl> Controls { get; } = new Collection<CommonFileDialogControl>();

		/// <summary>1-based index of the chosen filter.</summary>
		public int SelectedFileTypeIndex { get; private set; }

		/// <summary>
		/// In this stub FileName stays null until a dialog ends with Ok, and it keeps the previous
		/// name after a cancel. The Code Pack instead throws InvalidOperationException when
		/// FileName is read before the dialog has closed or after it was cancelled.
		/// </summary>
		public string FileName { get; private set; }

		public CommonFileDialogResult ShowDialog()
		{
			string[] patterns = new string[this.Filters.Count];
			for (int i = 0; i < this.Filters.Count; i++)
			{
				CommonFileDialogFilter filter = this.Filters[i];
				string extensions = string.Join(";", filter.Extensions.Select(e => "*." + e));
				patterns[i] = filter.DisplayName + "|" + extensions;
			}
			this.mDialog.Filter = string.Join("|", patterns);
			this.mDialog.FilterIndex = 1;
			this.mDialog.InitialDirectory = this.InitialDirectory;
			this.mDialog.Title = this.Title;
			this.mDialog.FileName = this.DefaultFileName;
			this.mDialog.DefaultExt = this.DefaultExtension == null ? null : this.DefaultExtension.TrimStart('.');
			this.mDialog.RestoreDirectory = this.RestoreDirectory;
			if (this.mDialog.ShowDialog() != DialogResult.OK)
			{
				return CommonFileDialogResult.Cancel;
			}
			this.FileName = this.mDialog.FileName;
			this.SelectedFileTypeIndex = this.mDialog.FilterIndex;
			return CommonFileDialogResult.Ok;
		}

		public void Dispose()
		{
			this.mDialog.Dispose();
		}
	}
}

namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
	public abstract class CommonFileDialogControl
	{
		protected CommonFileDialogControl(string text)
		{
			this.Text = text;
		}

		public string Text { get; set; }
	}

	public class CommonFileDialogCheckBox : CommonFileDialogControl
	{
		public CommonFileDialogCheckBox(string text, bool isChecked) : base(text)
		{
			this.IsChecked = isChecked;
		}

		public bool IsChecked { get; set; }
	}
}
