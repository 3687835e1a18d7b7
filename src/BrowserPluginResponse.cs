using System;
using Newtonsoft.Json;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// A response that is sent back to the browser plugin.
    /// </summary>
    [JsonObject]
    public class BrowserPluginResponse
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserPluginResponse" /> class.
        /// </summary>
        public BrowserPluginResponse()
        {
            // The state defaults to Error, so a response that is never explicitly marked
            // successful reports failure.
            this.State = ResponseState.ResponseState_Error;
            // Empty strings rather than null keep these fields as "" in the JSON until they are
            // set.
            this.ErrorMessage = string.Empty;
            this.ErrorDetails = string.Empty;
            // The client matches the reply to its request by RequestId. An empty Guid means none
            // was copied from the request.
            this.ResponseData = null;
            this.RequestId = Guid.Empty;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the string representation of the command that was run.
        /// </summary>
        [JsonProperty]
        public string Command
        {
            get
            {
                // The name of the command that was run, echoed back to the caller.
                return this.command;
            }

            set
            {
                this.command = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command was successful or not.
        /// </summary>
        [JsonProperty]
        public ResponseState State
        {
            get
            {
                // This is the success flag the client checks first. It keeps the Error default
                // from the constructor until it is set explicitly.
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// Gets or sets an error code for the command, which may be an enum value from <see cref="ResponseErrorCode"/>.
        /// </summary>
        [JsonProperty]
        public ResponseErrorCode ErrorCode
        {
            get
            {
                // The error code is left at its enum default unless something sets it.
                return this.errorCode;
            }

            set
            {
                this.errorCode = value;
            }
        }

        /// <summary>
        /// Gets or sets an error message related to the cause of the error.
        /// </summary>
        [JsonProperty]
        public string ErrorMessage
        {
            get
            {
                // The message is kept as an empty string when there is no error, not null.
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
            }
        }

        /// <summary>
        /// Gets or sets details about the error.
        /// </summary>
        [JsonProperty]
        public string ErrorDetails
        {
            get
            {
                // The details are kept as an empty string when there is no error, not null.
                return this.errorDetails;
            }

            set
            {
                this.errorDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the extra data in a key value pair storage.
        /// </summary>
        [JsonProperty]
        public object ResponseData
        {
            get
            {
                // This holds any serializable object. Its shape depends on the command.
                return this.responseData;
            }

            set
            {
                this.responseData = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique request ID that corresponds to the request that they sent.
        /// </summary>
        [JsonProperty]
        public System.Guid RequestId
        {
            get
            {
                // The request id is echoed back so a client with several requests in flight can
                // pair each reply with its request.
                return this.requestId;
            }

            set
            {
                this.requestId = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// A null or non-JSON input makes Json.NET either throw or return null, so callers must
        /// handle both.
        /// </summary>
        public static BrowserPluginResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<BrowserPluginResponse>(json);
        }

        /// <summary>
        /// The output is compact, single-line JSON, ready to send as one websocket text frame.
        /// </summary>
        public string ToJson()
        {
            // Json.NET includes null members by default, so ResponseData is written as null when
            // unset.
            return JsonConvert.SerializeObject(this, Formatting.None);
        }

        #endregion

        #region private variables

        /// <summary>
        /// Value for <see cref="Command"/>.
        /// </summary>
        private string command;

        /// <summary>
        /// Value for <see cref="State"/>.
        /// </summary>
        private ResponseState state;

        /// <summary>
        /// Value for <see cref="ErrorCode"/>
        /// </summary>
        private ResponseErrorCode errorCode;

        /// <summary>
        /// Value for <see cref="ErrorMessage"/>.
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Value for <see cref="ErrorDetails"/>.
        /// </summary>
        private string errorDetails;

        /// <summary>
        /// Value for <see cref="ResponseData"/>.
        /// </summary>
        private object responseData;

        /// <summary>
        /// Value for <see cref="RequestId"/>.
        /// </summary>
        private Guid requestId;

        #endregion 
    }
}
