using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Behaviors
{
    /// <summary>
    /// Attached settings for a TextBox. IsInteger and IsDecimal each attach the same preview
    /// handlers; IsPositive has no change callback and is only read while validating.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    public static class NumericalTextBox
    {
        #region IsInteger

        public static readonly DependencyProperty IsIntegerProperty =
          DependencyProperty.RegisterAttached("IsInteger", typeof(bool),
          typeof(NumericalTextBox), new UIPropertyMetadata(false, OnIsIntegerChanged));

        public static bool GetIsInteger(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsIntegerProperty);
        }

        public static void SetIsInteger(DependencyObject obj, bool value)
        {
            obj.SetValue(IsIntegerProperty, value);
        }

        private static void OnIsIntegerChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox != null)
            {
                if ((bool)e.NewValue)
                {
                    // When both IsInteger and IsDecimal are set, the preview handlers are attached
                    // twice, and clearing one flag removes only one copy.
                    textBox.PreviewTextInput += OnPreviewTextInput;
                    textBox.PreviewKeyDown += OnPreviewKeyDown;
                    textBox.TextChanged += textBox_IntegerTextChanged;
                }
                else
                {
                    textBox.PreviewTextInput -= OnPreviewTextInput;
                    textBox.PreviewKeyDown -= OnPreviewKeyDown;
                    textBox.TextChanged -= textBox_IntegerTextChanged;
                }
            }
        }

        #endregion

        #region IsDecimal

        public static readonly DependencyProperty IsDecimalProperty =
          DependencyProperty.RegisterAttached("IsDecimal", typeof(bool),
          typeof(NumericalTextBox), new UIPropertyMetadata(false, OnIsDecimalChanged));

        public static bool GetIsDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDecimalProperty);
        }

        public static void SetIsDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDecimalProperty, value);
        }

        private static void OnIsDecimalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox != null)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += OnPreviewTextInput;
                    textBox.PreviewKeyDown += OnPreviewKeyDown;
                    textBox.TextChanged += textBox_DecimalTextChanged;
                }
                else
                {
                    textBox.PreviewTextInput -= OnPreviewTextInput;
                    textBox.PreviewKeyDown -= OnPreviewKeyDown;
                    textBox.TextChanged -= textBox_DecimalTextChanged;
                }
            }
        }

        #endregion

        #region IsPositive

        /// <summary>
        /// This property gets or sets whether only non-negative numbers are allowed.
        /// </summary>
        public static readonly DependencyProperty IsPositiveProperty = DependencyProperty.RegisterAttached("IsPositive", typeof(bool), typeof(NumericalTextBox), new UIPropertyMetadata(false));
        /// <summary>
        /// This function gets the value of the IsPositiveProperty
        /// </summary>
        /// <param name="obj">Dependency object from which the property is read</param>
        /// <returns>True if only non-negative numbers are allowed</returns>
        public static bool GetIsPositive(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPositiveProperty);
        }

        /// <summary>
        /// This function sets the value of the IsPositive Property
        /// </summary>
        /// <param name="obj">The textbox for which we need to set the positive property</param>
        /// <param name="value">The value of the positive property</param>
        public static void SetIsPositive(DependencyObject obj, bool value)
        {
            obj.SetValue(IsPositiveProperty, value);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// This function prevents the space key.
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">Arguments for the event</param>
        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A TextBox does not raise PreviewTextInput for the space key, so it has to be blocked
            // here.
            e.Handled = (e.Key == Key.Space);
        }

        /// <summary>
        /// This function prevents key inputs on the textbox which are not acceptable.
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">Arguments for the event</param>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                //Build the text as it would look after the input
                System.Text.StringBuilder textToEvalute = new System.Text.StringBuilder(textBox.Text);
                //If text is selected, it is replaced by the input
                if (textBox.SelectionLength > 0)
                {
                    // When the selection runs past the end of the text, only the part up to the
                    // end is removed.
                    if (textToEvalute.Length >= textBox.SelectionStart + textBox.SelectionLength)
                    {
                        textToEvalute.Remove(textBox.SelectionStart, textBox.SelectionLength);
                    }
                    else
                    {
                        textToEvalute.Remove(textBox.SelectionStart, (textToEvalute.Length - textBox.SelectionStart) >= 0 ? textToEvalute.Length - textBox.SelectionStart : 0);
                    }
                }
                //Insert the character into the text
                textToEvalute.Insert(textBox.SelectionStart, e.Text);

                string textEntered = textToEvalute.ToString();
                //If hyphen is entered
                if (textEntered == "-")
                {
                    e.Handled = (GetIsPositive(textBox) == true) ? true : false;
                }
                //If value to be set is decimal
                else if (textBox.GetValue(IsDecimalProperty).Equals(true))
                {
                    double number;
                    // Parsed with the current culture, so a trailing separator such as "12."
                    // passes and the separator can be typed. "-0" parses to negative zero, which
                    // is not below zero and is accepted.
                    e.Handled = !double.TryParse(textEntered, out number);
                    if (!e.Handled)
                    {
                        //If value is positive, then check if its greater than or equal to zero
                        if (textBox.GetValue(IsPositiveProperty).Equals(true))
                        {
                            e.Handled = (number < 0) ? true : false;
                        }
                    }
                }
                //If value to be set is integer
                else if (textBox.GetValue(IsIntegerProperty).Equals(true))
                {
                    int number;
                    // Values outside the Int32 range fail to parse, so a digit that would make
                    // 2147483648 is rejected.
                    e.Handled = !int.TryParse(textEntered, out number);
                    if (!e.Handled)
                    {
                        //If value is positive, then check if its greater than or equal to zero
                        if (textBox.GetValue(IsPositiveProperty).Equals(true))
                        {
                            e.Handled = (number < 0) ? true : false;
                        }
                    }
                }
            }
        }

        #endregion

        #region TextChanged Event Handlers

        /// <summary>
        /// This function restricts the decimal in a textbox based on the allowed value.
        /// If the text is not a number, or only positive values are allowed and it is negative, an empty string is set.
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">Arguments for the event</param>
        private static void textBox_DecimalTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Empty text is left alone so the box can be cleared.
            if ((textBox != null) && !string.IsNullOrEmpty(textBox.Text))
            {
                // Detached while Text is set so the assignment does not re-enter this handler; it
                // is reattached afterwards.
                textBox.TextChanged -= textBox_DecimalTextChanged;
                double number;
                if (double.TryParse(textBox.Text, out number))
                {
                    if(textBox.GetValue(IsPositiveProperty).Equals(true) && (number.CompareTo(0.0)<0))
                    {
                        textBox.Text = string.Empty;
                    }
                    else 
                    {
                        // TryParse allows surrounding whitespace, e.g. " 5 ", which is trimmed to
                        // "5".
                        textBox.Text = textBox.Text.Trim();
                    }
                   
                }
                else if (textBox.Text != "-" || textBox.GetValue(IsPositiveProperty).Equals(true))
                {
                    // Text that arrives without PreviewTextInput, such as pasted or bound text, is
                    // cleared here if it does not parse, unless it is a lone minus sign where
                    // negatives are allowed.
                    textBox.Text = string.Empty;
                }
                textBox.TextChanged += textBox_DecimalTextChanged;
            }
        }

        /// <summary>
        /// This function restricts the integer in a textbox based on the allowed value.
        /// If the text is not an integer, or only positive values are allowed and it is negative, an empty string is set.
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">Arguments for the event</param>
        private static void textBox_IntegerTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if ((textBox != null) && !string.IsNullOrEmpty(textBox.Text))
            {
                textBox.TextChanged -= textBox_IntegerTextChanged;
                int number;
                // Same rules as the decimal handler, but only whole numbers within the Int32 range
                // are kept.
                if (int.TryParse(textBox.Text, out number))
                {
                    if ((textBox.GetValue(IsPositiveProperty).Equals(true) && (number < 0)))
                    {
                        textBox.Text = string.Empty;
                    }
                    else 
                    {
                        textBox.Text = textBox.Text.Trim();
                    }
                }
                else if (textBox.Text != "-" || textBox.GetValue(IsPositiveProperty).Equals(true))
                {
                    textBox.Text = string.Empty;
                }
                textBox.TextChanged += textBox_IntegerTextChanged;
            }
        }

        #endregion
    }
}
