/*
 * Defines an exception that carries a message and wraps the exception that caused it.
 */
using System;

namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    public class RepositoryException : Exception
    {
        public RepositoryException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
