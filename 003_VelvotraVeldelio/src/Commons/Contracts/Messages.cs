using System;

namespace Velvotra.Veldelio.Commons.Contracts {
    /// <summary>
    /// Id is never assigned here; it stays Guid.Empty until a caller sets it.
    /// </summary>
    [Serializable]
    public class BaseMessage {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BaseMessage() {
            // Uses local time, so messages created on machines in different time zones are not
            // directly comparable.
            DateTime = DateTime.Now;
        }

        /// <summary>
        /// The unique Identifier of this Message
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// A Creation date
        /// </summary>
        public DateTime DateTime { get; set; }
    }

    /// <summary>
    /// Base implementation of a request message.
    /// </summary>
    [Serializable]
    public class BaseRequest : BaseMessage {
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseRequest() : base() {}
    }

    /// <summary>
    /// Adds nothing to BaseMessage; exists so responses can be typed apart from requests.
    /// </summary>
    [Serializable]
    public class BaseResponse:BaseMessage{
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BaseResponse() : base(){}
    }
}
