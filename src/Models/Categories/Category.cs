/*
 * A WordPress category. Its lower-case property names match the JSON field names, and
 * GetCategoryId matches on slug.
 */
namespace Elvirix.Models.Categories
{
    public class Category
    {
        public int id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }
    }
}
