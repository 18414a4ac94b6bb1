/*
 * Saves and restores how a form's toolbars sit in its ToolStripPanels, on top of the WinForms
 * ToolStripManager. Saving calls ToolStripManager.SaveSettings and then, for each named
 * ToolStripPanel anywhere in the form, stores one list per panel row of the named strips' name,
 * location and visibility. These go into user-scoped settings keyed by the form's type plus the
 * panel name. Loading first records each strip's item order and calls
 * ToolStripManager.LoadSettings. It then rejoins every saved strip to its panel at the stored
 * location, moving it past overlaps, and finally puts the items back in the recorded order.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

public class ToolStripManager2 {
    #region SaveSettings

	public static void SaveSettings (Form sourceForm) {
        ToolStripManager.SaveSettings (sourceForm); // MSのクラスで保存しておく
        InternalSaveSettings (sourceForm);				// 途中の部分のみ保存（LoadSettings時にも再設定されている所）
    }
    // panelLeftなどの保存を行う
	internal static void InternalSaveSettings (Control owner) {
		// 各ツールパネルの親にあたるToolStripPanelを全て捜す
		IList<Control> panels = FindControls (typeof (ToolStripPanel), owner.Controls);
		// The panel name is part of the settings key, so panels without a name cannot be saved and
		// are skipped.
		foreach (ToolStripPanel panel in panels) {
			if (string.IsNullOrEmpty (panel.Name)) continue;
			List<List<ToolStripInfo>> toolInfos = new List<List<ToolStripInfo>> ();
			// そのパネル内のカラム、ツールバーを全て列挙
			foreach (ToolStripPanelRow row in panel.Rows) {
				List<ToolStripInfo> cols = new List<ToolStripInfo> ();
				foreach (Control c in row.Controls) {
					ToolStrip toolStrip = c as ToolStrip;
					if (toolStrip != null && !string.IsNullOrEmpty (toolStrip.Name)) {
						ToolStripInfo toolInfo = new ToolStripInfo (toolStrip);
						cols.Add (toolInfo);
					}
				}
				// CompareTo sorts by X, then by Y, so a strip at (0,25) is stored before one at
				// (10,0).
				cols.Sort ();
				toolInfos.Add (cols);
			}
			// Loading builds the same key, so a panel's Name must not change between a save and a
			// load.
			string settingsKey = owner.GetType ().FullName + "." + panel.Name;
			ToolStripSettings settings = new ToolStripSettings (settingsKey);
			settings.Rows = toolInfos;
			settings.Save ();
		}
	}
    #endregion

    #region LoadSettings
    public static void LoadSettings (Form sourceForm) {
		List<ToolStrip> tools = new List<ToolStrip> ();
        // Only strips that sit directly in top-level ToolStripPanels get their item order
        // recorded.
        foreach (Control c in sourceForm.Controls) {	// ToolStripを得る
            if (c is ToolStripPanel) {
                foreach (Control c2 in ((ToolStripPanel)c).Controls) {
                    if (c2 is ToolStrip) {
                        tools.Add ((ToolStrip)c2);
                    }
                }
            }
        }
		// ツールのOrderを保存
		Dictionary<string, List<ToolStripItem>> toolOrderings = new Dictionary<string, List<ToolStripItem>> ();
		foreach (ToolStrip tool in tools) {
			List<ToolStripItem> toolOrdering = new List<ToolStripItem> ();
			foreach (ToolStripItem item in tool.Items) {
				toolOrdering.Add (item);
			}
			toolOrderings.Add (tool.Name, toolOrdering);
		}
		ToolStripManager.LoadSettings (sourceForm);
		InternalLoadSettings (sourceForm);
		// ToolStripの順番を直す
		foreach (ToolStrip tool in tools) {
			List<ToolStripItem> toolOrdering = toolOrderings[tool.Name];
			// Each recorded item is removed and reinserted at index i, which rebuilds the recorded
			// order. For example, recorded [A,B,C] and current [C,A,B]: at i=0 A moves to the
			// front, giving [A,C,B], and at i=1 B moves, giving [A,B,C].
			for (int i = 0; i < toolOrdering.Count; i++) {
				ToolStripItem item = toolOrdering[i];
				if (tool.Items.Contains (item)) {
					tool.Items.Remove (item);
					tool.Items.Insert (i, item);
				}
			}
		}
	}
    // panelLeftなどの再設定を行う
	internal static void InternalLoadSettings (Control owner) {
		// 各ツールパネルの親にあたるToolStripPanelを全て捜す
		IList<Control> panels = FindControls (typeof (ToolStripPanel), owner.Controls);
		// Maps every strip placed so far, across all panels, to its saved info. The overlap check
		// reads this to tell which strips already hold a fixed position.
		Dictionary<ToolStrip, ToolStripInfo> processedTools = new Dictionary<ToolStrip, ToolStripInfo> ();
		foreach (ToolStripPanel panel in panels) {
			if (string.IsNullOrEmpty (panel.Name)) continue;
			// パネルによって異なるので、パネル名からキーを生成
			string settingsKey = owner.GetType ().FullName + "." + panel.Name;
			ToolStripSettings settings = new ToolStripSettings (settingsKey);
			// If nothing is stored under the full key, the same key is tried again with shortened
			// form and panel names.
			if (settings.Rows.Count == 0) { // 記録がなければ短い名前の方で再挑戦してみる
				string shortKey = settingsKey; // "BasicForm.BasicGraphicForm.toolStripPanelLeft";
				shortKey = shortKey.Replace ("MdiMainFrame", "frmBasic"); // MdiMainFrameだけ短縮名に
				shortKey = shortKey.Replace ("toolStripPanelLeft", "tspLeft"); // Left, Right, Bottom, Topの短縮名に
				shortKey = shortKey.Replace ("toolStripPanelRight", "tspRight");
				shortKey = shortKey.Replace ("toolStripPanelTop", "tspTop");
				shortKey = shortKey.Replace ("toolStripPanelBottom", "tspBottom");
				settings = new ToolStripSettings (shortKey);
			}
			List<List<ToolStripInfo>> toolInfos = settings.Rows; // 保存されている
			Dictionary<string, ToolStrip> toolNames = new Dictionary<string, ToolStrip> ();
			// 既存のToolStripを列挙しておく
			foreach (Control c in panel.Controls) {
				ToolStrip toolStrip = c as ToolStrip;
				if (toolStrip != null) {
					toolNames.Add (toolStrip.Name, toolStrip);
				}
			}
			// After Clear, a strip with no saved entry stays out of the panel, because only saved
			// strips are joined back below.
			panel.Controls.Clear ();
			foreach (List<ToolStripInfo> toolInfoRow in toolInfos) {
				foreach (ToolStripInfo toolInfo in toolInfoRow) {
					string toolName = toolInfo.Name;
					// Saved strip names are passed through these replacements before lookup, so
					// entries stored under the old names still match.
					toolName = toolName.Replace ("tsStandard", "toolStripStandard");
					toolName = toolName.Replace ("tsFont", "toolStripFont");
					toolName = toolName.Replace ("tsAdjustment", "toolStripPosition");
					toolName = toolName.Replace ("tsFaceAndAlignment", "toolStripFaceAndJustification");
					toolName = toolName.Replace ("tsLayoutObject", "toolStripLayoutObject");
					toolName = toolName.Replace ("tsLayoutView", "toolStripLayoutView");
					ToolStrip toolStrip;
					// A strip not found in this panel is searched for in the whole form, and it is
					// used only when exactly one control has that name.
					if (toolNames.ContainsKey (toolName)) { // パネル内になければフォーム全体から捜す
						toolStrip = toolNames [toolName];
					}
					else {
						Control[] targets = owner.Controls.Find (toolName, true);
						if (targets == null) {
							toolStrip = null;
						}
						else if (targets.Length == 1) {
						   toolStrip = targets [0] as ToolStrip;
						}
						else {
							toolStrip = null;
						}
					}
					if (toolStrip != null) {
						processedTools [toolStrip] = toolInfo;
						toolStrip.Visible = toolInfo.Visible;
						Rectangle r = new Rectangle (toolInfo.Location, toolStrip.Size);
						// 縦に並べた後に横に並べると、被った部分に配置してしまうので、被っていないか確認してから配置する
						foreach (Control c in panel.Controls) {
							ToolStrip t = c as ToolStrip;
							if (t != null) {
								Rectangle rb = new Rectangle (t.Location, t.Size);
								bool isIntersection = rb.IntersectsWith (r);
								bool isPositionFix = (processedTools[t] == null ? false : processedTools [t].Visible);
								if (isIntersection && toolInfo.Visible && isPositionFix) {// 被っている場合
									switch (panel.Orientation) {
										case Orientation.Horizontal:
											toolInfo.Location.X = rb.Right + 1; // 横にずらす
											break;
										case Orientation.Vertical:
											toolInfo.Location.Y = rb.Bottom + 1; // 下にずらす
											break;
									}
								}
							}
						}
						panel.Join (toolStrip, toolInfo.Location);
					}
				}
			}
		}
	}
    #endregion
	// 指定した型のコントロールを子孫まで含めて全て捜す
	internal static IList<Control> FindControls (Type findType, Control.ControlCollection controls) {
		List<Control> found = new List<Control> ();
		foreach (Control c in controls) {
			if (findType.IsAssignableFrom (c.GetType ())) {
				found.Add (c);
			}
			if (c.Controls.Count > 0) {
				IList<Control> children = FindControls (findType, c.Controls);
				found.AddRange (children);
			}
		}
		return found;
	}
    #region class ToolStripInfo
    /// <summary>
    /// Holds one saved strip entry. The settings system stores it as a list of rows.
    /// </summary>
    public class ToolStripInfo : IComparable<ToolStripInfo> {
		public string  Name     = "";
		public Point   Location = Point.Empty;
		public bool    Visible;
		public ToolStripInfo (ToolStrip ts) {
			Name = ts.Name;
			Location = ts.Location;
			Visible = ts.Visible;
		}
		public ToolStripInfo () {
		}

		#region IComparable<ToolStripInfo> メンバ

		/// <summary>
		/// Returns a negative, zero or positive result from the difference of the coordinates. X is
		/// compared first, and Y is compared only when X is equal.
		/// </summary>
		public int CompareTo (ToolStripInfo other) {
			if (Location.X == other.Location.X) {
				return Location.Y - other.Location.Y;
			}
			return Location.X - other.Location.X;
		}

		#endregion
	}
    #endregion
    /// <summary>
    /// Each settingsKey gives a separate settings group, so every form and panel pair keeps its own
    /// Rows.
    /// </summary>
    internal class ToolStripSettings : ApplicationSettingsBase {
		/// <summary>
		/// 保存するAppの設定を表す
		/// </summary>
		/// <param name="settingsKey">設定の名前。この文字列で設定の名前が決まる。</param>
		public ToolStripSettings (string settingsKey) : base (settingsKey) { }
		[UserScopedSetting ()]  // 使用者毎に異なる設定にしておく
		[DefaultSettingValue ("")] // デフォルトの値
		public List<List<ToolStripInfo>> Rows {
			get { return ((List<List<ToolStripInfo>>)this ["Rows"]); }
			set { this ["Rows"] = value; }
		}
	}
}
