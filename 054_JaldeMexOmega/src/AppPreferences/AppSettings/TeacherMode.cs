/*
 * Holds one shared teacher-mode flag that notifies on change, plus a key sequence matcher whose
 * progress persists across calls to IsCompletedBy. The matcher only reports completion and never
 * changes IsTeacher; that is left to the caller.
 */
using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public class TeacherMode : NotifyPropertyChangedBase
    {
        private readonly List<Key> Konami = new List<Key>()
    {
        Key.T,
        Key.E,
        Key.S,
        Key.T,
    };

        private static readonly TeacherMode instance = new TeacherMode();

        private bool isTeacher = false;

        public static TeacherMode Instance
        { get { return instance; } }

        public bool IsTeacher
        {
            get
            {
                return isTeacher;
            }
            set
            {
                isTeacher = value;
                OnPropertyChanged("IsTeacher");
            }
        }

        /// <summary>
        /// Index of the last matched key; -1 means nothing is matched yet.
        /// </summary>
        private int myIndex { get; set; } = -1;

        /// <summary>
        /// Advances on the next expected key, restarts at 0 on a T, and otherwise resets to -1;
        /// while index 1 is matched, Up leaves progress unchanged. For example, the keys T, E, T,
        /// E, S, T return true only on the last key, because the second T restarts the match at 0.
        /// </summary>
        public bool IsCompletedBy(Key myKey)
        {
            if (Konami[myIndex + 1] == myKey)
            {
                myIndex += 1;
            }
            else if (myIndex == 1 && myKey == Key.Up)
            {
                // Do nothing
            }
            else
            {
                if (Konami[0] == myKey)
                {
                    myIndex = 0;
                }
                else
                {
                    myIndex = -1;
                }
            }

            if (myIndex == Konami.Count - 1)
            {
                // Resetting before returning makes the next key start a new attempt and keeps
                // myIndex + 1 inside the list on the next call.
                myIndex = -1;
                return true;
            }

            return false;
        }
    }
}
