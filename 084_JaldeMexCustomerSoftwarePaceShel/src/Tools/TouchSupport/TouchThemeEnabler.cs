namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools.TouchSupport
{
  using System;
  using System.Collections;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Class which allows to enable the touch mode by applying the tablet theme resources.
  /// </summary>
  public static class TouchThemeEnabler
  {
    #region Static methods
    /// <summary>
    /// Applies the tablet theme resources.
    /// </summary>
    /// <param name="application">The application to apply resources.</param>
    public static void ApplyTabletThemes(Application application)
    {
      // The tablet dictionary's value always replaces any existing resource of the same key,
      // wherever in the merged tree it was defined.
      ResourceDictionary applicationResources = application.Resources;
      var tabletResources = new ResourceDictionary();

      tabletResources.Source = new Uri("pack://application:,,,/JaldeMex.Shell;component/themes/shelldictionaryfortablet.xaml");
      foreach (DictionaryEntry entry in tabletResources)
      {
        // Only styles, control templates, thicknesses and doubles are taken over; every other
        // entry of the tablet dictionary is ignored.
        if (entry.Value is Style || entry.Value is ControlTemplate || entry.Value is Thickness || entry.Value is Double)
        {
          if (application.TryFindResource(entry.Key.ToString()) != null)
          {
            //Replace
            ResourceDictionary parentDictionary = FindDictionaryFromResource(entry.Key, applicationResources);
            // A key can be defined in several merged dictionaries, so every copy is removed until
            // none is found; the tablet value is then the only definition left.
            while (parentDictionary != null)
            {
              parentDictionary.Remove(entry.Key);
              parentDictionary = FindDictionaryFromResource(entry.Key, applicationResources);
            }

            // Add throws on an existing key, hence the check.
            if (!applicationResources.Contains(entry.Key))
            {
              applicationResources.Add(entry.Key, entry.Value);
            }
          }
          else
          {
            applicationResources.Add(entry.Key, entry.Value);
          }
        }
      }
    }

    /// <summary>
    /// Finds the dictionary which contains given key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="parentResourceDictionary">The parent resources.</param>
    /// <returns>
    /// A resource dictionary containing key.
    /// </returns>
    private static ResourceDictionary FindDictionaryFromResource(object key, ResourceDictionary parentResourceDictionary)
    {
      // The dictionary itself is searched before its merged dictionaries, depth-first; the first
      // match wins, and null means no match anywhere.
      if (parentResourceDictionary == null || ContainKey(key, parentResourceDictionary))
      {
        return parentResourceDictionary;
      }

      ResourceDictionary resourceDictionary = null;
      foreach (ResourceDictionary dico in parentResourceDictionary.MergedDictionaries)
      {
        resourceDictionary = FindDictionaryFromResource(key, dico);
        if (resourceDictionary != null)
        {
          break;
        }
      }

      return resourceDictionary;
    }

    /// <summary>
    /// Check if a resource dictionary contains a specific key.
    /// </summary>
    /// <param name="searchedKey">The searched key.</param>
    /// <param name="parentResourceDictionary">The parent resource dictionary.</param>
    /// <returns>
    /// Indicate that the resource dictionary contains the key.
    /// </returns>
    private static bool ContainKey(object searchedKey, ResourceDictionary parentResourceDictionary)
    {
      foreach (object key in parentResourceDictionary.Keys)
      {
        // Keys are matched by their ToString text, so keys of different types with the same text
        // count as equal.
        if (searchedKey.ToString() == key.ToString())
        {
          return true;
        }
      }

      return false;
    }
    #endregion
  }
}
