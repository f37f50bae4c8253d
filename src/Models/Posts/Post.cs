/*
 * A post as read from WordPress REST JSON, where title and content each come wrapped in a rendered
 * field and _links.author lists href entries. ArticleTileViewModel and PromotionPageViewModel bind
 * lists of these, and a slide's link is passed on as ArticleUrl.
 */
using System.Collections.Generic;

namespace Elvirix.Models.Posts
{
    public class Post
    {
        public int id { get; set; }
        public string slug { get; set; }
        public string link { get; set; }
        public Rendered title { get; set; }
        public Rendered content { get; set; }
        public string jetpack_featured_media_url { get; set; }
        public Links _links { get; set; }
    }

    public class Rendered
    {
        public string rendered { get; set; }
    }

    public class Links
    {
        public List<Link> author { get; set; }
    }

    public class Link
    {
        public string href { get; set; }
    }
}
