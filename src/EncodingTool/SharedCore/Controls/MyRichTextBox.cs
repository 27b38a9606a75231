/*
 * Extends the WPF RichTextBox so that its content and a character-based highlight can be set
 * through bindable properties. Setting Text replaces the whole document with that string. Changing
 * MySelectionStart or MySelectionLength calls SelectText with the other property's current value.
 * SelectText uses GetTextPointer to turn character counts into TextPointers, selects that range
 * and paints its background with EncodingConstants.HighlightTextBrush.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

using EncodingTool.SharedCore.Common;

namespace EncodingTool.SharedCore.Controls
{
    /// <summary>
    /// Text flows only into the document; this class does not copy the user's typing back into
    /// Text.
    /// </summary>
    public class MyRichTextBox:RichTextBox
    {
        /// <summary>
        /// Text 依存プロパティ
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
                typeof(string),
                typeof(MyRichTextBox),
                new PropertyMetadata(string.Empty, TextChangedCallback));

        /// <summary>
        /// 依存プロパティをプロパティに記述する場合はこのようにラッパーを書きます
        /// </summary>
        public string Text
        {
            // Setting Text through this wrapper or a binding runs TextChangedCallback only when
            // the new value differs from the current one.
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// 変更イベントに詳細な応答を処理するメソッド
        /// </summary>
        /// <param name="d">依存プロパティが更新されたインスタンス</param>
        /// <param name="e">変更イベントの情報</param>
        public static void TextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) 
        {
            // エラー処理(string以外は排除)
            if (d is MyRichTextBox sender)
            {
                // Only a string value rebuilds the document, so setting Text to null leaves the
                // current content in place.
                if (e.NewValue is string valueString)
                {
                    // Clearing the blocks first makes AppendText replace the content instead of
                    // adding to it, and earlier highlight formatting is dropped along with the old
                    // blocks.
                    sender.Document.Blocks.Clear();
                    sender.AppendText(valueString);
                }
            }
        }

        /// <summary>
        /// SelectionStart 依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MySelectionStartProperty =
            DependencyProperty.Register("MySelectionStart",
                typeof(int),
                typeof(MyRichTextBox),
                new PropertyMetadata(0, MySelectionStartChangedCallback));

        /// <summary>
        /// SelectionLength 依存プロパティ
        /// </summary>
        public static readonly DependencyProperty MySelectionLengthProperty =
            DependencyProperty.Register("MySelectionLength",
                typeof(int),
                typeof(MyRichTextBox),
                new PropertyMetadata(0, MySelectionLengthChangedCallback));

        /// <summary>
        /// MySelectionStart 依存プロパティ
        /// </summary>
        public int MySelectionStart
        {
            get => (int)this.GetValue(MySelectionStartProperty);
            set => this.SetValue(MySelectionStartProperty, value);
        }

        /// <summary>
        /// MySelectionLength 依存プロパティ
        /// </summary>
        public int MySelectionLength
        {
            get => (int)this.GetValue(MySelectionLengthProperty);
            set => this.SetValue(MySelectionLengthProperty, value);
        }

        /// <summary>
        /// MySelectionStart が変更されたときに文字列を選択する
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        public static void MySelectionStartChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // エラー処理(MyRichTextBoxインスタンス以外は排除)
            if (d is MyRichTextBox sender)
            {
                // エラー処理(数値以外は排除)
                if (e.NewValue is int start)
                {
                    // エラー処理(数値以外は排除)
                    if (e.OldValue is int)
                    {
                        // 文字列選択処理を行う
                        var length = sender.MySelectionLength;
                        // An int property always has an int old value, so each change of start
                        // reselects using the current length; if that length is 0, SelectText only
                        // clears formatting.
                        sender.SelectText(start, length);
                    }
                }
            }
        }

        /// <summary>
        /// MySelectionLength が変更されたときに文字列を選択する
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        public static void MySelectionLengthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // エラー処理(MyRichTextBoxインスタンス以外は排除)
            if (d is MyRichTextBox sender)
            {
                // エラー処理(数値以外は排除)
                if (e.NewValue is int length)
                {
                    // エラー処理(数値以外は排除)
                    if (e.OldValue is int)
                    {
                        // 文字列選択処理を行う
                        var start = sender.MySelectionStart;
                        // Setting start and then length selects twice; only the second call sees
                        // both new values, so the final highlight is the intended one.
                        sender.SelectText(start, length);
                    }
                }
            }
        }

        /// <summary>
        /// SelectionStart,SelectionLength を利用せず、指定した文字の開始位置と長さで処理を行う
        /// </summary>
        /// <param name="start">文字を選択する開始位置</param>
        /// <param name="length">テキスト選択長さ</param>
        public void SelectText(int start, int length) 
        {
            // Exception処理（選択長さが0以下の場合）
            if(length <= 0)
            {
                // 選択範囲の書式を解除する
                Selection.ClearAllProperties();
                // A zero or negative length clears formatting on the current selection only and
                // does not move it, so highlights outside that range stay.
                return;
            }

            // Document Pointer 作成
            var pStart = this.Document.ContentStart;

            // start パラメタのテキスト開始位置に作成する
            var pEnd = GetTextPointer(pStart, start);

            // length パラメタのテキスト終了位置
            // 開始位置から GetTextPointer で length 文字移動した位置とする
            TextPointer nextPoint = GetTextPointer(pEnd, length);

            // 選択範囲の書式を解除
            Selection.ClearAllProperties();

            // 選択開始位置、終了位置
            pStart = pEnd;
            // The end pointer is walked from the start pointer, not from the document start, so
            // start 3 with length 2 walks 3 counted steps and then 2 more.
            pEnd = nextPoint;

            // 選択状態
            Selection.Select(pStart, pEnd);

            // 背景色を変更
            Selection.ApplyPropertyValue(TextElement.BackgroundProperty, EncodingConstants.HighlightTextBrush);
        }

        /// <summary>
        /// 現在の TextPointer から指定した文字だけ移動した TextPointer を取得する
        /// </summary>
        /// <param name="pStart">移動を開始する TextPointer</param>
        /// <param name="offset">移動する文字数</param>
        /// <returns>移動した位置の TextPointer</returns>
        public TextPointer GetTextPointer(TextPointer pStart, int offset)
        {
            // 移動先の文字を探す TextPointer
            TextPointer searchPoint = pStart;

            // 文字の移動数を記録する変数
            int moveCount = 0;

            // 指定分の文字を移動するまでループ
            while (moveCount < offset)
            {
                // 現在の文字の前に文字が存在するかを判定
                TextPointerContext context = searchPoint.GetPointerContext(LogicalDirection.Backward);

                // 文字を取得出来た場合
                if (context == TextPointerContext.Text || context == TextPointerContext.None)
                { 
                    // 移動分をカウントする
                    moveCount++;
                }

                // 現在の TextPointer から次の文字へ移動する
                TextPointer nextPoint = searchPoint.GetPositionAtOffset(1, LogicalDirection.Forward);

                // 次の文字が存在しない場合
                if (nextPoint == null)
                {
                    // Each pass moves one symbol forward but counts it only when the symbol behind
                    // the pointer is text or nothing. Element tags crossed along the way therefore
                    // do not use up the offset. At the document end the walk stops early and
                    // returns the last reachable position, so an offset past the text does not
                    // throw.
                    break;
                }

                // 次の TextPointer を探す TextPointer の位置に設定する
                searchPoint = nextPoint;
            }

            // 文字を探すのに使用して移動した TextPointer の位置を返す
            return searchPoint;
        }

        /// <summary>
        /// オーバーライド
        /// </summary>
        public override void OnApplyTemplate()
        {
            // 行の高さを設定し、基底クラスを呼び出す
            this.Document.LineHeight = 2;
            // The line height is set each time a template is applied, replacing any LineHeight set
            // on the document before then.
            base.OnApplyTemplate();
        }

    }
}
