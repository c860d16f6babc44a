/*
 * Holds a single status string in the lower-case property status; it is null until assigned and is
 * never checked.
 */
namespace App
{
    internal sealed class JobStatus
    {
        private string _status;

        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
    }

}
