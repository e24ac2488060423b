/*
 * Ladder property control that holds three string dependency properties and derives from them the
 * text to show and whether a footer node is present. The static constructor keys its default style
 * to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderProperty : Control
  {
    public static readonly DependencyProperty TextProperty =
      DependencyProperty.Register("Text", typeof(string),
      typeof(ReportLadderProperty), new UIPropertyMetadata(string.Empty));

    public static readonly DependencyProperty FuturTextProperty =
      DependencyProperty.Register("FuturText", typeof(string),
      typeof(ReportLadderProperty), new UIPropertyMetadata(string.Empty));

    public static readonly DependencyProperty FooterNodeProperty =
      DependencyProperty.Register("FooterNode", typeof(string),
      typeof(ReportLadderProperty), new UIPropertyMetadata(string.Empty));

    /// <summary>
    /// Computed on each read rather than stored, so it raises no change notification when
    /// FooterNode changes later.
    /// </summary>
    public bool DisplayFooterNode { get { return !string.IsNullOrEmpty(FooterNode); } }

    /// <summary>
    /// Picks the first usable value in this order: FooterNode, then FuturText, then Text. FuturText
    /// and Text are skipped when they are a bare "%". For example, FooterNode "", FuturText "%" and
    /// Text "%I0.1" give "%I0.1". If none of the three is usable, the result is empty. Like
    /// DisplayFooterNode, this value is computed on read and raises no change notification.
    /// </summary>
    public string DisplayedText
    {
      get
      {
        if(!string.IsNullOrEmpty(FooterNode)) return FooterNode;
        if (!string.IsNullOrEmpty(FuturText) && !FuturText.Equals("%")) return FuturText;
        if (!string.IsNullOrEmpty(Text) && !Text.Equals("%")) return Text;
        return string.Empty;
      }
    }

    public string Text
    {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }

    public string FuturText
    {
      get { return (string)GetValue(FuturTextProperty); }
      set { SetValue(FuturTextProperty, value); }
    }

    public string FooterNode
    {
      get { return (string)GetValue(FooterNodeProperty); }
      set { SetValue(FooterNodeProperty, value); }
    }

    static ReportLadderProperty()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderProperty), new FrameworkPropertyMetadata(typeof(ReportLadderProperty)));
    }
  }
}
