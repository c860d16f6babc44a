/*
 * Holds a single ModifiedOn time, used as FileRecord2.LastUpdate; it reads as DateTime.MinValue if
 * never assigned.
 */
using System;

namespace App
{
    internal sealed class UpdateInfo2
    {
        private DateTime _modifiedOn;

        public DateTime ModifiedOn
        {
            get
            {
                return _modifiedOn;
            }
            set
            {
                _modifiedOn = value;
            }
        }
    }

}
