using BraraRa.Models.Lib.Exceptions;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    /// <summary>
    /// Defines a structure for API responses
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// The message list is always created, so Add never meets a null list on a new instance.
        /// </summary>
        public ApiResponse()
        {
            ApiMessages = new List<ApiMessage>();
        }

        public ApiResponse(bool success) : this()
        {
            Success = success;
        }

        /// <summary>
        /// Contains API response messages
        /// </summary>
        public List<ApiMessage> ApiMessages { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// A enum that is meant to provide some context to Mediator so that it can return
        /// more verbose/specific messages to the client
        /// </summary>
        public ExceptionEnums ExceptionEnum { get; set; }

        /// <summary>
        /// Builds a failure carrying one Error-level message, with ExceptionEnum left at its
        /// default.
        /// </summary>
        public static ApiResponse CreateFailedResponse(string message)
        {
            ApiResponse response = new ApiResponse(false);
            response.ApiMessages.Add(new ApiMessage(message) { MessageLevel = ApiMessageLevel.Error });
            return response;
        }

        /// <summary>
        /// Same as above, and it also sets ExceptionEnum so callers can map the failure to specific
        /// text.
        /// </summary>
        public static ApiResponse CreateFailedResponse(string message, ExceptionEnums ex)
        {
            ApiResponse response = new ApiResponse(false);
            response.ApiMessages.Add(new ApiMessage(message) { MessageLevel = ApiMessageLevel.Error });
            response.ExceptionEnum = ex;
            return response;
        }

        /// <summary>
        /// Success with no messages and the default ExceptionEnum.
        /// </summary>
        public static ApiResponse CreateSuccessfullResponse()
        {
            return new ApiResponse(true);
        }        
    }

    /// <summary>
    /// Defines a structure for API responses
    /// </summary>
    public class ApiResponse<TResponseData>
    {
        /// <summary>
        /// The same as the non-generic type, with a typed Data payload added.
        /// </summary>
        public ApiResponse()
        {
            ApiMessages = new List<ApiMessage>();
        }

        public ApiResponse(bool success) : this()
        {
            Success = success;
        }

        /// <summary>
        /// Constructor to call when there is success data to capture
        /// </summary>
        /// <param name="success"></param>
        /// <param name="data"></param>
        public ApiResponse(bool success, TResponseData data) : this(success)
        {
            Data = data;
        }

        public TResponseData Data { get; set; }

        /// <summary>
        /// A enum that is meant to provide some context to Mediator so that it can return
        /// more verbose/specific messages to the client
        /// </summary>
        public ExceptionEnums ExceptionEnum { get; set; }

        /// <summary>
        /// Contains API response messages
        /// </summary>
        public List<ApiMessage> ApiMessages { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Data stays at default(TResponseData), which is null for reference types.
        /// </summary>
        public static ApiResponse<TResponseData> CreateFailedResponse(string message)
        {
            ApiResponse<TResponseData> response = new ApiResponse<TResponseData>(false);
            response.ApiMessages.Add(new ApiMessage(message) { MessageLevel = ApiMessageLevel.Error });
            return response;
        }

        public static ApiResponse<TResponseData> CreateFailedResponse(string message, ExceptionEnums ex)
        {
            ApiResponse<TResponseData> response = new ApiResponse<TResponseData>(false);
            response.ApiMessages.Add(new ApiMessage(message) { MessageLevel = ApiMessageLevel.Error });
            response.ExceptionEnum = ex;
            return response;
        }

        /// <summary>
        /// Success with the given data; a null data value is accepted.
        /// </summary>
        public static ApiResponse<TResponseData> CreateSuccessfullResponse(TResponseData data)
        {
            return new ApiResponse<TResponseData>(true, data);
        }
    }
}
