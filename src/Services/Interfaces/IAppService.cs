/*
 * Contract for reading categories, posts, stores and authors. GetAllPosts pages by page number and
 * size, and GetAllPostsByCategory takes an optional category id and a size that defaults to 20.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Elvirix.Models;
using Elvirix.Models.Categories;
using Elvirix.Models.Posts;
using Elvirix.Models.Users;

namespace Elvirix.Services.Interfaces
{
    public interface IAppService
    {
        Task<IEnumerable<Category>> GetAllCategories();
        Task<IEnumerable<Post>> GetAllPostsByCategory(int? categoryId, int pageSize = 20);
        Task<IEnumerable<Post>> GetAllPosts(int page, int pageSize);
        Task<IEnumerable<StoreInfo>> GetStoreInfo();
        Task<UserInfo> GetUserInfo(string userEndpoint);
    }
}
