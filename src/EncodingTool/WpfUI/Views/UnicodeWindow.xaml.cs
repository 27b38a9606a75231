using System.Windows;

using EncodingTool.Shared.ViewModels;
using EncodingTool.SharedCore.ViewModels;

namespace EncodingTool.WpfUI.Views
{
    /// <summary>
    /// UnicodeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class UnicodeWindow : Window
    {
        /// <summary>
        /// UnicodeViewModel
        /// </summary>
        UnicodeViewModel Unicode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnicodeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Window Loaded イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // UnicodeViewModel 生成処理
            VMLocator.Unicode = new UnicodeViewModel();
            // The field keeps this window's own model. When another UnicodeWindow replaces
            // VMLocator.Unicode, the handlers here still act on the model this window created.
            this.Unicode = VMLocator.Unicode;
            this.DataContext = this.Unicode;
        }

        /// <summary>
        /// btnFill Click イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            this.Unicode.FillByPage();
        }

        /// <summary>
        /// btnPrevious Click イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Paging handlers assume Window_Loaded has already set Unicode.
            this.Unicode.PreviousPage();
        }

        /// <summary>
        /// btnNext Click イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Unicode.NextPage();
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Tracks whether the page box has keyboard focus; the LostFocus handler below sets it
            // back to false.
            this.Unicode.IsFocused = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Unicode.IsFocused = false;
        }
    }
}
