/*
 * Carries an API call's payload together with its status. Its description falls back to the
 * status's own text when no error message is set. StatusCode gives a copy without the payload.
 */
using Welritec.WE.Apps.Extension;
using Welritec.WE.Common.Enums;
using Newtonsoft.Json;

namespace Welritec.WE.Apps.Helpers.REST
{
    public class StatusCode
    {
        public ApiStatus Status { get; set; }

        private string _errorString;
        public string Description
        {
            get => string.IsNullOrEmpty(_errorString) ? Status.ToSimpleString() : _errorString;
            set => _errorString = value;
        }
    }

    public class ApiResult<T>
    {
        private ApiStatus _status;
        public ApiStatus Status
        {
            get => _status;
            set => _status = value;
        }

        private string _errorString;
        public string Description
        {
            get => string.IsNullOrEmpty(_errorString) ? Status.ToSimpleString() : _errorString;
            set => _errorString = value;
        }
        
        public T R { get; set; }

        /// <summary>
        /// A result built with the default DataResolved status does not count as a success, because
        /// IsSuccess accepts only OK.
        /// </summary>
        public ApiResult(T result, ApiStatus status = ApiStatus.DataResolved)
        {
            R = result;
            _status = status;
        }

        /// <summary>
        /// Leaves Status at ApiStatus's default value and R at default(T).
        /// </summary>
        public ApiResult()
        {
        }

        public bool IsSuccess()
        {
            return Status == ApiStatus.OK;
        }

        /// <summary>
        /// A new object is built on each read, so changes to the returned object do not reach this
        /// result.
        /// </summary>
        public StatusCode StatusCode { get => new StatusCode() { Status = Status, Description = Description }; }

    }
}
