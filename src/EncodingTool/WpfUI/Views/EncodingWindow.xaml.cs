using System.Windows;

using EncodingTool.Shared.ViewModels;

namespace EncodingTool.WpfUI.Views
{
    /// <summary>
    /// EncodingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class EncodingWindow : Window
    {
        /// <summary>
        /// MainViewModel
        /// </summary>
        private MainViewModel Main;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EncodingWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// btnOK クリック イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Items are saved before DialogResult is set, so the owner sees saved data when
            // ShowDialog returns true.
            Main.SaveEncodingItems();
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// btnCancel クリック イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel skips SaveEncodingItems, so the owner neither refreshes the list nor converts
            // the texts again.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Loaded イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Shares MainWindow's MainViewModel instead of creating one, so edits made here land
            // in the same instance the owner refreshes after OK.
            this.DataContext = Main = VMLocator.Main;

            Main.LoadEncodingItems();
        }
    }
}
