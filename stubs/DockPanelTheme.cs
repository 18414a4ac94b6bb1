// Stand-in for the DockPanelSuite theme package (DockPanelSuite.ThemeVS2005), which no registry
// serves. DockPanelSuite 3.x refuses to show a DockContent while DockPanel.Theme is its internal
// DefaultTheme. This plain theme takes the library's own default parts (dock windows, splitters,
// drag indicators, auto-hide window) and adds its own tab strip and pane caption, drawn with the
// system colours.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	/// <summary>
	/// A plain DockPanel theme: system-coloured pane captions and tabs.
	/// </summary>
	public class DockPanelPlainTheme : ThemeBase
	{
		public DockPanelPlainTheme()
		{
			// The library's default parts (used as they are) come from its DefaultTheme.
			Type defaultThemeType = typeof(ThemeBase).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme", true);
			ThemeBase defaults = (ThemeBase)Activator.CreateInstance(defaultThemeType, true);
			foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite)
				{
					property.SetValue(this.Extender, property.GetValue(defaults.Extender, null), null);
				}
			}
			this.Extender.DockPaneStripFactory = new PlainDockPaneStripFactory();
			this.Extender.DockPaneCaptionFactory = new PlainDockPaneCaptionFactory();
			this.Extender.AutoHideStripFactory = new PlainAutoHideStripFactory();
		}

		private class PlainAutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
		{
			public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
			{
				return new PlainAutoHideStrip(panel);
			}
		}

		private class PlainDockPaneStripFactory : DockPanelExtender.IDockPaneStripFactory
		{
			public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
			{
				return new PlainDockPaneStrip(pane);
			}
		}

		private class PlainDockPaneCaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
		{
			public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
			{
				return new PlainDockPaneCaption(pane);
			}
		}
	}

	/// <summary>
	/// Tabs of a dock pane, laid out left to right; a tool window pane with one content has none.
	/// </summary>
	internal class PlainDockPaneStrip : DockPaneStripBase
	{
		private const int TabPadding = 6;

		public PlainDockPaneStrip(DockPane pane)
			: base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight()
		{
			if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1)
			{
				return 0;
			}
			return Font.Height + TabPadding;
		}

		protected override void EnsureTabVisible(IDockContent content)
		{
		}

		protected override Rectangle GetTabBounds(Tab tab)
		{
			int x = 0;
			using (Graphics g = CreateGraphics())
			{
				for (int i = 0; i < Tabs.Count; i++)
				{
					int width = TextRenderer.MeasureText(g, GetTabText(Tabs[i]), Font).Width + TabPadding * 2;
					if (Tabs[i] == tab)
					{
						return new Rectangle(x, 0, width, Height);
					}
					x += width;
				}
			}
			return Rectangle.Empty;
		}

		protected override int HitTest(Point point)
		{
			for (int i = 0; i < Tabs.Count; i++)
			{
				if (GetTabBounds(Tabs[i]).Contains(point))
				{
					return i;
				}
			}
			return -1;
		}

		public override GraphicsPath GetOutline(int index)
		{
			GraphicsPath path = new GraphicsPath();
			if (0 <= index && index < Tabs.Count)
			{
				path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
			}
			return path;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.Control);
			for (int i = 0; i < Tabs.Count; i++)
			{
				Rectangle bounds = GetTabBounds(Tabs[i]);
				bool active = (Tabs[i].Content == DockPane.ActiveContent);
				if (active)
				{
					e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
				}
				e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				TextRenderer.DrawText(e.Graphics, GetTabText(Tabs[i]), Font, bounds, SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
		}

		protected override void OnRefreshChanges()
		{
			Invalidate();
		}

		private static string GetTabText(Tab tab)
		{
			return tab.Content.DockHandler.TabText;
		}
	}

	/// <summary>
	/// Tabs of auto-hidden panes along the edges of the dock panel. The dock panel gives this
	/// control its whole area and clips it with a region, which Mono's X11 driver does not honour,
	/// so the control keeps itself behind the dock windows.
	/// </summary>
	internal class PlainAutoHideStrip : AutoHideStripBase
	{
		private static readonly DockState[] States = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

		public PlainAutoHideStrip(DockPanel panel)
			: base(panel)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight()
		{
			return Font.Height + 6;
		}

		protected override Rectangle GetTabBounds(Tab tab)
		{
			foreach (DockState state in States)
			{
				Rectangle strip = GetTabStripRectangle(state);
				bool horizontal = (state == DockState.DockTopAutoHide || state == DockState.DockBottomAutoHide);
				int offset = 0;
				foreach (Pane pane in GetPanes(state))
				{
					for (int i = 0; i < pane.AutoHideTabs.Count; i++)
					{
						Tab current = pane.AutoHideTabs[i];
						int length = TextRenderer.MeasureText(current.Content.DockHandler.TabText, Font).Width + 12;
						Rectangle bounds = horizontal
							? new Rectangle(strip.X + offset, strip.Y, length, strip.Height)
							: new Rectangle(strip.X, strip.Y + offset, strip.Width, length);
						if (current == tab)
						{
							return bounds;
						}
						offset += length;
					}
				}
			}
			return Rectangle.Empty;
		}

		protected override IDockContent HitTest(Point point)
		{
			foreach (DockState state in States)
			{
				foreach (Pane pane in GetPanes(state))
				{
					for (int i = 0; i < pane.AutoHideTabs.Count; i++)
					{
						if (GetTabBounds(pane.AutoHideTabs[i]).Contains(point))
						{
							return pane.AutoHideTabs[i].Content;
						}
					}
				}
			}
			return null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.Control);
			foreach (DockState state in States)
			{
				foreach (Pane pane in GetPanes(state))
				{
					for (int i = 0; i < pane.AutoHideTabs.Count; i++)
					{
						Tab tab = pane.AutoHideTabs[i];
						Rectangle bounds = GetTabBounds(tab);
						e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
						TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
							TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
					}
				}
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
			{
				SendToBack();
			}
		}
	}

	/// <summary>
	/// The caption of a tool window pane: its text and a close button.
	/// </summary>
	internal class PlainDockPaneCaption : DockPaneCaptionBase
	{
		public PlainDockPaneCaption(DockPane pane)
			: base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight()
		{
			return Font.Height + 6;
		}

		/// <summary>
		/// The close button at the right end of the caption.
		/// </summary>
		private Rectangle CloseButtonBounds
		{
			get { return new Rectangle(Width - Height, 0, Height, Height); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool active = DockPane.IsActivated;
			Color back = active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
			Color fore = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
			e.Graphics.Clear(back);
			Rectangle textBounds = new Rectangle(4, 0, Math.Max(0, Width - Height - 4), Height);
			TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, textBounds, fore,
				TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			TextRenderer.DrawText(e.Graphics, "\u00d7", Font, CloseButtonBounds, fore,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && CloseButtonBounds.Contains(e.Location))
			{
				DockPane.CloseActiveContent();
				return;
			}
			base.OnMouseUp(e);
		}

		protected override void OnRefreshChanges()
		{
			Invalidate();
		}
	}
}
