/*
 * Provides a WPF spin box for whole numbers that keeps Value between Minimum and Maximum and steps
 * it by Change. Value and its text form ValueString mirror each other: a change to either runs a
 * callback that sets the other, and both pass through coercion. Out-of-range numbers are clamped,
 * and unreadable text falls back to Minimum. The template must supply a TextBox named
 * PART_InputTextBox, whose typed characters are filtered and whose text is corrected as it
 * changes. Class-wide routed commands, bound to the Up and Down keys, step the value, and
 * ValueChanged bubbles only when the number actually differs.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Properties;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls {
    /// <summary>
    /// An integer updown control.
    /// </summary>
    [TemplatePart(Name = PartInputTextBoxName, Type = typeof(TextBox))]
    public class IntegerUpDown : Control {
        #region Private members

        /// <summary>
        /// Name the template's input TextBox must carry; OnApplyTemplate throws when no TextBox
        /// with this name is found.
        /// </summary>
        private const string PartInputTextBoxName = "PART_InputTextBox";

        /// <summary>
        /// The default minimum of 1 is above the default value of 0, so the constructor's coercion
        /// moves a fresh control's Value to 1.
        /// </summary>
        private const int DefaultMinValue = 1;
        private const int DefaultMaxValue = int.MaxValue;
        /// <summary>
        /// Step used by the increase and decrease commands; ValidateChange rejects anything below
        /// 1.
        /// </summary>
        private const int DefaultChange = 1;
        private const int DefaultValue = 0;

        #endregion Private members

        #region Dependency properties

        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register(
            "IsEditable",
            typeof(bool),
            typeof(IntegerUpDown),
            new UIPropertyMetadata(false)
        );

        /// <summary>
        /// CoerceValue runs on every set, so the stored number stays within [Minimum, Maximum];
        /// OnValueChanged then refreshes ValueString and raises ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(int),
            typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(DefaultValue, OnValueChanged, CoerceValue)
        );

        /// <summary>
        /// Changing either bound re-coerces Value through OnExtremumChanged, so an existing value
        /// is pulled inside the new range.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum",
            typeof(int),
            typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(DefaultMinValue, OnExtremumChanged)
        );

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(int),
            typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(DefaultMaxValue, OnExtremumChanged)
        );

        /// <summary>
        /// Registered with ValidateChange, so setting a zero or negative step makes SetValue throw
        /// an ArgumentException instead of storing it.
        /// </summary>
        public static readonly DependencyProperty ChangeProperty = DependencyProperty.Register(
            "Change",
            typeof(int),
            typeof(IntegerUpDown),
            new UIPropertyMetadata(
                DefaultChange,
                null,
                CoerceChange
            ),
            ValidateChange
        );

        /// <summary>
        /// Text form of Value. AffectsMeasure makes layout re-measure when the text changes, and
        /// CoerceValueString normalizes the text before OnValueStringChanged copies the parsed
        /// number into Value.
        /// </summary>
        public static readonly DependencyProperty ValueStringProperty = DependencyProperty.Register(
            "ValueString",
            typeof(string),
            typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(
                DefaultValue.ToString(CultureInfo.CurrentUICulture),
                FrameworkPropertyMetadataOptions.AffectsMeasure,
                OnValueStringChanged,
                CoerceValueString
            )
        );

        public bool IsEditable {
            get {
                return (bool)GetValue(IsEditableProperty);
            }
            set {
                SetValue(IsEditableProperty, value);
            }
        }

        public int Value {
            get {
                return (int)GetValue(ValueProperty);
            }
            set {
                SetValue(ValueProperty, value);
            }
        }

        public int Minimum {
            get {
                return (int)GetValue(MinimumProperty);
            }
            set {
                SetValue(MinimumProperty, value);
            }
        }

        public int Maximum {
            get {
                return (int)GetValue(MaximumProperty);
            }
            set {
                SetValue(MaximumProperty, value);
            }
        }

        public int Change {
            get {
                return (int)GetValue(ChangeProperty);
            }
            set {
                SetValue(ChangeProperty, value);
            }
        }

        public string ValueString {
            get {
                return (string)GetValue(ValueStringProperty);
            }
            set {
                SetValue(ValueStringProperty, value);
            }
        }

        #endregion Dependency properties

        #region Routed events

        /// <summary>
        /// Bubbling event raised from OnValueChanged with the old and new numbers, and only when
        /// they differ.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int>),
            typeof(IntegerUpDown)
        );

        public event RoutedPropertyChangedEventHandler<int> ValueChanged {
            add {
                AddHandler(ValueChangedEvent, value);
            }
            remove {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        #endregion Routed events

        #region Commands

        /// <summary>
        /// Created once in the static constructor and bound at class level, so every instance
        /// shares these command objects.
        /// </summary>
        private static readonly RoutedCommand increaseCommand;
        private static readonly RoutedCommand decreaseCommand;
        private static readonly RoutedCommand validateCommand;
        private static readonly RoutedCommand resetCommand;

        /// <summary>
        /// Gets the command invoked to  increase
        /// </summary>
        /// <value>The command invoked to  increase.</value>
        public static RoutedCommand IncreaseCommand {
            get {
                return increaseCommand;
            }
        }

        /// <summary>
        /// Gets the command invoked to decrease
        /// </summary>
        /// <value>The command invoked to decrease.</value>
        public static RoutedCommand DecreaseCommand {
            get {
                return decreaseCommand;
            }
        }

        /// <summary>
        /// Gets the command invoked to validate
        /// </summary>
        /// <value>The command invoked to validate.</value>
        public static RoutedCommand ValidateCommand {
            get {
                return validateCommand;
            }
        }

        /// <summary>
        /// Gets the command invoked to reset
        /// </summary>
        /// <value>The command invoked to reset.</value>
        public static RoutedCommand ResetCommand {
            get {
                return resetCommand;
            }
        }

        #endregion Commands

        /// <summary>
        /// Points the default style key at this type so the theme's style and template are applied,
        /// then binds each command at class level. Only increase and decrease get keyboard gestures
        /// (Up and Down) and CanExecute handlers.
        /// </summary>
        static IntegerUpDown() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(typeof(IntegerUpDown)));

            //command initialization
            increaseCommand = new RoutedCommand("IncreaseCommand", typeof(IntegerUpDown));
            CommandManager.RegisterClassCommandBinding(typeof(IntegerUpDown), new CommandBinding(increaseCommand, OnIncreaseCommandExecute, IncreaseCommandCanExecute));
            CommandManager.RegisterClassInputBinding(typeof(IntegerUpDown), new InputBinding(increaseCommand, new KeyGesture(Key.Up)));

            decreaseCommand = new RoutedCommand("DecreaseCommand", typeof(IntegerUpDown));
            CommandManager.RegisterClassCommandBinding(typeof(IntegerUpDown), new CommandBinding(decreaseCommand, OnDecreaseCommandExecute, DecreaseCommandCanExecute));
            CommandManager.RegisterClassInputBinding(typeof(IntegerUpDown), new InputBinding(decreaseCommand, new KeyGesture(Key.Down)));

            validateCommand = new RoutedCommand("ValidateCommand", typeof(IntegerUpDown));
            CommandManager.RegisterClassCommandBinding(typeof(IntegerUpDown), new CommandBinding(validateCommand, OnValidateCommandExecute));

            resetCommand = new RoutedCommand("ResetCommand", typeof(IntegerUpDown));
            CommandManager.RegisterClassCommandBinding(typeof(IntegerUpDown), new CommandBinding(resetCommand, OnResetCommandExecute));

            // Allow clicking on the element to give it focus. Required because the focus behaviour is customized.
            EventManager.RegisterClassHandler(typeof(IntegerUpDown), Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown), true);
        }

        public IntegerUpDown() {
            // Default property values are not run through coercion, so Value is coerced here
            // explicitly; with the defaults, 0 becomes 1.
            base.CoerceValue(ValueProperty);
            // Brings ValueString in line with Value even when coercion left the number unchanged
            // and no change callback ran.
            UpdateValueString();

            PreviewMouseDoubleClick += new MouseButtonEventHandler(IntegerUpDown.OnPreviewMouseDoubleClick);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"></see>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // Looks up the required text box part in the template applied to this control.
            var inputTextBox = Template.FindName(PartInputTextBoxName, this) as TextBox;

            if (inputTextBox == null) {
                throw new InvalidOperationException(string.Format(
                                                        CultureInfo.CurrentUICulture,
                                                        ExceptionResource.OnApplyTemplateExceptionPartNotFound,
                                                        PartInputTextBoxName));
            }

            // The preview handler vets each keystroke before it reaches the text, and the
            // TextChanged handler corrects the text afterwards.
            inputTextBox.PreviewTextInput += new TextCompositionEventHandler(IntegerUpDown.OnPreviewTextInput);

            inputTextBox.TextChanged += new TextChangedEventHandler(inputTextBox_TextChanged);
        }

        /// <summary>
        /// Called when [text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void inputTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Corrects the text after any change: empty text becomes Minimum, parsable text
            // outside [Minimum, Maximum] is replaced with the current ValueString, and unparsable
            // text is left as it is. Setting Text here raises TextChanged again, and the second
            // pass finds in-range text and stops.
            var tb = sender as TextBox;
            if (tb != null) {
                // The bounds come from the IntegerUpDown found by walking up from the text box.
                var iud = TreeHelper.FindAncestor(typeof (IntegerUpDown), tb) as IntegerUpDown;
                if (string.IsNullOrEmpty(tb.Text)) {
                    tb.Text = iud.Minimum.ToString(CultureInfo.CurrentCulture);
                } else {
                    int intResult = int.MinValue;
                    bool result = int.TryParse(tb.Text, out intResult);
                    if (result) {
                        // Example: with Maximum 100, pasted text "250" parses but is too large, so
                        // the box shows the last ValueString again.
                        if ((intResult > iud.Maximum) || (intResult < iud.Minimum)) {
                            tb.Text = ValueString;
                        }
                    }
                }
            }
        }

        static void OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Finds the nearest ButtonBase at or above the element that was double-clicked.
            var ancestor = TreeHelper.FindVisualAncestor<ButtonBase>(e.OriginalSource as Visual);

            if (ancestor != null && ancestor.Command != null) {
                // Runs that button's command one extra time with the button's own parameter.
                ancestor.Command.Execute(ancestor.CommandParameter);
            }

            //do not allow double - click on a button to bubble outside of the UC
            e.Handled = true;
        }

        /// <summary>
        /// Rejects a keystroke by setting Handled to true when the text it would produce is not an
        /// integer or lies outside [Minimum, Maximum]. Accepted input is left unhandled so the
        /// TextBox inserts it.
        /// </summary>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e) {
            var textBox = sender as TextBox;
            if (textBox != null) {
                var integerUpDown = TreeHelper.FindAncestor(typeof(IntegerUpDown), textBox) as IntegerUpDown;
                var stringBuilder = new StringBuilder(textBox.Text);
                // The candidate text replaces the selected characters at the caret with the typed
                // text. Example: text "12", caret at 2, no selection, typed "3" gives "123"; with
                // Maximum 100 that is rejected and the 3 never appears.
                stringBuilder.Remove(textBox.CaretIndex, textBox.SelectionLength);
                stringBuilder.Insert(textBox.CaretIndex, e.Text);
                string newValue = stringBuilder.ToString();

                int result;
                if (int.TryParse(newValue, out result)) {
                    if (result > integerUpDown.Maximum || result < integerUpDown.Minimum) {
                        e.Handled = true;
                    } else {
                        e.Handled = false;
                    }
                } else {
                    // Text that does not parse, such as a lone minus sign or a letter, is rejected
                    // as well.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Cuts off the base.OnMouseLeftButtonDown to give keyboard focus
        /// </summary>
        private new static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Registered with handledEventsToo, so it runs even when an inner element already
            // handled the mouse press. Focus is taken only if it is not already inside the
            // control, and the event is marked handled when focusing succeeds or when it was
            // handled before.
            var upDown = sender as IntegerUpDown;
            if (upDown != null && !upDown.IsKeyboardFocusWithin) {
                e.Handled = upDown.Focus() || e.Handled;
            }
        }

        private void UpdateValueString() {
            // Formats with the UI culture; CoerceValueString then re-formats the parsed number
            // before it is stored.
            ValueString = Value.ToString(CultureInfo.CurrentUICulture);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs args) {
            var host = d as IntegerUpDown;
            var oldValue = (int)args.OldValue;
            var newValue = (int)args.NewValue;

            //this part would be inappropriate if Value property were not two - way
            if (host != null) {
                // After every change callback the Value binding, if there is one, is told to
                // re-read its source, whether or not the number changed.
                BindingExpression expression = host.GetBindingExpression(IntegerUpDown.ValueProperty);
                if (expression != null) {
                    expression.UpdateTarget();
                }
            }

            // Equal old and new values skip both the text update and the event, which also ends
            // the round trip between Value and ValueString.
            if (host != null && oldValue != newValue) {
                host.UpdateValueString();
                host.RaiseEvent(new RoutedPropertyChangedEventArgs<int>(oldValue, newValue, IntegerUpDown.ValueChangedEvent));
            }
        }

        private static void OnValueStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var host = d as IntegerUpDown;
            int newValue;
            // Reads the coerced ValueString and sets Value only when the number differs, so the
            // cycle through OnValueChanged, which writes ValueString again, stops after one pass.
            // Example: with Value 10 and Maximum 100, setting ValueString to "500" coerces Value
            // to 100 and rewrites ValueString as "100".
            if (host != null && int.TryParse(host.ValueString, out newValue) && newValue != host.Value) {
                host.Value = newValue;
            }
        }

        /// <summary>
        /// Coerces the Value property.
        /// </summary>
        /// <param name="d">The dependency object</param>
        /// <param name="value">The value to coerce.</param>
        /// <returns>The coerced value.</returns>
        private static object CoerceValue(DependencyObject d, object value) {
            var host = d as IntegerUpDown;
            if (host != null) {
                int newValue;
                // The value is parsed from its text and, when it parses, clamped by Math.Min with
                // Maximum and then Math.Max with Minimum. Example: bounds 1 and 100 with input 250
                // give Math.Min(100, 250) = 100, then Math.Max(1, 100) = 100. If Minimum exceeds
                // Maximum, Minimum wins: with bounds 10 and 5, the input 7 becomes 10.
                bool isParsed = int.TryParse(value.ToString(), out newValue);
                if (isParsed) {
                    return Math.Max(host.Minimum, Math.Min(host.Maximum, newValue));
                }

                // Unparsable input keeps the current Value.
                return host.Value;
            }

            return value;
        }

        private static object CoerceValueString(DependencyObject d, object baseValue) {
            var host = d as IntegerUpDown;
            if (host != null) {
                var stringValue = baseValue as string;
                int newValue;
                // Valid text is re-formatted, so "007" becomes "7". Null, empty or non-integer
                // text is replaced by Minimum's text, which OnValueStringChanged then copies into
                // Value.
                if (!string.IsNullOrEmpty(stringValue) && int.TryParse(stringValue, out newValue)) {
                    return newValue.ToString(CultureInfo.CurrentCulture);
                }

                return host.Minimum.ToString();
            }

            return baseValue;
        }

        private static void OnExtremumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var host = d as IntegerUpDown;
            if (host != null) {
                // Re-runs coercion on Value so it is clamped to the new bounds. Example: Value 50
                // with Maximum set to 20 gives Value 20.
                host.CoerceValue(ValueProperty);
            }
        }

        /// <summary>
        /// Validates the Change property.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <returns> true if the new value is valid; otherwise, false. </returns>
        private static bool ValidateChange(object value) {
            int newValue;

            // Accepts only a non-null value whose text parses to an integer greater than zero.
            return value != null
                && int.TryParse(value.ToString(), out newValue)
                && (newValue > 0);
        }

        /// <summary>
        /// Coerces the Change property.
        /// </summary>
        /// <param name="d">The dependency object</param>
        /// <param name="value">The value to change.</param>
        /// <returns>The coerced value.</returns>
        private static object CoerceChange(DependencyObject d, object value) {
            var host = d as IntegerUpDown;
            if (host != null) {
                int newValue;
                // Any integer passes through unchanged; otherwise the current step is kept.
                // DefaultChange is returned when the object is not an IntegerUpDown.
                if (value != null && int.TryParse(value.ToString(), out newValue)) {
                    return newValue;
                }

                return host.Change;
            } else {
                return DefaultChange;
            }
        }

        #region Commands

        private static void OnValidateCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                // Moves focus from the element that raised the command to the next element in tab
                // order, and changes nothing else.
                var originalElement = e.OriginalSource as FrameworkElement;
                if (originalElement != null) {
                    originalElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }

        private static void OnResetCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                var originalElement = e.OriginalSource as FrameworkElement;
                if (originalElement != null) {
                    // Saves ValueString before focus moves and writes it back afterwards, so any
                    // change made to ValueString during the focus change is overwritten by the
                    // saved text.
                    string temp = host.ValueString;
                    originalElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    host.ValueString = temp;
                }
            }
        }

        #region Decrease Command

        private static void DecreaseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                // Enabled only when a full step stays at or above Minimum, so the value never
                // jumps partway to the bound. Example: Minimum 1, Change 5, Value 4 gives 4 >= 6,
                // which is false, so the command is disabled.
                e.CanExecute = host.Value >= host.Minimum + host.Change;
            }
        }

        private static void OnDecreaseCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                host.OnDecrease();
            }
        }

        #endregion

        #region Increase Command

        private static void IncreaseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                // Mirror of the decrease check against Maximum. With Maximum 100 and Change 5,
                // increase is allowed up to Value 95, which steps to 100.
                e.CanExecute = host.Value <= host.Maximum - host.Change;
            }
        }

        private static void OnIncreaseCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            var host = sender as IntegerUpDown;
            if (host != null) {
                host.OnIncrease();
            }
        }

        /// <summary>
        /// Increments the value
        /// </summary>
        protected virtual void OnIncrease() {
            // Makes the same bound check as IncreaseCommandCanExecute, so a direct call outside
            // the command also never steps past Maximum. Setting Value still goes through coercion
            // and OnValueChanged.
            if (Value <= Maximum - Change) {
                Value += Change;
            }
        }

        /// <summary>
        /// Decrements the value
        /// </summary>
        protected virtual void OnDecrease() {
            // Makes the same bound check as DecreaseCommandCanExecute, so a direct call never
            // steps below Minimum.
            if (Value >= Minimum + Change) {
                Value -= Change;
            }
        }

        #endregion

        #endregion
    }
}
