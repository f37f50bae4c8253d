/*
 * Holds only whether an article is bookmarked.
 */
namespace Elvirix.Models
{
    public class Article
    {
        public bool IsBookmarked { get; set; }
    }
}
