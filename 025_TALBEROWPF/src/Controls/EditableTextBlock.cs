/*
 * Text block that switches to an edit box in place. The second mouse-up on the text starts
 * editing. Losing focus or pressing Return ends it. IsEditing mirrors the state both ways: setting
 * it from outside runs the same start or finish steps through its change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace  TALBERO.WPF.Controls
{
    public partial class EditableTextBlock : UserControl
    {
        /// <summary>
        /// Counts mouse-ups on the text block since editing last finished. There is no time limit,
        /// so any two separate clicks start editing.
        /// </summary>
        int CountClick=0;

       public EditableTextBlock()
        {
            InitializeComponent();
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Style TextBoxStyle
        {
            get { return (Style)GetValue(TextBoxStyleProperty); }
            set { SetValue(TextBoxStyleProperty, value); }
        }

        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        /// <summary>
        /// Runs both when IsEditing is set from outside and when StartedEditing or FinishedEditing
        /// set it themselves.
        /// </summary>
        private static void IsEditingPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            EditableTextBlock editableTextBlock = sender as EditableTextBlock;
            if ((bool)e.NewValue)
            {
                editableTextBlock.StartedEditing();
            }
            else
            {
                editableTextBlock.FinishedEditing();
            }
        }

        private void StartedEditing()
        {
            textBlock.Visibility = Visibility.Hidden;

            editBox.Visibility = Visibility.Visible;
            // Copies the text block's explicit Height and Width. When those are not set, they are
            // NaN, which WPF treats as automatic size.
            editBox.Height = textBlock.Height;
            editBox.Width = textBlock.Width;

            editBox.Focus();

            // Setting IsEditing re-enters through the callback once. On that pass IsEditing is
            // already true, so the recursion stops. Finishing works the same way with false.
            if (!IsEditing)
            {
                IsEditing = true;
            }
        }

        private void FinishedEditing()
        {
            // Resetting the counter means the next edit again needs two clicks.
            CountClick = 0;
            textBlock.Visibility = Visibility.Visible;

            editBox.Visibility = Visibility.Hidden;

            if (IsEditing)
            {
                IsEditing = false;
            }
        }

        private void textBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (CountClick > 0)
            {
                StartedEditing();
                return;
            }
            CountClick++;
        }

        private void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FinishedEditing();
        }

        private void editBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                FinishedEditing();
            }
        }


        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata());

        public static readonly DependencyProperty TextBoxStyleProperty = DependencyProperty.Register(
            "TextBoxStyle", typeof(Style), typeof(EditableTextBlock), new UIPropertyMetadata());

        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register(
            "IsEditing", typeof(bool), typeof(EditableTextBlock), new FrameworkPropertyMetadata(IsEditingPropertyChanged));
    }
}
