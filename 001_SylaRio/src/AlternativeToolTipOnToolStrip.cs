/*
 * Shows tool tips for tool strip items while the window that owns the strip is inactive; while it
 * is active, Item_MouseEnter returns early and the strip shows its own tips. CreateFromControl
 * walks a control tree recursively and wraps each ToolStrip that is not a drop-down. Each wrapper
 * hooks MouseEnter and MouseLeave on the items present now, and ItemAdded hooks items added later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio
{
	/// <summary>
	/// フォーカスを持たないウィンドウのツールストリップでツールチップを表示するクラスです。
	/// </summary>
	/// <remarks>
	/// ツールストリップは属するウィンドウがアクティブでないとき、項目のツールチップを表示しません。
	/// その間だけ、このクラスが代わりにツールチップを表示します。
	/// </remarks>
	public class AlternativeToolTipOnToolStrip
	{
		/// <summary>
		/// 対象のツールストリップ
		/// </summary>
		private ToolStrip mToolStrip;

		/// <summary>
		/// 代替ツールチップ
		/// </summary>
		private ToolTip mToolTip;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="toolStrip">対象のツールストリップ</param>
		private AlternativeToolTipOnToolStrip(ToolStrip toolStrip)
		{
			mToolStrip = toolStrip;
			mToolTip = new ToolTip();
			foreach (ToolStripItem item in toolStrip.Items)
			{
				item.MouseEnter += new EventHandler(Item_MouseEnter);
				item.MouseLeave += new EventHandler(Item_MouseLeave);
			}
			toolStrip.ItemAdded += new ToolStripItemEventHandler(ToolStrip_ItemAdded);
		}

		/// <summary>
		/// コントロールに含まれるすべてのツールストリップに代替ツールチップを作成します。
		/// </summary>
		/// <param name="control">対象のコントロール</param>
		/// <returns>作成した代替ツールチップ</returns>
		public static IList<AlternativeToolTipOnToolStrip> CreateFromControl(Control control)
		{
			List<AlternativeToolTipOnToolStrip> list = new List<AlternativeToolTipOnToolStrip>();
			AddFromControl(control, list);
			return list;
		}

		private static void AddFromControl(Control control, List<AlternativeToolTipOnToolStrip> list)
		{
			ToolStrip toolStrip = control as ToolStrip;
			// ToolStripDropDown derives from ToolStrip, so drop-downs are excluded by this type
			// test; the walk still visits every child control.
			if (toolStrip != null && !(toolStrip is ToolStripDropDown))
			{
				list.Add(new AlternativeToolTipOnToolStrip(toolStrip));
			}
			foreach (Control child in control.Controls)
			{
				AddFromControl(child, list);
			}
		}

		private void ToolStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
		{
			e.Item.MouseEnter += new EventHandler(Item_MouseEnter);
			e.Item.MouseLeave += new EventHandler(Item_MouseLeave);
		}

		private void Item_MouseEnter(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			// The strip's own ShowItemToolTips setting is respected: when it is off, no
			// alternative tip appears either.
			if (!mToolStrip.ShowItemToolTips || IsWindowActive())
			{
				return;
			}
			// ToolTipText takes priority, and Text is the fallback; an item with Text "Save" and
			// no ToolTipText shows "Save", and an item with neither shows nothing.
			string text = string.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			Rectangle bounds = item.Bounds;
			// Coordinates are in the strip's client space, so the tip appears just below the
			// item's bottom-left corner.
			mToolTip.Show(text, mToolStrip, bounds.Left, bounds.Bottom);
		}

		private void Item_MouseLeave(object sender, EventArgs e)
		{
			mToolTip.Hide(mToolStrip);
		}

		/// <summary>
		/// ツールストリップが属するウィンドウがアクティブかどうかを返します。
		/// </summary>
		private bool IsWindowActive()
		{
			Form form = mToolStrip.FindForm();
			if (form == null)
			{
				// A strip on no form counts as inactive, so the alternative tip is shown.
				return false;
			}
			Form mdiParent = form.MdiParent;
			if (mdiParent != null)
			{
				// For an MDI child, the parent must be the active form and this child its active
				// child; an inactive child inside an active parent therefore gets the alternative
				// tip.
				return Form.ActiveForm == mdiParent && mdiParent.ActiveMdiChild == form;
			}
			return Form.ActiveForm == form;
		}
	}
}
