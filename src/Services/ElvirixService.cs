/*
 * Wraps the app's remote calls behind IElvirixService. Content lookups for categories, posts and
 * store info are GET requests to fixed GlobalSettings endpoints. Member actions are POSTed as
 * command objects to the default server endpoint, and each carries an ElvirixCommand string plus
 * client and locking values. Most of these also copy the session code and member ID from the
 * shared GlobalSettings.UserInfo, so that object must be set before they run. IRequestService
 * returns typed models, except in the two transaction lookups, which parse raw JSON here;
 * notification calls use GET query strings on their own endpoint.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Elvirix.Enums;
using Elvirix.Extensions;
using Elvirix.Model;
using Elvirix.Models;
using Elvirix.Models.ElvirixRequests;
using Elvirix.Models.Posts;
using Elvirix.Services.Interfaces;
using Newtonsoft.Json.Linq;
using Prism.Navigation;

namespace Elvirix.Services
{
    public class ElvirixService : IElvirixService
    {
        /// <summary>
        /// Performs every HTTP call for this class, which only builds URIs, query strings and
        /// payloads and interprets a few responses.
        /// </summary>
        readonly IRequestService _requestService;
        readonly INavigationService _navigationService;
        public ElvirixService(IRequestService requestService, INavigationService navigationService)
        {
            _requestService = requestService;
            _navigationService = navigationService;
        }
              
        //Get all categories
        public async Task<IEnumerable<Models.Categories.Category>> GetAllCategories()
        {
            // UriBuilder turns the configured endpoint string into an absolute URI and throws
            // UriFormatException if the setting is not a valid URI, before any request is made.
            var uri = new UriBuilder(GlobalSettings.CategoriesEndpoint).ToString();

            return await _requestService.GetAsync<IEnumerable<Models.Categories.Category>>(uri);

        }

        //Get Posts by category id
        public async Task<IEnumerable<Post>> GetAllPostsByCategory(int? categoryId, int pageSize = 20)
        {
            // A missing category gives null rather than an empty list, so callers must check for
            // null before enumerating.
            if (!categoryId.HasValue)
                return null;
            // The query is built with per_page set from pageSize, e.g. category 7 with the default
            // gives categories=7&per_page=20.
            var uri = new UriBuilder(GlobalSettings.PostsByCategoryEndpoint)
            {
                Query = string.Format("?categories={0}&per_page={1}", categoryId.Value, pageSize)
            }.ToString();

            return await _requestService.GetAsync<IEnumerable<Post>>(uri);
        }
               
        /// <summary>
        /// Same GET pattern as GetAllCategories, with no query string and a list of store records
        /// as the result.
        /// </summary>
        public async Task<IEnumerable<StoreInfo>> GetStoreInfo()
        {
            var uri = new UriBuilder(GlobalSettings.StoreInfoEndpoint).ToString();

            return await _requestService.GetAsync<IEnumerable<StoreInfo>>(uri);
        }
        /// <summary>
        /// Takes a full endpoint and returns the user info there.
        /// </summary>
        public async Task<Models.Users.UserInfo> GetUserInfo(string userEndpoint)
        {
            // The argument is used as the whole URI, so a relative path or malformed string makes
            // UriBuilder throw before the request is sent.
            var uri = new UriBuilder(userEndpoint).ToString();

            return await _requestService.GetAsync<Models.Users.UserInfo>(uri);
        }
              

        public async Task<CardResponseModel> GetMyCards()
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            // UserInfo is dereferenced without a null check below, so calling this before UserInfo
            // is set throws a NullReferenceException.
            var userInfo = GlobalSettings.UserInfo;
            // The command string selects the server operation; every POST in this class goes to
            // the same endpoint and differs only in this value and the payload fields.
            var cardRequest = new MyCardRequestModel()
            {
                Command = ElvirixCommand.MyCards.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID
            };
            return await _requestService.PostAsync<MyCardRequestModel, CardResponseModel>(uri, cardRequest);
        }
        public async Task<MyProfileModel> GetMyProfile()
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            // Reuses MyCardRequestModel because the profile command needs only the same session
            // fields; only the command and the response type differ from GetMyCards.
            var cardRequest = new MyCardRequestModel()
            {
                Command = ElvirixCommand.MyProfile.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID
            };
            return await _requestService.PostAsync<MyCardRequestModel, MyProfileModel>(uri, cardRequest);
        }
        public async Task<bool> ChangeCardPIN(string cardNumber, string newPIN)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var changePinRequest = new ChangePINModel()
            {
                Command = ElvirixCommand.ChangeCardPin.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                CardNumber = cardNumber,
                CardPin = newPIN
            };
            var response = await _requestService.PostAsync<ChangePINModel, BaseResponseModel>(uri, changePinRequest);
            // A null response is reported as false, the same as IsSuccess being false, so callers
            // get only a bool and no error detail.
            return response != null && response.IsSuccess;
        }


        public async Task<bool> ChangePassword(string password)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var changePasswordRequest = new ChangePasswordModel()
            {
                Command = ElvirixCommand.ChangePassword.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                Password = password
            };
            var response = await _requestService.PostAsync<ChangePasswordModel, BaseResponseModel>(uri, changePasswordRequest);
            
                // Same success rule as ChangeCardPIN: both a null response and a false IsSuccess
                // yield false.
                return response != null && response.IsSuccess;
        }

        public async Task<bool> UpdateProfile(Models.Member myInfo)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var updateProfileRequest = new UpdateProfileRequestModel()
            {
                Command = ElvirixCommand.UpdateProfile.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                Gender = myInfo.Gender,
                Address1 = myInfo.Address1,
                Address2 = myInfo.Address2,
                City = myInfo.City,
                PostCode = myInfo.PostCode,
                State = myInfo.State,
                Country = myInfo.Country,
                MobileNo = myInfo.MobileNo,                
                Name = myInfo.Name
            };
            // Date of birth is sent only when the member model allows it; otherwise DOB keeps
            // whatever default the request model gives it.
            if(myInfo.EnableUpdateBirthDate)
            {
                updateProfileRequest.DOB = myInfo.DOB;
            }
            // Every profile field other than DOB is copied from myInfo as it stands, so null
            // fields in myInfo are sent as null.
            var response = await _requestService.PostAsync<UpdateProfileRequestModel, BaseResponseModel>(uri, updateProfileRequest);
            return response != null && response.IsSuccess;
        }

        public async Task<List<CardTransactionDetail>> GetCardTransactions(string cardNumber)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var cardRequest = new CardRequestModel()
            {
                Command = ElvirixCommand.CardLastTransaction.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,                
                CardNumber = cardNumber
            };

            // This PostAsync overload returns the raw body as a string instead of a typed model,
            // because the transactions arrive inside a JSON object keyed by numbers rather than as
            // an array.
            var response = await _requestService.PostAsync<CardRequestModel>(uri, cardRequest);
            // A null or empty body returns null, not an empty list; a non-empty body that is not
            // valid JSON makes JObject.Parse throw.
            if (!string.IsNullOrEmpty(response))
            {
                JObject responseJson = JObject.Parse(response);
                List<CardTransactionDetail> cardTransactionDetails = new List<CardTransactionDetail>();
                // The Transaciton property is turned back into text and parsed as its own object,
                // which requires the response to contain it as a JSON object.
                var requestedData = JObject.Parse(responseJson["Transaciton"].ToString());
                foreach (var data in requestedData)
                {
                    // Only keys that parse as integers become rows, and any other key is skipped.
                    // For {"0":{...},"1":{...},"total":2} the loop adds two details and ignores
                    // "total".
                    if (int.TryParse(data.Key, out _))
                    {
                        // Rows keep the object's property order, not numeric key order, so keys
                        // "10" then "2" produce rows in that order.
                        cardTransactionDetails.Add(data.Value.ToObject<CardTransactionDetail>());
                    }
                }
                return cardTransactionDetails;
            }
            return null;
        }
        public async Task<List<CardStampTransactionDetail>> GetCardStampTransactions(string cardNumber)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var cardRequest = new CardRequestModel()
            {
                Command = ElvirixCommand.CardStampTransaction.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                CardNumber = cardNumber
            };

            // Parsed exactly as in GetCardTransactions; only the command and the item type differ.
            var response = await _requestService.PostAsync<CardRequestModel>(uri, cardRequest);
            if (!string.IsNullOrEmpty(response))
            {
                JObject responseJson = JObject.Parse(response);
                List<CardStampTransactionDetail> cardTransactionDetails = new List<CardStampTransactionDetail>();
                var requestedData = JObject.Parse(responseJson["Transaciton"].ToString());
                foreach (var data in requestedData)
                {
                    if (int.TryParse(data.Key, out _))
                    {
                        cardTransactionDetails.Add(data.Value.ToObject<CardStampTransactionDetail>());
                    }
                }
                return cardTransactionDetails;
            }
            return null;
        }
        public async Task<VoucherResponseModel> GetVouchers(string cardNumber)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var cardRequest = new CardRequestModel()
            {
                Command = ElvirixCommand.CardRewards.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                CardNumber = cardNumber
            };
            // The typed response is handed back unchecked, so a null result reaches the caller as
            // null.
            return await _requestService.PostAsync<CardRequestModel, VoucherResponseModel>(uri, cardRequest);
        }

        /// <summary>
        /// Sends no session code or member ID; the member is identified only by the email, sent as
        /// UserName, and the ID number.
        /// </summary>
        public async Task<bool> ForgotPassword(string email, string idNo)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var model = new Model.ElvirixRequests.ForgotPasswordRequestModel()
            {
                Command = ElvirixCommand.ForgotPassword.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",                       
                UserName = email,
                IdNo = idNo
            };
            // Uses the same success rule as the other bool methods, where a null response means
            // false.
            var response = await _requestService.PostAsync<Model.ElvirixRequests.ForgotPasswordRequestModel, BaseResponseModel>(uri, model);
            return response != null && response.IsSuccess;
        }
        /// <summary>
        /// Also sends no session fields: the lookup is keyed on the ID number and mobile number,
        /// and the typed response is returned unchanged.
        /// </summary>
        public async Task<UserNameLookupResponseModel> GetEmailUserNameLookups(string idNo, string mobileNumber)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var model = new Model.ElvirixRequests.UserNameLookupRequestModel()
            {
                Command = ElvirixCommand.UserNameLookup.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                IdNo = idNo,
                MobileNo = mobileNumber
            };
            return await _requestService.PostAsync<Model.ElvirixRequests.UserNameLookupRequestModel, UserNameLookupResponseModel>(uri, model);
        }
        /// <summary>
        /// Posts the caller's model as given. No command, client, locking or session fields are
        /// added here, so the server receives exactly what the caller set.
        /// </summary>
        public async Task<bool> Register(Model.ElvirixRequests.SignupRequestModel model)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var response = await _requestService.PostAsync<Model.ElvirixRequests.SignupRequestModel, BaseResponseModel>(uri, model);
            return response != null && response.IsSuccess;
        }
        /// <summary>
        /// Same session-based card request as GetVouchers, with the card-details command and its
        /// own response type.
        /// </summary>
        public async Task<MyCardDetailResponseModel> GetMyCardDetails(string cardNumber)
        {
            var uri = new UriBuilder(GlobalSettings.DefaultServerEndpoint).ToString();
            var userInfo = GlobalSettings.UserInfo;
            var cardRequest = new CardRequestModel()
            {
                Command = ElvirixCommand.MyCardDetails.GetStringValue(),
                Client = "YOUR_CLIENT_ID",
                Locking = "YOUR_LOCKING_KEY",
                Sescode = userInfo.SesCode,
                Memberid = userInfo.MemberID,
                CardNumber = cardNumber
            };
            return await _requestService.PostAsync<CardRequestModel, MyCardDetailResponseModel>(uri, cardRequest);
        }

        public async Task<NotificationResponseModel> GetArchivedNotifications()
        {
            // Notification calls use GET with query parameters built from an anonymous object by
            // GetQueryString. UserInfo is read with ?., so when it is null member_id is passed as
            // null instead of throwing here.
            var uri = new UriBuilder(GlobalSettings.BaseNotificationEndpoint +"/get_archive")
            {
                Query = new { member_id = GlobalSettings.UserInfo?.MemberID }.GetQueryString()
            }.ToString();
       
            return await _requestService.GetAsync<NotificationResponseModel>(uri);
        }
        public async Task<BaseNotificationResponseModel> AddOrUpdateDeviceSubscription(string deviceToken, string deviceType, string info)
        {
            // Saves the device token for the member through a GET query. deviceToken, deviceType
            // and info pass straight through, and version is a fixed value sent on every call.
            var uri = new UriBuilder(GlobalSettings.BaseNotificationEndpoint + "/savetoken")
            {
                Query = new { member_id = GlobalSettings.UserInfo?.MemberID, device_no = deviceToken, device_type = deviceType, info = info, version = "1122" }.GetQueryString()
            }.ToString();

            // The notification response type differs from the POST commands' BaseResponseModel,
            // and it is returned without any success check.
            return await _requestService.GetAsync<BaseNotificationResponseModel>(uri);
        }

    }
}
