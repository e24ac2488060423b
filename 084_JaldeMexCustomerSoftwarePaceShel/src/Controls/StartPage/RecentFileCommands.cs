/*
 * Attached properties that make a mouse press on any UIElement run a command. Setting OpenCommand
 * from null to a command hooks a MouseDown handler, and clearing it unhooks that handler. On a
 * press, any mouse button, the handler runs the element's current command with MouseEventParameter
 * as the argument, or with the element itself when that parameter is null. It then marks the event
 * handled.
 */
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage
{
    public sealed class RecentFileCommands
    {
        /// <summary>
        /// Members are all static, and the private constructor blocks instances.
        /// </summary>
        private RecentFileCommands()
        {
        }

        public static readonly DependencyProperty OpenCommandProperty =
            DependencyProperty.RegisterAttached("OpenCommand", typeof(ICommand),
            typeof(RecentFileCommands), new FrameworkPropertyMetadata(null, OnOpenCommandChanged));

        public static ICommand GetOpenCommand(DependencyObject dependencyObject)
        {
            return (ICommand)dependencyObject.GetValue(OpenCommandProperty);
        }

        public static void SetOpenCommand
            (DependencyObject dependencyObject, ICommand value)
        {
            dependencyObject.SetValue(OpenCommandProperty, value);
        }

        private static void OnOpenCommandChanged
            (DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var element = target as UIElement;
            if (element != null)
            {
                // Only null-to-command and command-to-null changes touch the subscription, so
                // replacing one command with another keeps the single handler. The handler reads
                // the current value at click time.
                if (e.OldValue == null && e.NewValue != null)
                {
                    // Passing true makes the handler run even when a child element has already
                    // marked the press handled.
                    element.AddHandler(UIElement.MouseDownEvent,
                        new MouseButtonEventHandler(UiElementMouseLeftButtonDown), true);
                }
                else if (e.OldValue != null && e.NewValue == null)
                {
                    element.RemoveHandler(UIElement.MouseDownEvent,
                        new MouseButtonEventHandler(UiElementMouseLeftButtonDown));
                }
            }
        }

        private static void UiElementMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as UIElement;
            if (element != null)
            {
                var command = (ICommand)element.GetValue(OpenCommandProperty);
                if (command != null)
                {
                    var routedCommand = command as RoutedCommand;
                    var eventParam = element.GetValue(MouseEventParameterProperty);
                    if (eventParam == null)
                    {
                        eventParam = element;
                    }

                    // A RoutedCommand is raised with the element as target, so command bindings up
                    // its tree can execute it. Other ICommand objects are called directly.
                    if (routedCommand != null)
                    {
                        routedCommand.Execute(eventParam, element);
                    }
                    else
                    {
                        command.Execute(eventParam);
                    }
                    // Marking the press handled keeps it from reaching ancestors' ordinary
                    // MouseDown handlers.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Optional argument passed to the command, and null means the element itself is passed.
        /// </summary>
        public static readonly DependencyProperty MouseEventParameterProperty =
            DependencyProperty.RegisterAttached("MouseEventParameter", typeof(object),
            typeof(RecentFileCommands), new FrameworkPropertyMetadata(null));

        public static object GetMouseEventParameter(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(MouseEventParameterProperty);
        }

        public static void SetMouseEventParameter
            (DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(MouseEventParameterProperty, value);
        }
    }
}
