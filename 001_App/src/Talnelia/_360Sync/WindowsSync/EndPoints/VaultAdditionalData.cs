/*
 * Holds three plain settable options with no checks of their own: two flags that start false and
 * an array of lifecycle state names.
 */
namespace Talnelia._360Sync.WindowsSync.EndPoints
{
    public class VaultAdditionalData
    {
        public VaultAdditionalData() { }

        private bool mReleasedOnly = false;
        public bool ReleasedOnly
        {
            get { return mReleasedOnly; }
            set { mReleasedOnly = value; }
        }

        private bool mDeleteUnconditionally = false;
        public bool DeleteUnconditionally
        {
            get { return mDeleteUnconditionally; }
            set { mDeleteUnconditionally = value; }
        }

        /// <summary>
        /// Stays null until assigned, not an empty array, so code that reads it must handle the
        /// unset case.
        /// </summary>
        private string[] mSelectedLifecycleStates;
        public string[] SelectedLifecycleStates
        {
            get { return mSelectedLifecycleStates; }
            set { mSelectedLifecycleStates = value; }
        }
    }
}
