/*
 * Shows one post handed over by navigation. OnNavigatedTo reads a Post stored under the key "Post"
 * and copies its rendered HTML into Content. It then asks IElvirixService for the first author's
 * profile to fill UserName and UserAvatar. IsBusy stays true while this runs so the view can show
 * progress, and the constructor starts Content as an empty string.
 */
using System;
using System.Linq;
using Elvirix.Models;
using Elvirix.Models.Posts;
using Elvirix.Services.Interfaces;
using Elvirix.Views.Navigation;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    public class ArticleDetailViewModel : BaseViewModel
    {
        #region Fields   
        private readonly IElvirixService _elvirixService;
        #endregion
        #region -- Public properties --

        string content = string.Empty;
        public string Content
        {
            get => content;
            set
            {
                SetProperty(ref content, value);
            }
        }

        private string _userName;
        public string UserName
        {
            get => _userName;
            set
            {
                SetProperty(ref _userName, value);
            }
        }

        private string _userAvatar;
        public string UserAvatar
        {
            get => _userAvatar;
            set
            {
                SetProperty(ref _userAvatar, value);
            }
        }

        private Post _post;
        public Post Post
        {
            get => _post;
            set
            {
                SetProperty(ref _post, value);
            }
        }
        #endregion
       
        public ArticleDetailViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService)
            :base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            Content = string.Empty;
        }

        #region -- Overrides --
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Navigation without a "Post" entry leaves every property as it was and never touches
            // IsBusy.
            if (parameters["Post"] != null)
            {
                IsBusy = true;
                Post = (Post)parameters["Post"];

                // Content and author details are filled only when the post has at least one author
                // link; otherwise Post is set but Content stays empty.
                if(Post._links != null && Post._links.author != null && Post._links.author.Any())
                {
                    Content = Post.content.rendered;
                    // Only the first author link's href is passed on, and the service turns that
                    // link into a user record.
                    var info = await _elvirixService.GetUserInfo(Post._links.author.FirstOrDefault()?.href);
                    // The null-conditional reads leave UserName and UserAvatar null when the
                    // service returns no user record.
                    UserName = info?.name;
                    UserAvatar = info?.avatar_urls?.Avatar48;
                }
                IsBusy = false;
            }
        }
    }
    #endregion
}
