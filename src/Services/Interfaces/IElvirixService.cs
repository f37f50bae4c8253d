/*
 * Back-end calls the view models use. They cover content (categories, posts, stores, authors), the
 * member's profile and password, cards with their PIN, transactions, stamps, vouchers and details,
 * sign-up, login recovery, and notifications with device subscription. Several of the update calls
 * return only a success flag, so the caller learns nothing about why a call failed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Elvirix.Model;
using Elvirix.Models;
using Elvirix.Models.Posts;

namespace Elvirix.Services.Interfaces
{
    public interface IElvirixService
    {
        Task<IEnumerable<Models.Categories.Category>> GetAllCategories();
        Task<IEnumerable<Post>> GetAllPostsByCategory(int? categoryId, int pageSize = 20);
        Task<IEnumerable<StoreInfo>> GetStoreInfo();
        Task<Models.Users.UserInfo> GetUserInfo(string userEndpoint);
        /// <summary>
        /// ArticleTileViewModel uses the first card only when the reply is non-null and both
        /// IsSuccess and HasCard are true.
        /// </summary>
        Task<CardResponseModel> GetMyCards();
        Task<MyProfileModel> GetMyProfile();
        Task<bool> ChangeCardPIN(string cardNumber, string newPIN);
        Task<bool> ChangePassword(string password);
        /// <summary>
        /// True means saved: MyProfileViewModel then shows a confirmation and goes back, and on
        /// false it shows an alert and stays.
        /// </summary>
        Task<bool> UpdateProfile(Member myInfo);
        Task<List<CardTransactionDetail>> GetCardTransactions(string cardNumber);
        Task<List<CardStampTransactionDetail>> GetCardStampTransactions(string cardNumber);
        /// <summary>
        /// A null reply, or HasData false, counts as no vouchers; ArticleTileViewModel then shows a
        /// count of 0.
        /// </summary>
        Task<VoucherResponseModel> GetVouchers(string cardNumber);
        Task<bool> ForgotPassword(string email, string idNo);
        Task<UserNameLookupResponseModel> GetEmailUserNameLookups(string idNo, string mobileNumber);
        Task<bool> Register(Model.ElvirixRequests.SignupRequestModel model);
        Task<MyCardDetailResponseModel> GetMyCardDetails(string cardNumber);
        Task<NotificationResponseModel> GetArchivedNotifications();
        Task<BaseNotificationResponseModel> AddOrUpdateDeviceSubscription(string deviceToken, string deviceType, string info);
    }
}
