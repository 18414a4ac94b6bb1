using System;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// バーコードウィザードコンポーネントページ定義インターフェース
    /// </summary>
    public interface IWizardPage
    {
        /// <summary>
        /// 終了イベント
        /// </summary>
        event EventHandler Finished;

        /// <summary>
        /// ページタイトル
        /// </summary>
        string Title { get; }

        /// <summary>
        /// ページ説明
        /// </summary>
        string Description { get; }

        /// <summary>
        /// ページ[戻る]ボタンクリック
        /// </summary>
        /// <returns>true：バックを続行 false：バックをキャンセル</returns>
        bool OnWizardPageBack();

        /// <summary>
        /// ページ[次へ]ボタンクリック
        /// </summary>
        /// <param name="finish">ture：終了 false：次へ進む</param>
        /// <returns>true：続行（次へ移動、終了） false：キャンセル</returns>
        bool OnWizardPageNext(bool finish);

        /// <summary>
        /// ページ[キャンセル]ボタンクリック
        /// </summary>
        /// <returns>true：キャンセルが成功した場合 false：キャンセルが失敗した場合</returns>
        bool OnWizardPageCancel();

    }
}
