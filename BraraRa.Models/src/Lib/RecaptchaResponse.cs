/*
 * Maps a reCAPTCHA verification reply through Newtonsoft.Json; the JsonProperty attributes bind
 * the lower-case and hyphenated JSON keys to these properties.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Lib
{
    public class RecaptchaResponse
    {
        #region Public Properties
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("hostname")]
        public string Hostname { get; set; }
        [JsonProperty("challenge_ts")]
        public DateTime? ChallengeTimeStamp { get; set; }
        [JsonProperty("error-codes")]
        public List<string> ErrorCodes { get; set; }
        #endregion
    }
}
