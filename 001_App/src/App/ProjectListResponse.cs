/*
 * Wraps a list of ProjectRecord2 entries in its Projects property; the list is stored by reference
 * and is null until assigned.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class ProjectListResponse
    {
        private IList<ProjectRecord2> _projects;

        public IList<ProjectRecord2> Projects
        {
            get
            {
                return _projects;
            }
            set
            {
                _projects = value;
            }
        }
    }

}
