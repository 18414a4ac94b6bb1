/*
 * Drives the selection frame of one layout element: it hit-tests the element's handles and table
 * dividers, turns left-button drags into a previewed move, resize, divider shift or cell range,
 * and paints the frame and the preview. The host forwards key and mouse events together with the
 * pointer and the sheet rotation. CursorChange records the hit part in mResizeBorder, and that
 * value then steers MouseDown, RecordPosition and the table methods. Drags change only preview
 * state and mMovingMode, which Draw renders. The host commits by calling Moved, MovedTableColWidth
 * or MovedTableRowHeight, and MouseUp reports whether a drag took place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;


namespace SylaRio
{
	/// <summary>
	/// Trackerクラスの概要の説明です。
	/// </summary>
	public class Tracker
	{
		/// <summary>
		/// Fill and outline colour of the frame band drawn around the element when idle; the white
		/// handles and the green base-point handle use fixed colours instead.
		/// </summary>
		private Color mNormalColor;
		/// <summary>
		/// Colour of every drag preview: the moving frame, the table divider being dragged, and, at
		/// half opacity, the selected cells.
		/// </summary>
		private Color mMovingColor;
		/// <summary>
		/// Size of each grab handle and also the thickness of the idle frame band; NormalBounds
		/// widens the element by this amount on every side, so it sets how far outside the element
		/// the pointer still hits.
		/// </summary>
		private Size mSIPSizeNormal;
		/// <summary>
		/// Thickness of the frame drawn around mMovingRectangle during a move, and the pen width of
		/// the divider preview (width for a vertical line, height for a horizontal one).
		/// </summary>
		private Size mSIPSizeMoving;
		/// <summary>
		/// Element being tracked; its ClientRectangle is read fresh on each call, so the frame
		/// follows the element. Table, item and line behaviour is chosen by casting it to
		/// LayoutItemTable, LayoutItem or LayoutItemLine.
		/// </summary>
		private ILayoutLocatedItem mLocatedItem;

		/// <summary>
		/// Preview rectangle for a move or resize, recomputed by Moving from the element's current
		/// rectangle plus the drag offsets, and copied into the element only by Moved.
		/// </summary>
		private Rectangle mMovingRectangle;
		/// <summary>
		/// Index of the divider grabbed at MouseDown, found among the strips from
		/// GetTableColLineRectangle or GetTableRowLineRectangle; it is -1 when the press hit no
		/// strip.
		/// </summary>
		private int mMovingTableLineIndex;
		/// <summary>
		/// Display coordinate of the dragged divider: X for a vertical line, Y for a horizontal one
		/// after rotation. It starts at the line's committed position and is clamped by the
		/// MovingTable methods.
		/// </summary>
		private int mMovingTableLinePos;
		/// <summary>
		/// Anchor (Start) and moving end (End) of the cell range; it outlives MouseUp while
		/// mMovingMode stays TableCellSelect, which lets a later press extend the same range.
		/// </summary>
		private SelectingTableCellRange mSelectingTableCell;

		/// <summary>
		/// Chooses which preview Draw paints. Moving, MovingTableColWidth, MovingTableRowHeight and
		/// MovingTableCellSelect set it, while the Moved methods, MouseUp, MouseDown and the
		/// MovingMode setter reset or change it.
		/// </summary>
		private MovingModeTypes mMovingMode;
		/// <summary>
		/// The isExisting flag passed with the last left press, cleared by MouseUp.
		/// </summary>
		private bool mIsMouseDownExisting;
		/// <summary>
		/// True from a left press inside NormalBounds until MouseUp; while it is set, MouseMove
		/// keeps handling the pointer even outside the bounds.
		/// </summary>
		private bool mIsDragWaiting;
		/// <summary>
		/// True once the pointer has moved at least SystemInformation.DragSize from
		/// mDragStartPoint, or at once for a cell selection press; only then does MouseMove call
		/// RecordPosition.
		/// </summary>
		private bool mIsDragging;
		/// <summary>
		/// Point of the left press; every drag offset is measured from it, not from the previous
		/// mouse position.
		/// </summary>
		private Point mDragStartPoint;
		/// <summary>
		/// Part of the frame last hit by CursorChange. Values 0 to 7 double as indexes into the
		/// array from GetNormalSipRectangles, and None (-1) means the body.
		/// </summary>
		private ResizeBorderTypes mResizeBorder;

		/// <summary>
		/// What a drag is currently doing, as seen by Draw: Move paints the moving frame, the two
		/// table modes paint one preview line, and TableCellSelect fills the selected cells.
		/// </summary>
		public enum MovingModeTypes
		{
			None = 0,
			Move,
			TableColWidthChange,
			TableRowHeightChange,
			TableCellSelect,
		}

		/// <summary>
		/// Part under the pointer. The eight handle values are numbered 0 to 7 in the order
		/// GetNormalSipRectangles fills its array, so CursorChange and Draw cast them to array
		/// indexes; None is -1 so it cannot index that array.
		/// </summary>
		public enum ResizeBorderTypes
		{
			None = -1,
			TopLeft = 0,
			TopRight,
			BottomLeft,
			BottomRight,
			Top,
			Bottom,
			Left,
			Right,
			TableColumnWidth,
			TableRowHeight,
			TableCellSelect,
		}

		/// <summary>
		/// Screen corner of the table that a selected cell lies in after rotation, used by Draw to
		/// cut the table's rounded corner out of that cell's highlight; Center means no cut.
		/// </summary>
		private enum CornerTypes
		{
			Center = 0,
			LeftTop,
			LeftBottom,
			RightTop,
			RightBottom,
		}

		/// <summary>
		/// Cell range with an anchor and a free end that may lie on either side of it; the Selected
		/// properties return the ordered bounds. A negative index means no selection.
		/// </summary>
		public struct SelectingTableCellRange
		{
			public int StartRowIndex;
			public int StartColIndex;
			public int EndRowIndex;
			public int EndColIndex;

			/// <summary>
			/// The derived properties are marked XmlIgnore so that XmlSerializer writes only the
			/// four raw indexes. Ordered row bounds: with StartRowIndex 3 and EndRowIndex 1 the
			/// range is rows 1 to 3.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public int SelectedRowStartIndex
			{
				get
				{
					return(Math.Min(StartRowIndex, EndRowIndex));
				}
			}

			[System.Xml.Serialization.XmlIgnore]
			public int SelectedRowEndIndex
			{
				get
				{
					return(Math.Max(StartRowIndex, EndRowIndex));
				}
			}

			/// <summary>
			/// Number of selected rows, counted inclusively: Start 3 and End 1 give |1-3|+1 = 3. A
			/// negative index on either end, as SelectingTableCell returns outside cell selection,
			/// yields 0.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public int SelectedRowCount
			{
				get
				{
					if(StartRowIndex < 0 || EndRowIndex < 0)
					{
						return(0);
					}
					else
					{
						return(Math.Abs(EndRowIndex - StartRowIndex) + 1);
					}
				}
			}

			[System.Xml.Serialization.XmlIgnore]
			public int SelectedColStartIndex
			{
				get
				{
					return(Math.Min(StartColIndex, EndColIndex));
				}
			}

			[System.Xml.Serialization.XmlIgnore]
			public int SelectedColEndIndex
			{
				get
				{
					return(Math.Max(StartColIndex, EndColIndex));
				}
			}

			/// <summary>
			/// Same inclusive count for columns; Start 0 and End 0 give 1, and -1 on either end
			/// gives 0.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public int SelectedColCount
			{
				get
				{
					if(StartColIndex < 0 || EndColIndex < 0)
					{
						return(0);
					}
					else
					{
						return(Math.Abs(EndColIndex - StartColIndex) + 1);
					}
				}
			}
		}


		/// <summary>
		/// Starts idle with 6 by 6 handles and a one-pixel preview frame; mResizeBorder keeps its
		/// default of TopLeft (0) until the first CursorChange call sets it.
		/// </summary>
		public Tracker(ILayoutLocatedItem locatedItem)
		{
			mNormalColor = Color.PeachPuff;
			mMovingColor = Color.Magenta;

			mSIPSizeNormal.Width = 6;
			mSIPSizeNormal.Height = 6;

			mSIPSizeMoving.Width = 1;
			mSIPSizeMoving.Height = 1;

			mLocatedItem = locatedItem;

			mIsMouseDownExisting = false;
			mIsDragWaiting = false;
			mIsDragging = false;

			mMovingMode = MovingModeTypes.None;
		}


		#region Property

		/// <summary>
		/// ノーマル色の取得/設定
		/// </summary>
		public Color NormalColor
		{
			get
			{
				return(mNormalColor);
			}
			set
			{
				mNormalColor = value;
			}
		}


		/// <summary>
		/// 移動色の取得/設定
		/// </summary>
		public Color MovingColor
		{
			get
			{
				return(mMovingColor);
			}
			set
			{
				mMovingColor = value;
			}
		}


		/// <summary>
		/// 直立時の頂点の取得/設定
		/// </summary>
		public Size SIPSizeNormal
		{
			get
			{
				return(mSIPSizeNormal);
			}
			set
			{
				mSIPSizeNormal = value;
			}
		}


		/// <summary>
		/// 移動時の頂点の取得/設定
		/// </summary>
		public Size SIPSizeMoving
		{
			get
			{
				return(mSIPSizeMoving);
			}
			set
			{
				mSIPSizeMoving = value;
			}
		}


		public ILayoutLocatedItem LocatedItem
		{
			get
			{
				return(mLocatedItem);
			}
		}

		/// <summary>
		/// 対象オブジェクトの取得
		/// </summary>
		public Rectangle TargetRectangle
		{
			// Reads the element's current client rectangle, so it reflects a committed Moved but
			// not the preview in MovingRectangle.
			get
			{
				return(mLocatedItem.ClientRectangle);
			}
		}

		/// <summary>
		/// 移動中オブジェクトの矩形を取得
		/// </summary>
		public Rectangle MovingRectangle
		{
			get
			{
				return(mMovingRectangle);
			}
		}

		/// <summary>
		/// Committed display position of the divider being dragged, read from the table's
		/// ClientColLinePos or ClientRowLinePos at mMovingTableLineIndex. It returns 0 outside a
		/// press or when the press was not on a divider; the cast relies on CursorChange setting
		/// the divider values only for a LayoutItemTable.
		/// </summary>
		public int TargetTableLinePos
		{
			get
			{
				if(mIsDragWaiting == true || mIsDragging == true)
				{
					LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
					switch(mResizeBorder)
					{
						case ResizeBorderTypes.TableColumnWidth:
							return(objLayoutItemTable.ClientColLinePos[mMovingTableLineIndex]);
						case ResizeBorderTypes.TableRowHeight:
							return(objLayoutItemTable.ClientRowLinePos[mMovingTableLineIndex]);
						default:
							break;
					}
				}
				return(0);
			}
		}
		
		/// <summary>
		/// Preview position of the dragged divider, under the same conditions as
		/// TargetTableLinePos; the two differ by the clamped drag offset, so a host can compare
		/// them to see how far the line has moved.
		/// </summary>
		public int MovingTableLinePos
		{
			get
			{
				if(mIsDragWaiting == true || mIsDragging == true)
				{
					switch(mResizeBorder)
					{
						case ResizeBorderTypes.TableColumnWidth:
						case ResizeBorderTypes.TableRowHeight:
							return(mMovingTableLinePos);
						default:
							break;
					}
				}
				return(0);
			}
		}

		/// <summary>
		/// Returns the stored range only in cell selection mode; otherwise all four indexes are -1,
		/// so both Selected count properties give 0.
		/// </summary>
		public SelectingTableCellRange SelectingTableCell
		{
			get
			{
				SelectingTableCellRange result;

				if(mMovingMode == MovingModeTypes.TableCellSelect)
				{
					result = mSelectingTableCell;
				}
				else
				{
					result.StartRowIndex = -1;
					result.EndRowIndex = -1;
					result.StartColIndex = -1;
					result.EndColIndex = -1;
				}

				return(result);
			}
		}

		/// <summary>
		/// モードを取得・設定する。
		/// </summary>
		public MovingModeTypes MovingMode
		{
			get
			{
				return(mMovingMode);
			}
			// Setting the mode from outside, for example to None, drops a kept cell selection from
			// SelectingTableCell and Draw without touching the stored indexes.
			set
			{
				mMovingMode = value;
			}
		}

		/// <summary>
		/// SIPを含む本体矩形の取得
		/// </summary>
		public Rectangle NormalBounds
		{
			// Element rectangle grown by one handle size on each side so that the handles, which
			// sit outside the element, are included. A client rectangle at (10,20) sized 100 by 50
			// with 6 by 6 handles gives (4,14) sized 112 by 62. Every mouse and key handler tests
			// the pointer against it.
			get
			{
				Rectangle r = mLocatedItem.ClientRectangle;
				return new Rectangle(r.X - mSIPSizeNormal.Width, r.Y - mSIPSizeNormal.Height, r.Width + mSIPSizeNormal.Width * 2, r.Height + mSIPSizeNormal.Height * 2);
			}
		}

		/// <summary>
		/// 既存オブジェクトの取得
		/// </summary>
		public bool IsMouseDownExisting
		{
			get
			{
				return(mIsMouseDownExisting);
			}
		}

		/// <summary>
		/// ドラグ待ち状態の取得
		/// </summary>
		public bool IsDragWaiting
		{
			get
			{
				return(mIsDragWaiting);
			}
		}

		/// <summary>
		/// 移動中状態の取得
		/// </summary>
		public bool IsDragging
		{
			get
			{
				return(mIsDragging);
			}
		}

		#endregion

		#region Event

		/// <summary>
		/// KeyDownイベントのギミック
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <returns>なし</returns>
		public void KeyDown(object sender, KeyEventArgs e, Point mousePosition, SheetRotationTypes sheetRotation)
		{
			// Refreshes the cursor so that pressing Shift and Ctrl over a table cell shows the
			// cell selection cursor without waiting for a mouse move. It does nothing while the
			// last hit was a handle or a divider, so a key press never changes a handle cursor.
			if(mResizeBorder != ResizeBorderTypes.None) return;
			Control control = sender as Control;
			if(control != null)
			{
				if(this.NormalBounds.Contains(mousePosition) && !mIsDragging)
				{
					// CursorChange also updates mResizeBorder; this is skipped mid-drag so the
					// grabbed part cannot change during a drag.
					control.Cursor = this.CursorChange(mousePosition, sheetRotation);
				}
			}
		}

		/// <summary>
		/// KeyUpイベントのギミック
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <returns>なし</returns>
		public void KeyUp(object sender, KeyEventArgs e, Point mousePosition, SheetRotationTypes sheetRotation)
		{
			// Unlike KeyDown, it refreshes whatever was last hit, so releasing Shift or Ctrl over
			// a cell turns the cursor and the hit result back to a divider or the body.
			Control control = sender as Control;
			if(control != null)
			{
				if(this.NormalBounds.Contains(mousePosition) && !mIsDragging)
				{
					control.Cursor = this.CursorChange(mousePosition, sheetRotation);
				}
			}
		}

		/// <summary>
		/// MouseDownイベントのギミック
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <returns>true=ターゲットになってる false=ターゲットになってなかった</returns>
		public bool MouseDown(object sender, MouseEventArgs e, bool isExisting, SheetRotationTypes sheetRotation)
		{
			// Returns false and changes nothing when the press is outside NormalBounds. Inside, it
			// returns true for any button, but only the left button arms a drag.
			if(!this.NormalBounds.Contains(e.Location))
			{
				return(false);
			}

			if(e.Button == MouseButtons.Left)
			{
				// CursorChange is called here for its side effect as well: it re-hit-tests the
				// press point and stores the result in mResizeBorder, which the switch below and
				// RecordPosition depend on. For any other sender, mResizeBorder keeps the value
				// from the last hover.
				if(sender.GetType().IsSubclassOf(typeof(Control)))
				{
					((Control)sender).Cursor = this.CursorChange(e.Location, sheetRotation);
				}

				// The press starts as waiting rather than dragging (cell selection below is the
				// exception). The preview rectangle is reset to the element so that a Draw before
				// the first move shows the current position.
				mDragStartPoint = e.Location;
				mIsMouseDownExisting = isExisting;
				mIsDragWaiting = true;
				mIsDragging = false;
				mMovingRectangle = mLocatedItem.ClientRectangle;

				LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
				LayoutItem objLayoutItem = mLocatedItem as LayoutItem;
				if(objLayoutItem != null)
				{
					// Tells a LayoutItem that it is being dragged; MouseUp clears the flag.
					objLayoutItem.IsDragging = true;
				}

				switch(mResizeBorder)
				{
					// Finds the grabbed column divider: the first strip containing the press wins,
					// and the index stays -1 if none does. Grabbing a divider also ends any kept
					// cell selection.
					case ResizeBorderTypes.TableColumnWidth:
						if(objLayoutItemTable != null)
						{
							Rectangle[] list = this.GetTableColLineRectangle();
							mMovingTableLineIndex = -1;
							for(int i=0;((i < list.Length) && (mMovingTableLineIndex < 0));i++)
							{
								if(list[i].Contains(e.Location))
								{
									mMovingTableLineIndex = i;
									mMovingTableLinePos = objLayoutItemTable.ClientColLinePos[i];
								}
							}
							if(mMovingMode == MovingModeTypes.TableCellSelect)
							{
								mMovingMode = MovingModeTypes.None;
							}
						}
						break;
					// Same search for a row divider, using the horizontal strips and
					// ClientRowLinePos.
					case ResizeBorderTypes.TableRowHeight:
						if(objLayoutItemTable != null)
						{
							Rectangle[] list = this.GetTableRowLineRectangle();
							mMovingTableLineIndex = -1;
							for(int i=0;((i < list.Length) && (mMovingTableLineIndex < 0));i++)
							{
								if(list[i].Contains(e.Location))
								{
									mMovingTableLineIndex = i;
									mMovingTableLinePos = objLayoutItemTable.ClientRowLinePos[i];
								}
							}
							if(mMovingMode == MovingModeTypes.TableCellSelect)
							{
								mMovingMode = MovingModeTypes.None;
							}
						}
						break;
					// Finds the cell under the press. If a cell selection is already kept, only
					// the End indexes move, so a second Shift+Ctrl press extends the range from
					// the old anchor; otherwise the pressed cell becomes both anchor and end.
					// Example: with anchor (1,0) kept, pressing cell (4,3) selects rows 1 to 4 and
					// columns 0 to 3. Dragging starts at once, without the drag size threshold.
					case ResizeBorderTypes.TableCellSelect:
						if(objLayoutItemTable != null)
						{
							Rectangle[,] CellRect = objLayoutItemTable.ClientCellRectangles;
							bool existTarget = false;
							for(int y=0;y < objLayoutItemTable.RowCount && existTarget == false;y++)
							{
								for(int x=0;x < objLayoutItemTable.ColCount && existTarget == false;x++)
								{
									if(CellRect[y,x].Contains(e.Location))
									{
										existTarget = true;
										if(mMovingMode != MovingModeTypes.TableCellSelect)
										{
											mSelectingTableCell.StartRowIndex = y;
											mSelectingTableCell.StartColIndex = x;
										}
										mSelectingTableCell.EndRowIndex = y;
										mSelectingTableCell.EndColIndex = x;
									}
								}
							}
							// If the press fell in a gap between cells, neither the mode nor the
							// drag flag changes, and any kept range stays as it was.
							if(existTarget == true)
							{
								mIsDragging = true;
								mMovingMode = MovingModeTypes.TableCellSelect;
							}
						}
						break;
					// Pressing a handle or the body ends a kept cell selection.
					default:
						if(mMovingMode == MovingModeTypes.TableCellSelect)
						{
							mMovingMode = MovingModeTypes.None;
						}
						break;
				}
			}
			return(true);
		}

		/// <summary>
		/// MouseUpイベントのギミック
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <returns>ドラグ中だったかどうか？</returns>
		public bool MouseUp(object sender, MouseEventArgs e)
		{
			// Ends the press and reports whether a real drag happened, so the host knows whether
			// to commit the preview with one of the Moved methods; a click that never passed the
			// drag size returns false. It does not test the pointer position.
			mIsMouseDownExisting = false;
			bool isDragging = mIsDragging;
			mIsDragWaiting = false;
			mIsDragging = false;
			LayoutItem objLayoutItem = mLocatedItem as LayoutItem;
			if(objLayoutItem != null)
			{
				objLayoutItem.IsDragging = false;
			}

			// A cell selection survives the release so it stays highlighted and can be extended;
			// every other mode goes back to None, which removes the move or divider preview from
			// Draw.
			if(mMovingMode != MovingModeTypes.TableCellSelect)
			{
				mMovingMode = MovingModeTypes.None;
			}
			return(isDragging);
		}

		/// <summary>
		/// MouseMoveイベントのギミック
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <returns>true=ターゲットになってる false=ターゲットになってなかった</returns>
		public bool MouseMove(object sender, MouseEventArgs e, SheetRotationTypes sheetRotation)
		{
			// Outside NormalBounds it returns false unless a drag is armed, so a drag keeps
			// tracking after the pointer leaves the element.
			if(!this.NormalBounds.Contains(e.Location) && mIsDragWaiting == false)
			{
				return(false);
			}

			// A held left button does something only after a press here armed the drag; otherwise
			// it just returns true.
			if(e.Button == MouseButtons.Left)
			{
				if(mIsDragWaiting == true)
				{
					if(mIsDragging == false)
					{
						// Promotes the press to a drag once either axis passes the system drag
						// size. If DragSize were 4 by 4, a press at (100,100) moved to (102,103)
						// stays waiting, and a move to (104,100) starts the drag.
						Size size = SystemInformation.DragSize;
						if(Math.Abs(e.X-mDragStartPoint.X) >= size.Width ||
							Math.Abs(e.Y-mDragStartPoint.Y) >= size.Height)
						{
							mIsDragging = true;
						}
					}

					if(mIsDragging == true)
					{
						// Offsets are taken from the press point, so each call recomputes the
						// whole preview rather than adding to the last one.
						RecordPosition(this, e);
					}
				}
			}
			else
			{
				// Without the left button this is a hover: the cursor, and with it mResizeBorder,
				// is updated for the next press.
				Control control = sender as Control;
				if(control != null)
				{
					control.Cursor = this.CursorChange(e.Location, sheetRotation);
				}
			}

			return(true);
		}

		#endregion

		#region Method
		/// <summary>
		/// 移動中状態を更新
		/// </summary>
		/// <param name="moveX">横方向の移動距離</param>
		/// <param name="moveY">縦方向の移動距離</param>
		/// <param name="moveWidth">幅の変更量</param>
		/// <param name="moveHeight">高さの変更量</param>
		/// <returns>無し</returns>
		public void Moving(int moveX, int moveY, int moveWidth, int moveHeight)
		{
			// Builds the preview by adding the offsets to the element's current rectangle, then
			// clamps width and height to ClientSizeMin and ClientSizeMax. Clamping pulls the
			// origin back so that the edge opposite the moving one stays put. The upper limit
			// applies only when the minimum does not exceed the maximum. It ends in Move mode so
			// Draw shows the preview.
			Rectangle located = mLocatedItem.ClientRectangle;

			mMovingRectangle.X = located.X + moveX;
			mMovingRectangle.Y = located.Y + moveY;
			mMovingRectangle.Width = located.Width + moveWidth;
			mMovingRectangle.Height = located.Height + moveHeight;

			Size sizeMin = mLocatedItem.ClientSizeMin;
			Size sizeMax = mLocatedItem.ClientSizeMax;

			// Example: element X 100, width 50 (right edge 150), minimum width 20. Dragging the
			// left handle 40 to the right gives X 140 and width 10; X is pulled back to 130 and
			// the width set to 20, keeping the right edge at 150. Dragging the right handle
			// instead leaves X at 100 and sets the width to 20.
			if(mMovingRectangle.Width < sizeMin.Width)
			{
				// 原点＋最小サイズの矩形の右端は元の原点＋元のサイズの矩形の右端を超えない
				if(mMovingRectangle.X > located.X + located.Width - sizeMin.Width)
				{
					mMovingRectangle.X = located.X + located.Width - sizeMin.Width;
				}
				mMovingRectangle.Width = sizeMin.Width;
			}
			else if((sizeMin.Width <= sizeMax.Width) && (sizeMax.Width < mMovingRectangle.Width))
			{
				// 原点＋最大サイズの矩形の左端は元の原点＋元のサイズの矩形の左端を超えない
				if(mMovingRectangle.X < located.X + located.Width - sizeMax.Width)
				{
					// Example: element X 100, width 50, maximum width 80. Dragging the left handle
					// 60 to the left gives X 40 and width 110; X is raised to 70 and the width set
					// to 80, so the right edge stays at 150.
					mMovingRectangle.X = located.X + located.Width - sizeMax.Width;
				}
				mMovingRectangle.Width = sizeMax.Width;
			}

			// Heights follow the same rules on the Y axis, pulling Y back so the bottom edge holds
			// when the top handle takes the height past a limit.
			if(mMovingRectangle.Height < sizeMin.Height)
			{
				// 原点＋最小サイズの矩形の上部は元の原点＋元のサイズの矩形の上部を超えない
				if(mMovingRectangle.Y > located.Y + located.Height - sizeMin.Height)
				{
					mMovingRectangle.Y = located.Y + located.Height - sizeMin.Height;
				}
				mMovingRectangle.Height = sizeMin.Height;
			}
			else if((sizeMin.Height <= sizeMax.Height) && (sizeMax.Height < mMovingRectangle.Height))
			{
				// 原点＋最大サイズの矩形の下部は元の原点＋元のサイズの矩形の下部を超えない
				if(mMovingRectangle.Y < located.Y + located.Height - sizeMax.Height)
				{
					mMovingRectangle.Y = located.Y + located.Height - sizeMax.Height;
				}
				mMovingRectangle.Height = sizeMax.Height;
			}
			
			mMovingMode = MovingModeTypes.Move;
		}

		/// <summary>
		/// Commits a move or resize: it recomputes the preview from the offsets given, writes it to
		/// the element's ClientRectangle and leaves Move mode. The offsets are measured against the
		/// element's rectangle as it was before this call, because Moving adds them to it.
		/// </summary>
		public void Moved(int nMoveX, int nMoveY, int nMoveWidth, int nMoveHeight)
		{
			this.Moving(nMoveX, nMoveY, nMoveWidth, nMoveHeight);
			mLocatedItem.ClientRectangle = mMovingRectangle;
			mMovingMode = MovingModeTypes.None;
		}

		/// <summary>
		/// Computes the allowed range for the dragged column divider and moves its preview within
		/// it. The range starts at the table's left edge in printer dots plus half the frame line
		/// width, the widths of all columns before the divider's index and that column's minimum
		/// width, and spans up to its maximum. It is then rotated and converted to display
		/// coordinates.
		/// </summary>
		public void MovingTableColWidth(int moveX, int moveY)
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			if(objLayoutItemTable == null) return;

			int MinWidth = objLayoutItemTable.GetColWidthDotMin(mMovingTableLineIndex);
			int MaxWidth = objLayoutItemTable.GetColWidthDotMax(mMovingTableLineIndex);
			int[] ColWidthDot = objLayoutItemTable.ColWidthDot;
			int nPosDot = objLayoutItemTable.FrameLineWidthDot / 2;
			// Example: frame line width 2, column widths 30 and 40, and limits 10 to 60 for column
			// 1: divider 1 may sit between XDot+41 and XDot+91 dots, since 1+30+10 = 41 and the
			// span is 60-10 = 50.
			for(int loop=0;loop < mMovingTableLineIndex;loop++)
			{			
				nPosDot += ColWidthDot[loop];
			}
			int[] ClientColLinePos = objLayoutItemTable.ClientColLinePos;
			Rectangle r = new Rectangle(objLayoutItemTable.XDot + nPosDot + MinWidth, objLayoutItemTable.YDot, MaxWidth - MinWidth, objLayoutItemTable.HeightDot);
			r = objLayoutItemTable.GetRotatedRectangle(r);
			r = objLayoutItemTable.LayoutFinder.PrinterToDisplay(r);
			// Columns run along X at 0 and 180 degrees and along Y at 90 and 270, so only the
			// offset on that axis is used; the result is the committed line position plus the
			// offset, clamped into the range.
			switch(objLayoutItemTable.Rotation)
			{
				case RotationTypes.Rotation0:
				case RotationTypes.Rotation180:
					mMovingTableLinePos = ClientColLinePos[mMovingTableLineIndex] + moveX;
					mMovingTableLinePos = Math.Min(mMovingTableLinePos, r.Right);
					mMovingTableLinePos = Math.Max(mMovingTableLinePos, r.Left);
					break;
				default:
					mMovingTableLinePos = ClientColLinePos[mMovingTableLineIndex] + moveY;
					mMovingTableLinePos = Math.Min(mMovingTableLinePos, r.Bottom);
					mMovingTableLinePos = Math.Max(mMovingTableLinePos, r.Top);
					break;
			}
			mMovingMode = MovingModeTypes.TableColWidthChange;
		}

		/// <summary>
		/// Commits a column divider drag. The single offset is placed on the axis the columns run
		/// along for the table's rotation, the preview is recomputed with the same clamping, and
		/// the clamped position is written into the position array, which is assigned back through
		/// the ClientColLinePos property so the change goes through its setter.
		/// </summary>
		public void MovedTableColWidth(int move)
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			if(objLayoutItemTable == null) return;

			int moveX;
			int moveY;

			switch(objLayoutItemTable.Rotation)
			{
				case RotationTypes.Rotation0:
				case RotationTypes.Rotation180:
					moveX = move;
					moveY = 0;
					break;
				default:
					moveX = 0;
					moveY = move;
					break;
			}
			this.MovingTableColWidth(moveX, moveY);
			int[] ClientColLinePos = objLayoutItemTable.ClientColLinePos;
			ClientColLinePos[mMovingTableLineIndex] = mMovingTableLinePos;
			objLayoutItemTable.ClientColLinePos = ClientColLinePos;
			mMovingMode = MovingModeTypes.None;
		}

		/// <summary>
		/// Row counterpart of MovingTableColWidth: the allowed band starts after the rows before
		/// the divider plus that row's minimum height and spans to its maximum. Rows run along Y at
		/// 0 and 180 degrees and along X at 90 and 270.
		/// </summary>
		public void MovingTableRowHeight(int moveX, int moveY)
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			if(objLayoutItemTable == null) return;

			int MinHeight = objLayoutItemTable.GetRowHeightDotMin(mMovingTableLineIndex);
			int MaxHeight = objLayoutItemTable.GetRowHeightDotMax(mMovingTableLineIndex);
			int[] RowHeightDot = objLayoutItemTable.RowHeightDot;
			int nPosDot = objLayoutItemTable.FrameLineWidthDot / 2;
			for(int loop=0;loop < mMovingTableLineIndex;loop++)
			{			
				nPosDot += RowHeightDot[loop];
			}
			int[] ClientRowLinePos = objLayoutItemTable.ClientRowLinePos;
			Rectangle r = new Rectangle(objLayoutItemTable.XDot, objLayoutItemTable.YDot + nPosDot + MinHeight, objLayoutItemTable.WidthDot, MaxHeight - MinHeight);
			r = objLayoutItemTable.GetRotatedRectangle(r);
			r = objLayoutItemTable.LayoutFinder.PrinterToDisplay(r);
			switch(objLayoutItemTable.Rotation)
			{
				case RotationTypes.Rotation0:
				case RotationTypes.Rotation180:
					mMovingTableLinePos = ClientRowLinePos[mMovingTableLineIndex] + moveY;
					mMovingTableLinePos = Math.Min(mMovingTableLinePos, r.Bottom);
					mMovingTableLinePos = Math.Max(mMovingTableLinePos, r.Top);
					break;
				default:
					mMovingTableLinePos = ClientRowLinePos[mMovingTableLineIndex] + moveX;
					mMovingTableLinePos = Math.Min(mMovingTableLinePos, r.Right);
					mMovingTableLinePos = Math.Max(mMovingTableLinePos, r.Left);
				break;
			}
			mMovingMode = MovingModeTypes.TableRowHeightChange;
		}

		/// <summary>
		/// Commits a row divider drag the same way, with the offset on Y at 0 and 180 degrees and
		/// on X otherwise.
		/// </summary>
		public void MovedTableRowHeight(int move)
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			if(objLayoutItemTable == null) return;

			int moveX;
			int moveY;

			switch(objLayoutItemTable.Rotation)
			{
				case RotationTypes.Rotation0:
				case RotationTypes.Rotation180:
					moveX = 0;
					moveY = move;
					break;
				default:
					moveX = move;
					moveY = 0;
					break;
			}
			this.MovingTableRowHeight(moveX, moveY);
			int[] ClientRowLinePos = objLayoutItemTable.ClientRowLinePos;
			ClientRowLinePos[mMovingTableLineIndex] = mMovingTableLinePos;
			objLayoutItemTable.ClientRowLinePos = ClientRowLinePos;
			mMovingMode = MovingModeTypes.None;
		}

		/// <summary>
		/// Moves the End of the cell range to the row and column at the pointer and leaves the
		/// anchor alone. Rows are found by probing column 0's cells, and columns by probing row 0's
		/// cells, along the screen axis each runs on after rotation. A point beyond the table snaps
		/// to the first or last row or column on that side; a point inside but on no cell leaves
		/// that index unchanged. A shared edge goes to the lower index because the search stops at
		/// the first match.
		/// </summary>
		public void MovingTableCellSelect(int nPosX, int nPosY)
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			if(objLayoutItemTable == null) return;

			Rectangle[,] CellRect = objLayoutItemTable.ClientCellRectangles;

			switch(objLayoutItemTable.Rotation)
			{
				// Unrotated, rows go down by Y and columns go right by X, with row 0 and column 0
				// at the top left.
				case RotationTypes.Rotation0:
					if(nPosY < CellRect[0,0].Top)
					{
						mSelectingTableCell.EndRowIndex = 0;
					}
					else if(CellRect[objLayoutItemTable.RowCount - 1, 0].Bottom < nPosY)
					{
						mSelectingTableCell.EndRowIndex = objLayoutItemTable.RowCount - 1;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.RowCount && existTarget == false;i++)
						{
							if(CellRect[i, 0].Top <= nPosY &&  nPosY <= CellRect[i, 0].Bottom)
							{
								mSelectingTableCell.EndRowIndex = i;
								existTarget = true;
							}
						}
					}
			
					if(nPosX < CellRect[0,0].Left)
					{
						mSelectingTableCell.EndColIndex = 0;
					}
					else if(CellRect[0, objLayoutItemTable.ColCount - 1].Right < nPosX)
					{
						mSelectingTableCell.EndColIndex = objLayoutItemTable.ColCount - 1;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.ColCount && existTarget == false;i++)
						{
							if(CellRect[0, i].Left <= nPosX &&  nPosX <= CellRect[0, i].Right)
							{
								mSelectingTableCell.EndColIndex = i;
								existTarget = true;
							}
						}
					}
					break;
				// At 90 degrees rows run left to right along X and columns run upward, so a point
				// above the table picks the last column and a point below it picks column 0.
				case RotationTypes.Rotation90:
					if(nPosX < CellRect[0,0].Left)
					{
						mSelectingTableCell.EndRowIndex = 0;
					}
					else if(CellRect[objLayoutItemTable.RowCount - 1, 0].Right < nPosX)
					{
						mSelectingTableCell.EndRowIndex = objLayoutItemTable.RowCount - 1;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.RowCount && existTarget == false;i++)
						{
							if(CellRect[i, 0].Left <= nPosX &&  nPosX <= CellRect[i, 0].Right)
							{
								mSelectingTableCell.EndRowIndex = i;
								existTarget = true;
							}
						}
					}
			
					if(nPosY < CellRect[0, objLayoutItemTable.ColCount - 1].Top)
					{
						mSelectingTableCell.EndColIndex = objLayoutItemTable.ColCount - 1;
					}
					else if(CellRect[0, 0].Bottom < nPosY)
					{
						mSelectingTableCell.EndColIndex = 0;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.ColCount && existTarget == false;i++)
						{
							if(CellRect[0, i].Top <= nPosY &&  nPosY <= CellRect[0, i].Bottom)
							{
								mSelectingTableCell.EndColIndex = i;
								existTarget = true;
							}
						}
					}
					break;
				// At 180 degrees both orders are reversed: the last row is at the top and the last
				// column at the left.
				case RotationTypes.Rotation180:
					if(nPosY < CellRect[objLayoutItemTable.RowCount - 1, 0].Top)
					{
						mSelectingTableCell.EndRowIndex = objLayoutItemTable.RowCount - 1;
					}
					else if(CellRect[0, 0].Bottom < nPosY)
					{
						mSelectingTableCell.EndRowIndex = 0;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.RowCount && existTarget == false;i++)
						{
							if(CellRect[i, 0].Top <= nPosY &&  nPosY <= CellRect[i, 0].Bottom)
							{
								mSelectingTableCell.EndRowIndex = i;
								existTarget = true;
							}
						}
					}
			
					if(nPosX < CellRect[0, objLayoutItemTable.ColCount - 1].Left)
					{
						mSelectingTableCell.EndColIndex = objLayoutItemTable.ColCount - 1;
					}
					else if(CellRect[0, 0].Right < nPosX)
					{
						mSelectingTableCell.EndColIndex = 0;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.ColCount && existTarget == false;i++)
						{
							if(CellRect[0, i].Left <= nPosX &&  nPosX <= CellRect[0, i].Right)
							{
								mSelectingTableCell.EndColIndex = i;
								existTarget = true;
							}
						}
					}
					break;
				// At 270 degrees rows run right to left along X, with the last row leftmost, and
				// columns run down along Y from column 0.
				case RotationTypes.Rotation270:
					if(nPosX < CellRect[objLayoutItemTable.RowCount - 1, 0].Left)
					{
						mSelectingTableCell.EndRowIndex = objLayoutItemTable.RowCount - 1;
					}
					else if(CellRect[0, 0].Right < nPosX)
					{
						mSelectingTableCell.EndRowIndex = 0;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.RowCount && existTarget == false;i++)
						{
							if(CellRect[i, 0].Left <= nPosX &&  nPosX <= CellRect[i, 0].Right)
							{
								mSelectingTableCell.EndRowIndex = i;
								existTarget = true;
							}
						}
					}
			
					if(nPosY < CellRect[0,0].Top)
					{
						mSelectingTableCell.EndColIndex = 0;
					}
					else if(CellRect[0, objLayoutItemTable.ColCount - 1].Bottom < nPosY)
					{
						mSelectingTableCell.EndColIndex = objLayoutItemTable.ColCount - 1;
					}
					else
					{
						bool existTarget = false;
						for(int i=0;i < objLayoutItemTable.ColCount && existTarget == false;i++)
						{
							if(CellRect[0, i].Top <= nPosY &&  nPosY <= CellRect[0, i].Bottom)
							{
								mSelectingTableCell.EndColIndex = i;
								existTarget = true;
							}
						}
					}
					break;
			}
			// Any other rotation value leaves the range unchanged but still sets the mode.
			mMovingMode = MovingModeTypes.TableCellSelect;
		}

		/// <summary>
		/// マウスによる移動位置の検出
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RecordPosition(object sender, MouseEventArgs e)
		{
			// Turns the offset from the press point into a preview. Divider and cell drags go to
			// their own methods and return; for handles and the body it derives four values for
			// Moving: the origin shift on X and Y, and the change in width and height.
			switch(mResizeBorder)
			{
				case ResizeBorderTypes.TableColumnWidth:
					this.MovingTableColWidth(e.X - mDragStartPoint.X, e.Y - mDragStartPoint.Y);
					return;
				case ResizeBorderTypes.TableRowHeight:
					this.MovingTableRowHeight(e.X - mDragStartPoint.X, e.Y - mDragStartPoint.Y);
					return;
				case ResizeBorderTypes.TableCellSelect:
					this.MovingTableCellSelect(e.X, e.Y);
					return;
			}

			// Left-side handles and the body shift the origin by the pointer offset; right-side
			// handles, Top and Bottom keep X fixed.
			int lMoveX;
			switch(mResizeBorder)
			{
				case ResizeBorderTypes.TopLeft:
				case ResizeBorderTypes.BottomLeft:
				case ResizeBorderTypes.Left:
					lMoveX = e.X - mDragStartPoint.X;
					break;
				case ResizeBorderTypes.TopRight:
				case ResizeBorderTypes.BottomRight:
				case ResizeBorderTypes.Right:
					lMoveX = 0;
					break;
				case ResizeBorderTypes.None:
					lMoveX = e.X - mDragStartPoint.X;
					break;
				default:
					lMoveX = 0;
					break;
			}

			int lMoveY;
			switch(mResizeBorder)
			{
				case ResizeBorderTypes.TopLeft:
				case ResizeBorderTypes.TopRight:
				case ResizeBorderTypes.Top:
					lMoveY = e.Y - mDragStartPoint.Y;
					break;
				case ResizeBorderTypes.BottomLeft:
				case ResizeBorderTypes.BottomRight:
				case ResizeBorderTypes.Bottom:
					lMoveY = 0;
					break;
				case ResizeBorderTypes.None:
					lMoveY = e.Y - mDragStartPoint.Y;
					break;
				default:
					lMoveY = 0;
					break;
			}

			// A left-side handle shrinks the width by the amount X moved, so the right edge stays
			// fixed, while a right-side handle grows it by the offset; the body changes no size.
			// Example: dragging TopLeft from (100,100) to (90,120) gives X -10, Y +20, width +10
			// and height -20.
			int lMoveWidth;
			switch(mResizeBorder)
			{
				case ResizeBorderTypes.TopLeft:
				case ResizeBorderTypes.BottomLeft:
				case ResizeBorderTypes.Left:
					lMoveWidth = mDragStartPoint.X - e.X;
					break;
				case ResizeBorderTypes.TopRight:
				case ResizeBorderTypes.BottomRight:
				case ResizeBorderTypes.Right:
					lMoveWidth = e.X - mDragStartPoint.X;
					break;
				default:
					lMoveWidth = 0;
					break;
			}
			
			int lMoveHeight;
			switch(mResizeBorder)
			{
				case ResizeBorderTypes.TopLeft:
				case ResizeBorderTypes.TopRight:
				case ResizeBorderTypes.Top:
					lMoveHeight = mDragStartPoint.Y - e.Y;
					break;
				case ResizeBorderTypes.BottomLeft:
				case ResizeBorderTypes.BottomRight:
				case ResizeBorderTypes.Bottom:
					lMoveHeight = e.Y - mDragStartPoint.Y;
					break;
				default:
					lMoveHeight = 0;
					break;
			}

			// Each component smaller than the system drag size on its axis is dropped, so a drag
			// that is mostly horizontal does not nudge the element vertically. With a drag size of
			// 4, an offset of (25,3) moves the element only along X.
			Size siz = SystemInformation.DragSize;
			if(Math.Abs(lMoveX) < siz.Width)
				lMoveX = 0;
			if(Math.Abs(lMoveY) < siz.Height)
				lMoveY = 0;
			if(Math.Abs(lMoveWidth) < siz.Width)
				lMoveWidth = 0;
			if(Math.Abs(lMoveHeight) < siz.Height)
				lMoveHeight = 0;

			// An element with both IsEnabledX and IsEnabledY false gets all four values zeroed,
			// but the check runs only when there is an origin shift; a drag on Right, Bottom or
			// BottomRight has none and still resizes.
			if(lMoveX != 0 || lMoveY != 0)
			{
				LayoutItem item = this.LocatedItem as LayoutItem;
				if(item != null)
				{
					if(item.IsEnabledX == false && item.IsEnabledY == false)
					{
						lMoveX = 0;
						lMoveY = 0;
						lMoveWidth = 0;
						lMoveHeight = 0;
					}
				}
			}

			// Moving is called even when every value is zero, which leaves the preview equal to
			// the element and the mode at Move.
			this.Moving(lMoveX, lMoveY, lMoveWidth, lMoveHeight);
		}

		/// <summary>
		/// マウスポインタの交換
		/// </summary>
		/// <param name="point">マウスポインタの位置座標</param>
		/// <returns>交換するマウスポインタの形状</returns>
		protected Cursor CursorChange(Point point, SheetRotationTypes sheetRotation)
		{
			// Hit-tests the point against the four corner handles, then the four edge handles,
			// then the body, returns the matching cursor and records the hit in mResizeBorder. A
			// point outside NormalBounds gets the arrow cursor and leaves mResizeBorder unchanged.
			// In the hit-test handle list a LayoutItemLine has no corner handles, so a line can be
			// grabbed only at its edge handles or its body.
			Rectangle[] list = this.GetNormalSipRectangles(false);
			Cursor cur = Cursors.Arrow;
			if(list[(int)ResizeBorderTypes.TopLeft].Contains(point))
			{
				// On a sheet turned 90 or 270 degrees the screen axes are swapped relative to the
				// element, so the two diagonal cursors swap and the north-south and west-east
				// cursors swap; at 0 and 180 degrees the unrotated cursors are kept.
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNWSE;
						break;
					default:
						cur = Cursors.SizeNESW;
						break;
				}
				mResizeBorder = ResizeBorderTypes.TopLeft;
			}
			else if(list[(int)ResizeBorderTypes.TopRight].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNESW;
						break;
					default:
						cur = Cursors.SizeNWSE;
						break;
				}
				mResizeBorder = ResizeBorderTypes.TopRight;
			}
			else if(list[(int)ResizeBorderTypes.BottomLeft].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNESW;
						break;
					default:
						cur = Cursors.SizeNWSE;
						break;
				}
				mResizeBorder = ResizeBorderTypes.BottomLeft;
			}
			else if(list[(int)ResizeBorderTypes.BottomRight].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNWSE;
						break;
					default:
						cur = Cursors.SizeNESW;
						break;
				}
				mResizeBorder = ResizeBorderTypes.BottomRight;
			}
			else if(list[(int)ResizeBorderTypes.Top].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNS;
						break;
					default:
						cur = Cursors.SizeWE;
						break;
				}
				mResizeBorder = ResizeBorderTypes.Top;
			}
			else if(list[(int)ResizeBorderTypes.Bottom].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeNS;
						break;
					default:
						cur = Cursors.SizeWE;
						break;
				}
				mResizeBorder = ResizeBorderTypes.Bottom;
			}
			else if(list[(int)ResizeBorderTypes.Left].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeWE;
						break;
					default:
						cur = Cursors.SizeNS;
						break;
				}
				mResizeBorder = ResizeBorderTypes.Left;
			}
			else if(list[(int)ResizeBorderTypes.Right].Contains(point))
			{
				switch(sheetRotation)
				{
					case SheetRotationTypes.Rotation0:
					case SheetRotationTypes.Rotation180:
						cur = Cursors.SizeWE;
						break;
					default:
						cur = Cursors.SizeNS;
						break;
				}
				mResizeBorder = ResizeBorderTypes.Right;
			}
			else if(NormalBounds.Contains(point))
			{
				// Inside the body of a table the order of checks is a cell while Shift and Ctrl
				// are both held, then a column divider strip, then a row divider strip; anything
				// else, and any element that is not a table, falls back to moving the whole
				// element.
				bool existCursor = false;

				LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
				if(objLayoutItemTable != null)
				{
					if(existCursor == false && (Control.ModifierKeys & Keys.Shift) == Keys.Shift && (Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						Rectangle[,] CellRect = objLayoutItemTable.ClientCellRectangles;
						for(int y=0;y < objLayoutItemTable.RowCount && existCursor == false;y++)
						{
							for(int x=0;x < objLayoutItemTable.ColCount && existCursor == false;x++)
							{
								if(CellRect[y,x].Contains(point))
								{
									cur = Cursors.UpArrow;
									mResizeBorder = ResizeBorderTypes.TableCellSelect;
									existCursor = true;
								}
							}
						}
					}

					if(existCursor == false)
					{
						Rectangle[] list2 = this.GetTableColLineRectangle();
						for(int i=0;(i < list2.Length) && (existCursor == false);i++)
						{
							if(list2[i].Contains(point))
							{
								// The split cursor follows the divider's screen orientation: a
								// column divider is vertical at table rotation 0 or 180, and a
								// sheet at 90 or 270 degrees swaps it again. A column divider on a
								// table at 90 degrees on a sheet at 90 degrees therefore shows
								// VSplit.
								switch(objLayoutItemTable.Rotation)
								{
									case RotationTypes.Rotation0:
									case RotationTypes.Rotation180:
										cur = Cursors.VSplit;
										break;
									default:
										cur = Cursors.HSplit;
										break;
								}
								switch(sheetRotation)
								{
									case SheetRotationTypes.Rotation90:
									case SheetRotationTypes.Rotation270:
										if(cur == Cursors.VSplit)
										{
											cur = Cursors.HSplit;
										}
										else if(cur == Cursors.HSplit)
										{
											cur = Cursors.VSplit;
										}
										break;
								}
								mResizeBorder = ResizeBorderTypes.TableColumnWidth;
								existCursor = true;
							}
						}
					}

					if(existCursor == false)
					{
						Rectangle[] list2 = this.GetTableRowLineRectangle();
						for(int i=0;(i < list2.Length) && (existCursor == false);i++)
						{
							if(list2[i].Contains(point))
							{
								// Row dividers use the opposite cursors, with the same swap on a
								// sheet at 90 or 270 degrees.
								switch(objLayoutItemTable.Rotation)
								{
									case RotationTypes.Rotation0:
									case RotationTypes.Rotation180:
										cur = Cursors.HSplit;
										break;
									default:
										cur = Cursors.VSplit;
										break;
								}
								switch(sheetRotation)
								{
									case SheetRotationTypes.Rotation90:
									case SheetRotationTypes.Rotation270:
										if(cur == Cursors.VSplit)
										{
											cur = Cursors.HSplit;
										}
										else if(cur == Cursors.HSplit)
										{
											cur = Cursors.VSplit;
										}
										break;
								}
								mResizeBorder = ResizeBorderTypes.TableRowHeight;
								existCursor = true;
							}
						}
					}
				}

				if(existCursor == false)
				{
					cur = Cursors.SizeAll;
					mResizeBorder = ResizeBorderTypes.None;
				}
			}
			return(cur);
		}

		/// <summary>
		/// Paints in layers: first the preview for the current mode, then the frame band around the
		/// element in the normal colour, then the handles with the base-point handle in green, and
		/// finally the relation lines between labels. Frame and handles come from the element's
		/// committed rectangle, so during a move both the old position and the preview are visible.
		/// </summary>
		public void Draw(Graphics g)
		{
			switch(this.mMovingMode)
			{
				case MovingModeTypes.Move:
					using(Brush movingBrush = new SolidBrush(mMovingColor))
					{
						// The move preview is four thin bands inside mMovingRectangle, filled
						// rather than outlined.
						Rectangle[] list = this.BuildFrame(true);
						g.FillRectangles(movingBrush, list);
					}
					break;
				// A divider preview is a single line across the whole table at
				// mMovingTableLinePos, vertical or horizontal by the table's rotation, drawn with
				// the preview thickness for that direction.
				case MovingModeTypes.TableColWidthChange:
					{
						LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
						if(objLayoutItemTable != null)
						{
							Rectangle r = objLayoutItemTable.ClientRectangle;
							switch(objLayoutItemTable.Rotation)
							{
								case RotationTypes.Rotation0:
								case RotationTypes.Rotation180:
									using(Pen movingPen = new Pen(mMovingColor, mSIPSizeMoving.Width))
									{
										g.DrawLine(movingPen, mMovingTableLinePos, r.Y, mMovingTableLinePos, r.Bottom);
									}
									break;
								default:
									using(Pen movingPen = new Pen(mMovingColor, mSIPSizeMoving.Height))
									{
										g.DrawLine(movingPen, r.X, mMovingTableLinePos, r.Right, mMovingTableLinePos);
									}
									break;
							}
						}
					}
					break;
				case MovingModeTypes.TableRowHeightChange:
					{
						LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
						if(objLayoutItemTable != null)
						{
							Rectangle r = objLayoutItemTable.ClientRectangle;
							switch(objLayoutItemTable.Rotation)
							{
								case RotationTypes.Rotation0:
								case RotationTypes.Rotation180:
									using(Pen movingPen = new Pen(mMovingColor, mSIPSizeMoving.Height))
									{
										g.DrawLine(movingPen, r.X, mMovingTableLinePos, r.Right, mMovingTableLinePos);
									}
									break;
								default:
									using(Pen movingPen = new Pen(mMovingColor, mSIPSizeMoving.Width))
									{
										g.DrawLine(movingPen, mMovingTableLinePos, r.Y, mMovingTableLinePos, r.Bottom);
									}
									break;
							}
						}
					}
					break;
				case MovingModeTypes.TableCellSelect:
					{
						LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
						if(objLayoutItemTable != null)
						{
							// Cells are filled with the preview colour at alpha 128 so their
							// content stays visible.
							using(Brush movingBrush = new SolidBrush(Color.FromArgb(128, mMovingColor)))
							{
								int rowCount = objLayoutItemTable.RowCount;
								int colCount = objLayoutItemTable.ColCount;
								// Indexes past the table's current size are cut back to the last
								// row or column and written back, so a range kept from before the
								// table shrank still draws without going out of bounds.
								if(mSelectingTableCell.StartRowIndex >= rowCount)
									mSelectingTableCell.StartRowIndex = rowCount - 1;
								if(mSelectingTableCell.EndRowIndex >= rowCount)
									mSelectingTableCell.EndRowIndex = rowCount - 1;
								if(mSelectingTableCell.StartColIndex >= colCount)
									mSelectingTableCell.StartColIndex = colCount - 1;
								if(mSelectingTableCell.EndColIndex >= colCount)
									mSelectingTableCell.EndColIndex = colCount - 1;

								Rectangle[,] CellRect = objLayoutItemTable.ClientCellRectangles;
								// The loops run over the ordered bounds, so an anchor below or to
								// the right of the end draws the same block.
								for(int y=mSelectingTableCell.SelectedRowStartIndex;y <= mSelectingTableCell.SelectedRowEndIndex;y++)
								{
									for(int x=mSelectingTableCell.SelectedColStartIndex;x <= mSelectingTableCell.SelectedColEndIndex;x++)
									{
										// Each cell starts as its full rectangle; for a cell at a
										// corner of the table, the part outside the rounded corner
										// is removed below.
										Region rgn = new Region(CellRect[y,x]);

										Rectangle rectExclude = new Rectangle();
										Rectangle rectSource= new Rectangle();
										float startAngle = 0F;
										float sweepAngle = 0F;
										CornerTypes corner = CornerTypes.Center;

										// Maps the cell's grid corner to its screen corner for the
										// table rotation; at 90 degrees, for example, cell [0,0]
										// is drawn at the bottom left and the last cell of row 0
										// at the top left.
										switch(objLayoutItemTable.Rotation)
										{
											case RotationTypes.Rotation0:
												if(y == 0 && x == 0)
												{
													corner = CornerTypes.LeftTop;
												}
												else if(y == 0 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.RightTop;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == 0)
												{
													corner = CornerTypes.LeftBottom;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.RightBottom;
												}
												break;
											case RotationTypes.Rotation90:
												if(y == 0 && x == 0)
												{
													corner = CornerTypes.LeftBottom;
												}
												else if(y == 0 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.LeftTop;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == 0)
												{
													corner = CornerTypes.RightBottom;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.RightTop;
												}
												break;
											case RotationTypes.Rotation180:
												if(y == 0 && x == 0)
												{
													corner = CornerTypes.RightBottom;
												}
												else if(y == 0 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.LeftBottom;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == 0)
												{
													corner = CornerTypes.RightTop;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.LeftTop;
												}
												break;
											case RotationTypes.Rotation270:
												if(y == 0 && x == 0)
												{
													corner = CornerTypes.RightTop;
												}
												else if(y == 0 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.RightBottom;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == 0)
												{
													corner = CornerTypes.LeftTop;
												}
												else if(y == objLayoutItemTable.RowCount - 1 && x == objLayoutItemTable.ColCount - 1)
												{
													corner = CornerTypes.LeftBottom;
												}
												break;
										}
										// The excluded area is the quarter of the table's corner
										// circle bounds lying in the cell's corner, moved if
										// needed to line up with the cell's own corner. The pie
										// covers the matching quarter of the circle, with GDI+
										// angles measured clockwise from the positive X axis: 180
										// plus 90 is the top left, 0 minus 90 the top right, 90
										// plus 90 the bottom left and 0 plus 90 the bottom right.
										switch(corner)
										{
											case CornerTypes.LeftTop:
												rectSource = objLayoutItemTable.ClientCornerCircleLeftTop;
												rectExclude.X = rectSource.X;
												rectExclude.Y = rectSource.Y;
												rectExclude.Width = rectSource.Width / 2;
												rectExclude.Height = rectSource.Height / 2;
												if(rectExclude.X != CellRect[y,x].X)
												{
													rectExclude.X = CellRect[y,x].X;
												}
												if(rectExclude.Y != CellRect[y,x].Y)
												{
													rectExclude.Y = CellRect[y,x].Y;
												}
												startAngle = 180F;
												sweepAngle = 90F;
												break;
											case CornerTypes.RightTop:
												rectSource = objLayoutItemTable.ClientCornerCircleRightTop;
												rectExclude.X = rectSource.X + rectSource.Width / 2;
												rectExclude.Y = rectSource.Y;
												rectExclude.Width = rectSource.Width / 2;
												rectExclude.Height = rectSource.Height / 2;
												if(rectExclude.Right != CellRect[y,x].Right)
												{
													rectExclude.X += (CellRect[y,x].Right - rectExclude.Right);
												}
												if(rectExclude.Y != CellRect[y,x].Y)
												{
													rectExclude.Y = CellRect[y,x].Y;
												}
												startAngle = 0F;
												sweepAngle = -90F;
												break;
											case CornerTypes.LeftBottom:
												rectSource= objLayoutItemTable.ClientCornerCircleLeftBottom;
												rectExclude.X = rectSource.X;
												rectExclude.Y = rectSource.Y + rectSource.Height / 2;
												rectExclude.Width = rectSource.Width / 2;
												rectExclude.Height = rectSource.Height / 2;
												if(rectExclude.X != CellRect[y,x].X)
												{
													rectExclude.X = CellRect[y,x].X;
												}
												if(rectExclude.Bottom != CellRect[y,x].Bottom)
												{
													rectExclude.Y += (CellRect[y,x].Bottom - rectExclude.Bottom);
												}
												startAngle = 90F;
												sweepAngle = 90F;
												break;
											case CornerTypes.RightBottom:
												rectSource= objLayoutItemTable.ClientCornerCircleRightBottom;
												rectExclude.X = rectSource.X + rectSource.Width / 2;
												rectExclude.Y = rectSource.Y + rectSource.Height / 2;
												rectExclude.Width = rectSource.Width / 2;
												rectExclude.Height = rectSource.Height / 2;
												if(rectExclude.Right != CellRect[y,x].Right)
												{
													rectExclude.X += (CellRect[y,x].Right - rectExclude.Right);
												}
												if(rectExclude.Bottom != CellRect[y,x].Bottom)
												{
													rectExclude.Y += (CellRect[y,x].Bottom - rectExclude.Bottom);
												}
												startAngle = 0F;
												sweepAngle = 90F;
												break;
										}
										
										// A zero-sized quarter, as for an inner cell or a table
										// without rounded corners, skips the cut. Otherwise the
										// pie is removed from the quarter rectangle, leaving the
										// small area outside the arc, and that area is removed
										// from the cell, so the fill follows the curve.
										if(rectExclude.Width > 0 && rectExclude.Height > 0)
										{
											Region rgnExclude = new Region(rectExclude);
											System.Drawing.Drawing2D.GraphicsPath myPath = new System.Drawing.Drawing2D.GraphicsPath();
											myPath.AddPie(rectSource, startAngle, sweepAngle);
											rgnExclude.Exclude(myPath);
											rgn.Exclude(rgnExclude);
										}
										g.FillRegion(movingBrush, rgn);
									}
								}
							}
						}
					}
					break;
			}

			// The idle band is filled and then outlined in the same colour. A GDI+ rectangle
			// outline reaches one pixel past its width and height, and BuildFrame has shortened
			// each band by one pixel, so fill and outline together cover exactly the band.
			using(Brush normalBrush = new SolidBrush(mNormalColor))
			{
				Rectangle[] list = this.BuildFrame(false);
				g.FillRectangles(normalBrush, list);

				using(Pen normalPen = new Pen(mNormalColor))
				{
					g.DrawRectangles(normalPen, list);
				}
			}


			// Handles are taken with the same one-pixel shrink. The base-point corner for the
			// element's rotation, or the top left for an element that is not a LayoutItem, is
			// taken out of the list, drawn in green and left empty in the white set.
			Rectangle[] sipList = this.GetNormalSipRectangles(true);
			ResizeBorderTypes basePointBorderType;
			LayoutItem item = this.mLocatedItem as LayoutItem;
			if(item != null)
			{
				basePointBorderType = GetBasePointBorderType(item);
			}
			else
			{
				basePointBorderType = ResizeBorderTypes.TopLeft;
			}
			Rectangle basePointSip;
			// GetBasePointBorderType gives None (-1) for an unknown rotation, which fails this
			// range check, so no handle is then drawn green.
			if((int)basePointBorderType >= 0 &&  (int)basePointBorderType < sipList.Length)
			{
				basePointSip = sipList[(int)basePointBorderType];
				sipList[(int)basePointBorderType] = Rectangle.Empty;
			}
			else
			{
				basePointSip = Rectangle.Empty;
			}
			if(basePointSip.IsEmpty == false)
			{
				g.FillRectangle(System.Drawing.Brushes.SpringGreen, basePointSip);
				g.DrawRectangle(System.Drawing.Pens.SpringGreen, basePointSip);
			}
			g.FillRectangles(System.Drawing.Brushes.White, sipList);
			g.DrawRectangles(System.Drawing.Pens.Black, sipList);
			
			this.DrawDividingLineAndArrowRelativePosition(g);
		}

		/// <summary>
		/// Draws relation lines only when the finder's settings enable variable labels. A single
		/// item is handed to the item overload. For a group it collects the distinct non-empty
		/// UnderlyingObject names of its members, stopping after the second: with two or more it
		/// draws each member's relations, with exactly one it draws the group against that
		/// referenced item, and with none it draws nothing.
		/// </summary>
		public void DrawDividingLineAndArrowRelativePosition(Graphics g)
		{
			LayoutGroup group = this.mLocatedItem as LayoutGroup;
			LayoutItem item = this.mLocatedItem as LayoutItem;
			if(item != null && item.LayoutFinder.Settings.IsEnabledVariableLabel)
			{
				this.DrawDividingLineAndArrowRelativePosition(g, item);
			}
			else if(group != null && group.LayoutFinder.Settings.IsEnabledVariableLabel)
			{
				// グループ指定の場合
				System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
				foreach(LayoutItem subItem in group.AllLayoutItems)
				{
					string underlyingObject = subItem.UnderlyingObject;
					if(string.IsNullOrEmpty(underlyingObject) == false)
					{
						if(items.Contains(underlyingObject) == false)
						{
							items.Add(underlyingObject);
							if(items.Count > 1)
							{
								break;
							}
						}
					}
				}
				if(items.Count > 1)
				{
					foreach(LayoutItem subItem in group.AllLayoutItems)
					{
						this.DrawDividingLineAndArrowRelativePosition(g, subItem);
					}
				}
				else if(items.Count == 1)
				{
					LayoutItem selectItem = group.LayoutFinder.GetLayoutItem(items[0]);
					this.DrawDividingLineAndArrowRelativePositionForGroup(g, group, selectItem);
				}
			}
		}

		/// <summary>
		/// Draws the selected item's own lines, then those of the items that refer to it. Items in
		/// no group are checked one by one. For each group, the members are checked one by one when
		/// they refer to different objects, and the group is drawn as one unit when every member
		/// with a reference names this item.
		/// </summary>
		private void DrawDividingLineAndArrowRelativePosition(Graphics g, LayoutItem selectItem)
		{
			if(selectItem != null)
			{
				this.DrawDividingLineAndArrowRelativePosition(g, selectItem, LayoutItem.EditMode.Design);

				System.Collections.Generic.List<LayoutItem> dataSourcesItem = new System.Collections.Generic.List<LayoutItem>();
				foreach(LayoutGroup group in selectItem.LayoutFinder.Groups)
				{
					dataSourcesItem.AddRange(group.AllLayoutItems);
				}

				// Collects the finder's UserItems that belong to no group.
				System.Collections.Generic.List<LayoutItem> staticItems = new System.Collections.Generic.List<LayoutItem>();
				foreach(LayoutItem item in selectItem.LayoutFinder.UserItems)
				{
					if(dataSourcesItem.Contains(item) == false)
					{
						staticItems.Add(item);
					}
				}
				this.DrawDividingLineAndArrowRelativePosition(g, staticItems, selectItem);

				foreach(LayoutGroup group in selectItem.LayoutFinder.Groups)
				{
					System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
					foreach(LayoutItem subItem in group.AllLayoutItems)
					{
						string underlyingObject = subItem.UnderlyingObject;
						if(string.IsNullOrEmpty(underlyingObject) == false)
						{
							if(items.Contains(underlyingObject) == false)
							{
								items.Add(underlyingObject);
								if(items.Count > 1)
								{
									break;
								}
							}
						}
					}
					// A group whose single referenced name is some other item is skipped here.
					if(items.Count > 1)
					{
						this.DrawDividingLineAndArrowRelativePosition(g, group.AllLayoutItems, selectItem);
					}
					else if(items.Count == 1 && string.Equals(items[0], selectItem.Name))
					{
						LayoutItem groupSelectItem = group.LayoutFinder.GetLayoutItem(items[0]);
						this.DrawDividingLineAndArrowRelativePositionForGroup(g, group, groupSelectItem);
					}
				}
			}
		}

		/// <summary>
		/// Draws relations for each item other than the selected one that names it, either as
		/// UnderlyingObject, as a frame's UnderlyingObjectHeight or as a line's
		/// UnderlyingObjectLength. Names are compared with ordinal string equality, and an empty
		/// reference does not match.
		/// </summary>
		private void DrawDividingLineAndArrowRelativePosition(Graphics g, System.Collections.Generic.IList<LayoutItem> items, LayoutItem selectItem)
		{
			if(items != null && selectItem != null)
			{
				foreach(LayoutItem item in items)
				{
					LayoutItemFrame frameItem = item as LayoutItemFrame;
					LayoutItemLine lineItem = item as LayoutItemLine;
					if(selectItem != item && 
						string.IsNullOrEmpty(item.UnderlyingObject) == false &&
						string.Equals(item.UnderlyingObject, selectItem.Name))
					{
						this.DrawDividingLineAndArrowRelativePosition(g, item, LayoutItem.EditMode.Design);
					}
					if(frameItem != null && selectItem != frameItem && 
						string.IsNullOrEmpty(frameItem.UnderlyingObjectHeight) == false &&
						string.Equals(frameItem.UnderlyingObjectHeight, selectItem.Name))
					{
						this.DrawDividingLineAndArrowRelativePosition(g, frameItem, LayoutItem.EditMode.Design);
					}
					if(lineItem != null && selectItem != lineItem && 
						string.IsNullOrEmpty(lineItem.UnderlyingObjectLength) == false &&
						string.Equals(lineItem.UnderlyingObjectLength, selectItem.Name))
					{
						this.DrawDividingLineAndArrowRelativePosition(g, lineItem, LayoutItem.EditMode.Design);
					}
				}
			}
		}

		/// <summary>
		/// Delegates to the item's own drawing in the given mode; a null item is ignored.
		/// </summary>
		private void DrawDividingLineAndArrowRelativePosition(Graphics g, LayoutItem item, LayoutItem.EditMode mode)
		{
			if(item != null)
			{
				item.DrawDividingLineAndArrowRelativePosition(g, mode);
			}
		}

		/// <summary>
		/// Delegates to the group's drawing against the referenced item; nothing is drawn when
		/// either of them is null.
		/// </summary>
		private void DrawDividingLineAndArrowRelativePositionForGroup(Graphics g, LayoutGroup group, LayoutItem underlyngObject)
		{
			if(underlyngObject != null && group != null)
			{
				group.DrawDividingLineAndArrowRelativePosition(g, underlyngObject);
			}
		}

		/// <summary>
		/// Maps the element's rotation to the corner that is its base point on screen: top left
		/// unrotated, bottom left at 90, bottom right at 180 and top right at 270; other values
		/// give None. Draw uses the result to colour that handle, and GetNormalSipRectangles uses
		/// it to keep that corner on a line.
		/// </summary>
		public static ResizeBorderTypes GetBasePointBorderType(LayoutItem item)
		{
			ResizeBorderTypes basePointBorderType;
			switch(item.Rotation)
			{
				case RotationTypes.Rotation0:
					basePointBorderType = ResizeBorderTypes.TopLeft;
					break;
				case RotationTypes.Rotation90:
					basePointBorderType = ResizeBorderTypes.BottomLeft;
					break;
				case RotationTypes.Rotation180:
					basePointBorderType = ResizeBorderTypes.BottomRight;
					break;
				case RotationTypes.Rotation270:
					basePointBorderType = ResizeBorderTypes.TopRight;
					break;
				default:
					basePointBorderType = ResizeBorderTypes.None;
					break;
			}
			return(basePointBorderType);
		}
		/// <summary>
		/// 矩形の生成
		/// </summary>
		/// <param name="moving">移動しているかどうか</param>
		/// <returns>生成した矩形状態の配列</returns>
		private Rectangle[]  BuildFrame(bool moving)
		{
			// Builds four bands forming a hollow frame. While moving, they lie inside
			// mMovingRectangle with the preview thickness: for a rectangle at (0,0) sized 100 by
			// 50 with 1 by 1 bands this gives top (0,0,100,1), left (0,1,1,49), bottom (1,49,99,1)
			// and right (99,1,1,48). Otherwise they wrap around the element one handle size thick,
			// each shortened by one pixel for Draw's outline.
			Rectangle[] work = new Rectangle[ 4 ];
			Size pt = this.GetSIPSize(moving);

			// 変形情報を取得
			if(moving == true)
			{
				work[ 0 ] = new Rectangle(mMovingRectangle.X, mMovingRectangle.Y, mMovingRectangle.Width, pt.Height);
				work[ 1 ] = new Rectangle(mMovingRectangle.X, mMovingRectangle.Y + pt.Height, pt.Width, mMovingRectangle.Height - pt.Height);
				work[ 2 ] = new Rectangle(mMovingRectangle.X + pt.Width, mMovingRectangle.Y + mMovingRectangle.Height - pt.Height, mMovingRectangle.Width - pt.Width, pt.Height);
				work[ 3 ] = new Rectangle(mMovingRectangle.X + mMovingRectangle.Width - pt.Width, mMovingRectangle.Y + pt.Height, pt.Width, mMovingRectangle.Height - pt.Height * 2);
			}
			else
			{
				// Idle example: an element at (10,20) sized 100 by 50 with 6 by 6 handles gives,
				// after the shrink, a top band at (4,14) sized 111 by 5 and a right band at
				// (110,20) sized 5 by 55.
				Rectangle r = mLocatedItem.ClientRectangle;

				work[ 0 ] = new Rectangle(r.X - pt.Width, r.Y - pt.Height, r.Width + pt.Width * 2, pt.Height);
				work[ 0].Width -= 1;
				work[ 0].Height -= 1;
				work[ 1 ] = new Rectangle(r.X - pt.Width, r.Y, pt.Width, r.Height + pt.Height);
				work[ 1].Width -= 1;
				work[ 1].Height -= 1;
				work[ 2 ] = new Rectangle(r.X, r.Y + r.Height, r.Width + pt.Width, pt.Height );
				work[ 2].Width -= 1;
				work[ 2].Height -= 1;
				work[ 3 ] = new Rectangle(r.X + r.Width, r.Y, pt.Width, r.Height + pt.Height);
				work[ 3].Width -= 1;
				work[ 3].Height -= 1;
			}
			return( work );
		}

		/// <summary>
		/// Returns the eight handle rectangles, indexed like ResizeBorderTypes: the corner handles
		/// sit just outside the element's corners and the edge handles are centred on each side.
		/// For an element at (10,20) sized 100 by 50 with 6 by 6 handles, TopLeft is at (4,14) and
		/// Top at (57,14). With forDraw set, each handle shrinks by a pixel for outlining.
		/// </summary>
		private Rectangle[] GetNormalSipRectangles(bool forDraw)
		{
			Rectangle[] work = new Rectangle[ 8 ];
			Rectangle r = mLocatedItem.ClientRectangle;

			// 変形情報を取得
			work[ 0 ].X = r.X - mSIPSizeNormal.Width;
			work[ 0 ].Y = r.Y - mSIPSizeNormal.Height;
			work[ 0 ].Width = mSIPSizeNormal.Width;
			work[ 0 ].Height = mSIPSizeNormal.Height;
			work[ 1 ].X = r.X + r.Width;
			work[ 1 ].Y = r.Y - mSIPSizeNormal.Height;
			work[ 1 ].Width = mSIPSizeNormal.Width;
			work[ 1 ].Height = mSIPSizeNormal.Height;
			work[ 2 ].X = r.X - mSIPSizeNormal.Width;
			work[ 2 ].Y = r.Y + r.Height;
			work[ 2 ].Width = mSIPSizeNormal.Width;
			work[ 2 ].Height = mSIPSizeNormal.Height;
			work[ 3 ].X = r.X + r.Width;
			work[ 3 ].Y = r.Y + r.Height;
			work[ 3 ].Width = mSIPSizeNormal.Width;
			work[ 3 ].Height = mSIPSizeNormal.Height;
			work[ 4 ].X = r.X + r.Width / 2 - mSIPSizeNormal.Width / 2;
			work[ 4 ].Y = r.Y - mSIPSizeNormal.Height;
			work[ 4 ].Width = mSIPSizeNormal.Width;
			work[ 4 ].Height = mSIPSizeNormal.Height;
			work[ 5 ].X = r.X + r.Width / 2 - mSIPSizeNormal.Width / 2;
			work[ 5 ].Y = r.Y + r.Height;
			work[ 5 ].Width = mSIPSizeNormal.Width;
			work[ 5 ].Height = mSIPSizeNormal.Height;
			work[ 6 ].X = r.X - mSIPSizeNormal.Width;
			work[ 6 ].Y = r.Y + r.Height / 2 - mSIPSizeNormal.Height / 2;
			work[ 6 ].Width = mSIPSizeNormal.Width;
			work[ 6 ].Height = mSIPSizeNormal.Height;
			work[ 7 ].X = r.X + r.Width;
			work[ 7 ].Y = r.Y + r.Height / 2 - mSIPSizeNormal.Height / 2;
			work[ 7 ].Width = mSIPSizeNormal.Width;
			work[ 7 ].Height = mSIPSizeNormal.Height;


			if(forDraw == true)
			{
				for(int i=0;i < work.Length;i++)
				{
					work[i].Width -= 1;
					work[i].Height -= 1;
				}
			}

			// For hit-testing a line keeps no corner handle, and for drawing it keeps only its
			// base-point corner; the edge handles stay in both cases.
			LayoutItemLine line = this.mLocatedItem as LayoutItemLine;
			if(line != null)
			{
				ResizeBorderTypes basePointBorderType;
				if(forDraw == true)
				{
					basePointBorderType = GetBasePointBorderType(line);
				}
				else
				{
					basePointBorderType = ResizeBorderTypes.None;
				}
				if(basePointBorderType != ResizeBorderTypes.TopLeft)
				{
					work[ 0 ] = Rectangle.Empty;
				}
				if(basePointBorderType != ResizeBorderTypes.TopRight)
				{
					work[ 1 ] = Rectangle.Empty;
				}
				if(basePointBorderType != ResizeBorderTypes.BottomLeft)
				{
					work[ 2 ] = Rectangle.Empty;
				}
				if(basePointBorderType != ResizeBorderTypes.BottomRight)
				{
					work[ 3 ] = Rectangle.Empty;
				}
			}
			return( work );
		}

		/// <summary>
		/// Returns one grab strip per interior column divider, ColCount - 1 in all, so a
		/// single-column table has none. Each strip spans the table and is centred on the divider's
		/// display position. It is at least 3 pixels wide so a thin line is still easy to hit, and
		/// an odd width is shifted one more pixel left or up: width 3 with a divider at 50 covers
		/// 48 to 50. At 90 and 270 degrees the strips lie horizontally.
		/// </summary>
		protected Rectangle[] GetTableColLineRectangle()
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			int[] PosList = objLayoutItemTable.ClientColLinePos;
			Rectangle r = mLocatedItem.ClientRectangle;
			Rectangle[] result = new Rectangle[objLayoutItemTable.ColCount - 1];
			int width = objLayoutItemTable.ClientVerticalLineWidth;
			if(width < 3) width = 3;
			for(int i=0;i < objLayoutItemTable.ColCount - 1;i++)
			{
				switch(objLayoutItemTable.Rotation)
				{
					case RotationTypes.Rotation0:
					case RotationTypes.Rotation180:
						result[i].X = PosList[i] - width / 2;
						if((width % 2) != 0)
						{
							result[i].X -= 1;
						}
						result[i].Width = width;
						result[i].Y = r.Y;
						result[i].Height = r.Height;
						break;
					default:
						result[i].X = r.X;
						result[i].Width = r.Width;
						result[i].Y = PosList[i] - width / 2;
						if((width % 2) != 0)
						{
							result[i].Y -= 1;
						}
						result[i].Height = width;
						break;
				}
			}
			return(result);
		}

		/// <summary>
		/// Row counterpart, with RowCount and the horizontal line width; its strips lie
		/// horizontally at 0 and 180 degrees and vertically otherwise.
		/// </summary>
		protected Rectangle[] GetTableRowLineRectangle()
		{
			LayoutItemTable objLayoutItemTable = mLocatedItem as LayoutItemTable;
			int[] PosList = objLayoutItemTable.ClientRowLinePos;
			Rectangle r = mLocatedItem.ClientRectangle;
			Rectangle[] result = new Rectangle[objLayoutItemTable.RowCount - 1];
			int height = objLayoutItemTable.ClientHorizontalLineWidth;
			if(height < 3) height = 3;
			for(int i=0;i < objLayoutItemTable.RowCount - 1;i++)
			{
				switch(objLayoutItemTable.Rotation)
				{
					case RotationTypes.Rotation0:
					case RotationTypes.Rotation180:
						result[i].X = r.X;
						result[i].Width = r.Width;
						result[i].Y = PosList[i] - height / 2;
						if((height % 2) != 0)
						{
							result[i].Y -= 1;
						}
						result[i].Height = height;
						break;
					default:
						result[i].X = PosList[i] - height / 2;
						if((height % 2) != 0)
						{
							result[i].X -= 1;
						}
						result[i].Width = height;
						result[i].Y = r.Y;
						result[i].Height = r.Height;
						break;
				}
			}
			return(result);
		}

		/// <summary>
		/// Band thickness for BuildFrame: the thin preview size while moving, the handle size
		/// otherwise.
		/// </summary>
		protected Size GetSIPSize(bool bMoving)
		{
			Size result;
			if(bMoving == true)
			{
				result = mSIPSizeMoving;
			}
			else
			{
				result = mSIPSizeNormal;
			}
			return(result);
		}
		#endregion
	}
}
