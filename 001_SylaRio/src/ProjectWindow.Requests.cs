/*
 * Declares the events through which the docking project window asks other code to create items,
 * open settings or template screens, and run add, cut, copy, paste and delete on objects. This
 * part of the class only declares the events and does nothing itself. A subscriber does the real
 * work. An event with no handlers attached is null, so any code that raises one has to check for
 * null or use the ?. operator.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SylaRio.Events;
namespace SylaRio
{
	public partial class ProjectWindow : DockContent
	{
		#region イベント定義
		#region CreateGraphicTableRequest
		/// <summary>
		/// This is a plain EventHandler with no extra data, so a handler has to work out for itself
		/// where in the project the new graphic table belongs.
		/// </summary>
		public event EventHandler CreateGraphicTableRequest;
		#endregion
		#region CreateExCharRequest
		/// <summary>
		/// Like the other Create requests, this passes only EventArgs, so the handler gets no
		/// information about the target.
		/// </summary>
		public event EventHandler CreateExCharRequest;
		#endregion
		#region CreateGraphicRequest
		/// <summary>
		/// It carries no payload, unlike the Open and clipboard requests below, which pass typed
		/// event args.
		/// </summary>
		public event EventHandler CreateGraphicRequest;
		#endregion
		#region CreateInternalRequest
		/// <summary>
		/// This is the last of the data-less Create requests, and the handler decides everything
		/// about the new item.
		/// </summary>
		public event EventHandler CreateInternalRequest;
		#endregion
		#region OpenProjectSettingsRequest
		/// <summary>プロジェクト設定を開く要求</summary>
		public event EventHandler OpenProjectSettingsRequest;
		#endregion
		#region OpenLayoutDefaultSettingsRequest
		/// <summary>ラベル既定の設定の要求</summary>
		public event EventHandler OpenLayoutDefaultSettingsRequest;
		#endregion
		#region OpenLayoutSettingsRequest
		/// <summary>ラベル設定を開く要求</summary>
		public event EventHandler<OpenLayoutSettingsEventArgs> OpenLayoutSettingsRequest;
		#endregion
		#region OpenObjectRequest
		/// <summary>オブジェクト設定を開く要求</summary>
		public event EventHandler<OpenObjectEventArgs> OpenObjectRequest;
		#endregion
		#region OpenPresetTableDefinitionRequest
		/// <summary>あらかじめ登録されたデータベース接続設定を開く要求</summary>
		public event EventHandler<OpenPresetTableEventArgs> OpenPresetTableDefinitionRequest;
		#endregion
		#region OpenUserTableDefinitionRequest
		/// <summary>ユーザー定義のデータベース接続設定を開く要求</summary>
		public event EventHandler<OpenUserTableEventArgs> OpenUserTableDefinitionRequest;
		#endregion
		#region OpenDefineExternalDataRequest
		/// <summary>テンプレート定義画面を開く要求</summary>
		public event EventHandler<OpenTemplateSettingsEventArgs> OpenDefineExternalDataRequest;
		#endregion
		#region OpenImportExternalDataRequest
		/// <summary>テンプレートの取込画面を開く要求</summary>
		public event EventHandler<OpenTemplateSettingsEventArgs> OpenImportExternalDataRequest;
		#endregion
		#region OpenDefineDatasetOrderRequest
		/// <summary>テンプレート出力設定を開く要求</summary>
		public event EventHandler<OpenTemplateSettingsEventArgs> OpenDefineDatasetOrderRequest;
		#endregion
		#region AddNewRequest
		/// <summary>新規オブジェクト追加要求</summary>
		public event EventHandler<AddNewObjectEventArgs> AddNewRequest;
		#endregion
		#region AddRequest
		/// <summary>オブジェクト追加要求</summary>
		public event EventHandler<AddObjectEventArgs> AddRequest;
		#endregion
		#region CutRequest
		/// <summary>切り取り要求</summary>
		public event EventHandler<CutObjectEventArgs> CutRequest;
		#endregion
		#region CopyRequest
		/// <summary>コピー要求</summary>
		public event EventHandler<CopyObjectEventArgs> CopyRequest;
		#endregion
		#region CopyPathRequest
		/// <summary>パスのコピー要求</summary>
		public event EventHandler<CopyPathObjectEventArgs> CopyPathRequest;
		#endregion
		#region PasteRequest
		/// <summary>貼り付け要求</summary>
		public event EventHandler<PasteObjectEventArgs> PasteRequest;
		#endregion
		#region DeleteRequest
		/// <summary>削除要求</summary>
		public event EventHandler<DeleteObjectEventArgs> DeleteRequest;
		#endregion DeleteRequest
		#region LayoutContextMenuClickPasteRequest
		/// <summary>
		/// This is a paste raised from the layout context menu, kept separate from PasteRequest and
		/// carrying its own event-args type.
		/// </summary>
		public event EventHandler<LayoutContextMenuClickPasteEventArgs> LayoutContextMenuClickPasteRequest;
		#endregion LayoutContextMenuClickPasteRequest
		#region SetLayoutMenuItemContextMenuRequest
		/// <summary>
		/// Handlers receive SetLayoutMenuItemContextMenuEventArgs, through which they supply the
		/// context menu for a layout menu item.
		/// </summary>
		public event EventHandler<SetLayoutMenuItemContextMenuEventArgs> SetLayoutMenuItemContextMenuRequest;
		#endregion SetLayoutMenuItemContextMenuRequest
		#region SetMultiSelectLayoutItemRequest
		/// <summary>
		/// This request is raised when several layout items are to be selected together, with the
		/// details in SetMultiSelectLayoutItemEventArgs.
		/// </summary>
		public event EventHandler<SetMultiSelectLayoutItemEventArgs> SetMultiSelectLayoutItemRequest;
		#endregion SetMultiSelectLayoutItemRequest
		#endregion イベント定義
	}
}
