/*
 * Abstracts a progress indicator shown through a Windows Forms Control. Callers set Minimum,
 * Maximum and Step, move Value with PerformStep or Increment, and switch it on and off with Show,
 * Hide or Visible.
 */
using System;
using System.Windows.Forms;

namespace DalleTro
{
    /// <summary>
    /// 進捗表示
    /// </summary>
    public interface IProgress
    {
        /// <summary>表示コントロール</summary>
        Control Control { get; }
        /// <summary>表示状態</summary>
        bool Visible { get; set; }
        /// <summary>最小値</summary>
        int Minimum { get; set; }
        /// <summary>最大値</summary>
        int Maximum { get; set; }
        /// <summary>増分</summary>
        int Step { get; set; }
        /// <summary>現在値</summary>
        int Value { get; set; }
        /// <summary>テキスト</summary>
        string Text { get; set; }

        void Show();
        void Hide();
        void PerformStep();
        void Increment(int value);
    }
}
