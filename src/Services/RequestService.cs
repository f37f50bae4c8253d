/*
 * Sends HTTP requests through one shared HttpClient and turns the reply bodies into objects with
 * Newtonsoft.Json. GetAsync reads the body and hands it to Deserialize. The two-type PostAsync
 * reuses the string-returning one and then Deserialize, so both POST forms send the data the same
 * way. The body is read and deserialized whatever the HTTP status.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Elvirix.Services.Interfaces;
using Newtonsoft.Json;

namespace Elvirix.Services
{
    public class RequestService : IRequestService
    {
        /// <summary>
        /// Static, so every RequestService instance reuses the same client and its connections.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        public async Task<TResult> GetAsync<TResult>(string uri)
        {
            var response = await _httpClient.GetAsync(uri);
            return Deserialize<TResult>(await response.Content.ReadAsStringAsync());
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data)
        {
            return Deserialize<TResult>(await PostAsync(uri, data));
        }

        public async Task<string> PostAsync<TRequest>(string uri, TRequest data)
        {
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync(uri, content);
            return await response.Content.ReadAsStringAsync();
        }

        // A string result is the raw body; an empty body gives the default value.
        private static TResult Deserialize<TResult>(string body)
        {
            if (string.IsNullOrEmpty(body))
                return default(TResult);
            // Without this branch a plain-text body would reach the JSON parser, which rejects it.
            // Conversely, a JSON-quoted body such as "\"ok\"" comes back with its quotes.
            if (typeof(TResult) == typeof(string))
                return (TResult)(object)body;
            return JsonConvert.DeserializeObject<TResult>(body);
        }
    }
}
