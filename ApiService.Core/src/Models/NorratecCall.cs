/*
 * Records one HTTP call's request, payload, response, timing, status and any exception. Setting
 * Response also fills StatusCode, and disposing the record disposes the response.
 */
using System;

using ApiService.Common.Enums;

using Flurl.Http;

namespace ApiService.Core.Models {
    public record NorratecCall : IDisposable {
        private bool   _isDisposed;
        private IFlurlResponse _response;

        public IFlurlRequest    Request    { get; set; }
        public string           Payload    { get; set; }
        public IFlurlResponse   Response {
            get => _response;
            set {
                _response  = value;
                // The numeric status is cast straight to the enum, and value is read without a
                // null check, so assigning null throws here.
                StatusCode = (HttpResponseStatusCode)value.StatusCode;
            }
        }

        public HttpResponseStatusCode StatusCode         { get; set; }
        public DateTime               Started            { get; set; }
        public DateTime               Ended              { get; set; }
        public Exception              Exception          { get; set; }
        /// <summary>
        /// Worked out on each read; if Ended is never set while Started is, the span is negative.
        /// </summary>
        public TimeSpan               Duration           => Ended - Started;
        public string                 RawResponse        { get; set; }

        protected virtual void Dispose(bool disposing) {
            // This guard makes a second Dispose call do nothing.
            if (_isDisposed) return;

            if (disposing) {
                Response?.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose() {
            // *** Do Not Change This Code. Put Cleanup code in 'Dispose(bool disposing)' above.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
