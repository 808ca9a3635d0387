using System;
using Velvotra.Veldelio.Commons.Contracts;

namespace Velvotra.Veldelio.UI.Agents
{
    /// <summary>
    /// What the return callback receives for a service method that returns nothing.
    /// </summary>
    [Serializable]
    public class Response : BaseResponse
    {
    }

    /// <summary>
    /// What the exception callback receives when a call fails; the failure is the inner
    /// exception.
    /// </summary>
    [Serializable]
    public class CommunicationException : Exception
    {
        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
