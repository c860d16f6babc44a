/*
 * Holds the parts of a request as plain data: a URL, method name, content type, headers, query
 * parameters, body parameters and an expiry time. Nothing here builds, sends or checks the
 * request; each property just stores what it is given.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class SignedRequest
    {
        private string _url;

        private string _httpMethod;

        /// <summary>
        /// Headers and body parameters are lists of object, so their element types are not fixed
        /// here, unlike the NameValuePair list used for query parameters.
        /// </summary>
        private List<object> _headers;

        private string _contentType;

        private List<NameValuePair> _queryParameters;

        private List<object> _bodyParameters;

        /// <summary>
        /// Reads as DateTime.MinValue when never set; its Kind is whatever the assigned value
        /// carries.
        /// </summary>
        private System.DateTime _expiresOn;

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public string HttpMethod
        {
            get
            {
                return _httpMethod;
            }
            set
            {
                _httpMethod = value;
            }
        }

        public List<object> Headers
        {
            get
            {
                return _headers;
            }
            set
            {
                _headers = value;
            }
        }

        public string ContentType
        {
            get
            {
                return _contentType;
            }
            set
            {
                _contentType = value;
            }
        }

        public List<NameValuePair> QueryParameters
        {
            get
            {
                return _queryParameters;
            }
            set
            {
                _queryParameters = value;
            }
        }

        public List<object> BodyParameters
        {
            get
            {
                return _bodyParameters;
            }
            set
            {
                _bodyParameters = value;
            }
        }

        public System.DateTime ExpiresOn
        {
            get
            {
                return _expiresOn;
            }
            set
            {
                _expiresOn = value;
            }
        }
    }
}
