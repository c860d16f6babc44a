/*
 * Declares two exception types that carry only a message, and a ServiceType enum nested in
 * ServiceTypes whose two members are fixed at 0 and 1.
 */
using System;

namespace App
{
    internal sealed class DocumentAccessException : Exception
    {
        public DocumentAccessException(string message) : base(message)
        {
        }
    }

    internal sealed class DocumentStorageException : Exception
    {
        public DocumentStorageException(string message) : base(message)
        {

        }
    }

    public sealed class ServiceTypes
    {
        public ServiceTypes()
        {
        }

        public enum ServiceType
        {
            Documents = 0,
            ProjectSightRFI = 1
        }
    }

}
