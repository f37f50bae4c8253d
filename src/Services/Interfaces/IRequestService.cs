/*
 * HTTP layer: a GET or a JSON POST to a URI, with the reply turned into TResult, or the raw body
 * returned by the one-type PostAsync.
 */
using System.Threading.Tasks;

namespace Elvirix.Services.Interfaces
{
    public interface IRequestService
    {
        Task<TResult> GetAsync<TResult>(string uri);
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data);
        Task<string> PostAsync<TRequest>(string uri, TRequest data);
    }
}
