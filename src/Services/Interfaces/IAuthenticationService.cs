/*
 * Sign-in state (whether someone is signed in and their LoginResult) and the async sign-in and
 * sign-out calls.
 */
using System.Threading.Tasks;
using Elvirix.Models;

namespace Elvirix.Services.Interfaces
{
    public interface IAuthenticationService
    {
        bool IsAuthenticated { get; }
        LoginResult AuthenticatedUser { get; }
        Task<LoginResult> LoginAsync(string userName, string password);
        Task<bool> Logout();
    }
}
