/*
 * Holds one error from a batch conversion: the group, the layout and the message. The display
 * properties turn a missing group or layout into an empty string.
 */
using System.Globalization;
using DalleTro.Language;

namespace DalleTro.Projects
{
	/// <summary>
	/// 一括変換のエラー情報を表すクラスです。
	/// </summary>
	public class BatchConversionError
	{
		/// <summary>
		/// Stays null when the two-argument constructor is used.
		/// </summary>
		protected ProjectGroup mGroup;

		/// <summary>
		/// May be null; every layout-based property checks for this first.
		/// </summary>
		protected ProjectLayout mLayout;

		/// <summary>
		/// エラーメッセージ。
		/// </summary>
		protected string mMessage;

		/// <summary>
		/// 印刷レイアウトエラーのインスタンスを初期化します。
		/// </summary>
		/// <param name="layout">元となる印刷レイアウト。</param>
		/// <param name="message">エラーメッセージ。</param>
		public BatchConversionError(ProjectLayout layout, string message)
		{
			mGroup = null;
			mLayout = layout;
			mMessage = message;
		}

		/// <summary>
		/// 印刷レイアウトエラーのインスタンスを初期化します。
		/// </summary>
		/// <param name="group">元となる印刷レイアウトのグループ。</param>
		/// <param name="layout">元となる印刷レイアウト。</param>
		/// <param name="message">エラーメッセージ。</param>
		public BatchConversionError(ProjectGroup group, ProjectLayout layout, string message)
		{
			mGroup = group;
			mLayout = layout;
			mMessage = message;
		}

		/// <summary>
		/// 印刷レイアウト番号を取得します。
		/// </summary>
		public string LayoutNo
		{
			get
			{
				string result;
				if (mLayout == null)
				{
					result = string.Empty;
				}
				else
				if (mLayout is ProjectTemplate)
				{
					result = string.Empty;
				}
				else
				{
					// The invariant "D" format gives plain digits with no separators; a No of 42
					// gives "42".
					result = mLayout.No.ToString("D", CultureInfo.InvariantCulture);
				}
				return result;
			}
		}

		/// <summary>
		/// 印刷レイアウトのグループ名を取得します。
		/// </summary>
		public string GroupName
		{
			get
			{
				string result;
				if (mGroup == null)
				{
					result = string.Empty;
				}
				else
				{
					result = mGroup.Name;
				}
				return result;
			}
		}

		/// <summary>
		/// 印刷レイアウト名を取得します。
		/// </summary>
		public string LayoutName
		{
			get
			{
				string result;
				if (mLayout == null)
				{
					result = string.Empty;
				}
				else
				{
					result = mLayout.Name;
				}
				return result;
			}
		}

		/// <summary>
		/// エラーメッセージを取得します。
		/// </summary>
		public string Message
		{
			get { return mMessage; }
		}
	}
}
