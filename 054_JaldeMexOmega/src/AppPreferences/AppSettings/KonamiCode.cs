using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Tracks a key sequence that, once typed in full, the caller can use to unlock admin options.
    /// </summary>
    public class KonamiCode : NotifyPropertyChangedBase
    {
        //Singleton
        private static KonamiCode instance = new KonamiCode();
        public static KonamiCode Instance => instance;

        private List<Key> Konami = new List<Key> { Key.P, Key.U, Key.G };
        /// <summary>
        /// Index into Konami of the last key matched; -1 means nothing is matched yet.
        /// </summary>
        private int myIndex { get; set; } = -1;

        public KonamiCode()
        {
            
        }

        private bool isAdmin;
        public bool IsAdmin
        {
            get => isAdmin;
            set
            {
                isAdmin = value;
                OnPropertyChanged();
                // ShowDatapoints depends on IsAdmin, so bindings to it must be refreshed too.
                OnPropertyChanged(nameof(ShowDatapoints));
            }
        }
        private bool showDatapoints;
        public bool ShowDatapoints
        {
            // Stays false while not admin, even if it was set to true.
            get => IsAdmin && showDatapoints;
            set
            {
                showDatapoints = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A wrong key restarts the sequence: at the first step if it is P, otherwise from nothing.
        /// Key.Up right after "P U" keeps the progress. A full match resets and returns true once.
        /// </summary>
        public bool IsCompletedBy(Key myKey)
        {
            if (Konami[myIndex + 1] == myKey)
                myIndex++;
            else if (myIndex != 1 || myKey != Key.Up)
            {
                if (Konami[0] == myKey)
                    myIndex = 0;
                else
                    myIndex = -1;
            }

            if (myIndex == Konami.Count - 1)
            {
                myIndex = -1;
                return true;
            }
            return false;
        }
    }
}
