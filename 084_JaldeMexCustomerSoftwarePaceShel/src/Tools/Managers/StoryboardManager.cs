/*
 * Gives storyboards string ids through an attached property and plays them by id from code.
 * Setting the Id on a Storyboard records it in a shared registry, and PlayStoryboard restarts it
 * and optionally runs a callback once when it completes.
 */
namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools.Managers
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Media.Animation;

  /// <summary>
  /// Story board manager class.
  /// </summary>
  public static class StoryboardManager
  {
    #region Static fields
    /// <summary>
    /// Static, so it is shared by the whole application, and the most recent storyboard given an id
    /// replaces any earlier one.
    /// </summary>
    private static readonly Dictionary<string, Storyboard> Storyboards = new Dictionary<string, Storyboard>();

    public static readonly DependencyProperty IdProperty =
      DependencyProperty.RegisterAttached(
      "Id",
      typeof(string),
      typeof(StoryboardManager),
      new PropertyMetadata(null, IdChanged));
    #endregion

    #region Static methods
    private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      var sb = obj as Storyboard;
      // Only Storyboard targets are registered, and a null id is ignored; changing an id adds the
      // new key but leaves the old key pointing at the same storyboard.
      if (sb == null)
        return;

      var key = e.NewValue as string;

      if (key == null)
        return;

      if (Storyboards.ContainsKey(key))
      {
        Storyboards[key] = sb;
      }
      else
      {
        Storyboards.Add(key, sb);
      }
    }

    public static void PlayStoryboard(string id)
    {
      PlayStoryboard(id, null, null);
    }

    public static void PlayStoryboard(string id, Callback callback, object state)
    {
      // For an unknown id the callback runs at once, synchronously, so callers waiting on it still
      // continue.
      if (!Storyboards.ContainsKey(id))
      {
        if (callback != null)
          callback(state);

        return;
      }

      Storyboard storyboard = Storyboards[id];
      if (callback != null)
      {
        EventHandler handler = null;
        handler = (sender, args) =>
        {
          // The handler removes itself at the first completion, so each call's callback runs at
          // most once.
          storyboard.Completed -= handler;
          callback(state);
        };
        storyboard.Completed += handler;
      }

      // Stopping first makes Begin restart the storyboard from its start even if it is already
      // running.
      storyboard.Stop();
      storyboard.Begin();
    }

    public static void SetId(DependencyObject obj, string id)
    {
      obj.SetValue(IdProperty, id);
    }

    public static string GetId(DependencyObject obj)
    {
      return obj.GetValue(IdProperty) as string;
    }
    #endregion
  }
}
