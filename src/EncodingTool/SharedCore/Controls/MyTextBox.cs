/*
 * Extends the WPF TextBox with two bindable integers, MySelectionStart and MySelectionLength, that
 * describe a character range. The range is applied only when the box receives focus: OnGotFocus
 * calls TextBox.Select with both values and marks the event handled. With a length of zero or
 * less, focusing leaves the selection as it is. For example, start 2 with length 3 on the text
 * "abcdef" selects "cde".
 */
using System.Windows;
using System.Windows.Controls;

namespace EncodingTool.SharedCore.Controls
{
    /// <summary>
    /// Unlike MyRichTextBox, changing these properties while the box already has focus does not
    /// move the selection; the new range takes effect on the next focus.
    /// </summary>
    public class MyTextBox: TextBox
    {
        /// <summary>
        /// MySelectionStart 依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MySelectionStartProperty =
            DependencyProperty.Register("MySelectionStart",
                typeof(int),
                typeof(MyTextBox),
                new PropertyMetadata(0, MySelectionStartChangedCallback));

        /// <summary>
        /// MySelectionLength 依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MySelectionLengthProperty =
            DependencyProperty.Register("MySelectionLength",
                typeof(int),
                typeof(MyTextBox),
                new PropertyMetadata(0, MySelectionLengthChangedCallback));

        /// <summary>
        /// MySelectionStart プロパティ
        /// </summary>
        public int MySelectionStart
        {
            // Both properties default to 0, so until a length is set or bound, focusing the box
            // selects nothing.
            get => (int)this.GetValue(MySelectionStartProperty);
            set => this.SetValue(MySelectionStartProperty, value);
        }

        /// <summary>
        /// MySelectionLength プロパティ
        /// </summary>
        public int MySelectionLength
        {
            get => (int)this.GetValue(MySelectionLengthProperty);
            set => this.SetValue(MySelectionLengthProperty, value);
        }

        /// <summary>
        /// TextBox がフォーカスされたときに指定範囲を選択する
        /// </summary>
        /// <param name="e">イベント情報</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Exception回避（長さが１以上）
            if (this.MySelectionLength > 0) 
            {
                // TextBoxで選択を行う
                this.Select(this.MySelectionStart, this.MySelectionLength);
                // Marking the event handled stops it from bubbling further, so GotFocus handlers
                // on ancestors that ignore handled events do not run after a range was selected.
                e.Handled = true;
            }
        }

        /// <summary>
        /// MySelectionStart 変更時のコールバック
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        public static void MySelectionStartChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // エラー処理(MyTextBoxインスタンス以外は排除)
            if (d is MyTextBox sender)
            {
                // MySelectionStart と MySelectionLength を取得する
                var start = (int)e.NewValue;
                var length = sender.MySelectionLength;
            }
        }

        /// <summary>
        /// MySelectionLength 変更時のコールバック
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        public static void MySelectionLengthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // エラー処理(MyTextBoxインスタンス以外は排除)
            if (d is MyTextBox sender)
            {
                // MySelectionStart と MySelectionLength を取得する
                var start = sender.MySelectionStart;
                var length = (int)e.NewValue;
            }
        }
    }
}
