/*
 * Logs a user in and out against the Elvirix server by posting command requests through the
 * request service, keeping the signed-in user's result in GlobalSettings.UserInfo. LoginAsync
 * stores that result only when the server reports success, stamping it with the local login time.
 * IsAuthenticated and AuthenticatedUser read the same shared value. Logout builds its request from
 * the stored session code and member ID, so it depends on an earlier successful login.
 */
using Elvirix.Enums;
using Elvirix.Extensions;
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.Models.ElvirixRequests;
using Elvirix.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace Elvirix.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IRequestService _requestService;
        private readonly IElvirixService _elvirixService;        

        /// <summary>
        /// Checks for null first, so the validity helper is only ever handed a stored login result.
        /// </summary>
        public bool IsAuthenticated => GlobalSettings.UserInfo != null && AuthenticationHelpers.Valid(GlobalSettings.UserInfo);

        public LoginResult AuthenticatedUser => GlobalSettings.UserInfo;

        public AuthenticationService(IRequestService requestService, IElvirixService elvirixService)
        {
            _requestService = requestService;
            _elvirixService = elvirixService;
        }

        public async Task<LoginResult> LoginAsync(string userName, string password)
        {
            var uri = new UriBuilder(GlobalSettings.LoginEndpoint).ToString();

            var body = new LoginModel
            {
                Command = ElvirixCommand.Login.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                UserName = userName,
                Password = password
            };

            var loginResult = await _requestService.PostAsync<LoginModel, LoginResult>(uri, body);

            // A failed or missing response leaves any previously stored user untouched, while the
            // caller still receives the raw result to inspect.
            if (loginResult != null && loginResult.LoginSuccess)
            {
                loginResult.LoggedTime = DateTime.Now;
                GlobalSettings.UserInfo = loginResult;
            }

            return loginResult;
        }

        public async Task<bool> Logout()
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();

            var loginResult = GlobalSettings.UserInfo;

            var body = new BaseRequestModel
            {
                Command = ElvirixCommand.Logout.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = loginResult.SesCode,
                Memberid = loginResult.MemberID
            };

            var response = await _requestService.PostAsync<BaseRequestModel, BaseResponseModel>(uri, body);

            // Returns true only for a non-null response that reports success; the stored user info
            // stays in place afterwards.
            return response != null && response.IsSuccess;
        }
    }
}
