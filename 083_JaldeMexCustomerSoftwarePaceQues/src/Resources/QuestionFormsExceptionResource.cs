namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Resources {
    /// <summary>
    ///   Messages shown when the question forms GUI fails to carry out a user's action.
    /// </summary>
    internal class QuestionFormsExceptionResource {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Resources.QuestionFormsExceptionResource", typeof(QuestionFormsExceptionResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The selected file could not be loaded as an image..
        /// </summary>
        internal static string ErrorLoadFileMessage {
            get {
                return ResourceManager.GetString("ErrorLoadFileMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load file.
        /// </summary>
        internal static string ErrorLoadFileTitle {
            get {
                return ResourceManager.GetString("ErrorLoadFileTitle");
            }
        }
    }
}
