/*
 * Fetches categories, posts, store details and user details by turning an endpoint into a URL
 * string, adding query parameters where needed, and handing it to the injected request service,
 * which returns the typed result. That service is the only state the calls share. Only GetAllPosts
 * catches failures; errors from the other methods reach the caller.
 */
using Elvirix.Models;
using Elvirix.Models.Categories;
using Elvirix.Models.Posts;
using Elvirix.Models.Users;
using Elvirix.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Elvirix.Services
{
    public class AppService : IAppService
    {
        private readonly IRequestService _requestService;
        public AppService(IRequestService requestService)
        {
            _requestService = requestService;
        }
        public async Task<IEnumerable<Category>> GetAllCategories()
        {
            var endpoint = new UriBuilder(GlobalSettings.CategoriesEndpoint);
            return await _requestService.GetAsync<IEnumerable<Category>>(endpoint.ToString());
        }

        /// <summary>
        /// pageSize defaults to 20, so categoryId 5 gives the query categories=5&amp;per_page=20.
        /// </summary>
        public async Task<IEnumerable<Post>> GetAllPostsByCategory(int? categoryId, int pageSize = 20)
        {
            // Without a category id no request is made, and the caller gets null rather than an
            // empty list.
            if (!categoryId.HasValue)
            {
                return null;
            }
            var endpoint = new UriBuilder(GlobalSettings.PostsByCategoryEndpoint)
            {
                Query = $"?categories={categoryId}&per_page={pageSize}"
            };

            return await _requestService.GetAsync<IEnumerable<Post>>(endpoint.ToString());
        }

        public async Task<IEnumerable<Post>> GetAllPosts(int page, int pageSize)
        {
            try
            {
                // Paging reuses the posts-by-category endpoint but sends only page and per_page,
                // with no categories parameter.
                var endpoint = new UriBuilder(GlobalSettings.PostsByCategoryEndpoint)
                {
                    Query = $"?page={page}&per_page={pageSize}"
                };

                return await _requestService.GetAsync<IEnumerable<Post>>(endpoint.ToString());
            }
            catch (Exception)
            {
                // Any exception, whether from building the URL or from the request, becomes null,
                // so callers must check for null.
                return null;
            }
        }

        public async Task<IEnumerable<StoreInfo>> GetStoreInfo()
        {
            var endpoint = new UriBuilder(GlobalSettings.StoreInfoEndpoint);
            return await _requestService.GetAsync<IEnumerable<StoreInfo>>(endpoint.ToString());
        }

        public async Task<UserInfo> GetUserInfo(string userEndpoint)
        {
            // The caller supplies the whole user URL, and UriBuilder throws on a string it cannot
            // parse.
            var endpoint = new UriBuilder(userEndpoint);
            return await _requestService.GetAsync<UserInfo>(endpoint.ToString());
        }

    }
}
