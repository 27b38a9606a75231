/*
 * Code-behind for the about dialog. Each window copies EncodingConstants.Version into its own
 * property when it is created, so later changes to that field do not reach an open window.
 */
using System.Windows;

using EncodingTool.SharedCore.Common;

namespace EncodingTool.WpfUI.Views
{
    /// <summary>
    /// AboutWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AboutWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// バージョン
        /// </summary>
        private string _version = EncodingConstants.Version;
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
    }
}
