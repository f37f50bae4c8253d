/*
 * Builds a full request URL by joining GlobalSettings.ServerBaseUrl and an endpoint path with a
 * slash.
 */
using Elvirix.Extensions;

namespace Elvirix.Constants
{
    public static class EndPointConstant
    {
        public const string UPDATE_DEVICE_INFO = "api/device/update";

        public static string GetLicenseServerUrl(string endpoint, object query)
        {
            var url = GlobalSettings.ServerBaseUrl + "/" + endpoint;
            // A null query gives the bare URL. Otherwise the object's non-null properties are
            // appended, so new { id = 5 } adds "?id=5".
            return query == null ? url : url + "?" + query.GetQueryString();
        }
    }
}
