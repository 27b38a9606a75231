using System;
using System.Windows;

using EncodingTool.WpfUI.Views;
using EncodingTool.Shared.ViewModels;

namespace EncodingTool.WpfUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// MainViewModel
        /// </summary>
        private MainViewModel Main;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loaded イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // MainViewModel 生成処理
            VMLocator.Main = new MainViewModel();
            // VMLocator.Main is replaced on every load. EncodingWindow reads it on its own load,
            // so this must run before that window opens.
            this.Main = VMLocator.Main;
            // The handlers below use Main and assume Loaded has already set it.
            this.DataContext = this.Main;
        }

        /// <summary>
        /// btnConvert クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {
            this.Main.ConvertTexts();
        }

        /// <summary>
        /// btnToLower クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnToLower_Click(object sender, RoutedEventArgs e)
        {
            this.Main.ToLower();
        }

        /// <summary>
        /// btnToUpper クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnToUpper_Click(object sender, RoutedEventArgs e)
        {
             this.Main.ToUpper();
        }

        /// <summary>
        /// QUIT メニュー クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            //メインウィンドウを閉じる
            this.Close();
        }

        /// <summary>
        /// ABOUT メニュー クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            // AboutWindow表示
            var window = new AboutWindow
            {
                Owner = this
            };
            // Modal; setting Owner lets AboutWindow center on this window.
            window.ShowDialog();
        }

        /// <summary>
        /// Unicode表 メニュー クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void mnuUnicode_Click(object sender, RoutedEventArgs e)
        {
            // UnicodeWindow表示
            var window = new UnicodeWindow()
            {
                Owner = this,
            };
            // Modeless, so each click opens another UnicodeWindow, and each one replaces
            // VMLocator.Unicode when it loads.
            window.Show();
        }

        /// <summary>
        /// txtText1 SelectionChanged イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void txtText1_SelectionChanged(object sender, RoutedEventArgs e)
        {
             // Passes the TextBox's own start and length to the view model on every caret move,
             // including moves with zero length.
             Main.Selection1Changed(this.txtText1.SelectionStart, this.txtText1.SelectionLength);
        }

        /// <summary>
        /// txtText2 SelectionChanged イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void txtText2_SelectionChanged(object sender, RoutedEventArgs e)
        {
            Main.Selection2Changed(this.txtText2.SelectionStart, this.txtText2.SelectionLength);
        }

        /// <summary>
        /// btnPlusMinus Click イベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void btnPlusMinus_Click(object sender, RoutedEventArgs e)
        {
            // EncodingWindow表示
            var addWindow = new EncodingWindow()
            {
                Owner = this
            };
            // True only after OK has saved the items. Cancel or closing the window leaves the list
            // and texts untouched.
            if (addWindow.ShowDialog() == true)
            {
                // The list is refreshed before the texts are converted, so the conversion uses the
                // newly chosen encodings.
                Main.RefreshEncodingList();
                Main.ConvertTexts();
            }
        }

        /// <summary>
        /// VERSION HISTORY メニュー クリックイベント
        /// </summary>
        /// <param name="sender">この機能を呼び出した送り手の要素(送信先)</param>
        /// <param name="e">イベント発生時のイベント情報</param>
        private void mnuVersionHistory_Click(object sender, RoutedEventArgs e)
        {
            Main.ShowHistory();
        }
    }
}
