/*
 * Holds one news item from the feed as three strings; the constructor stores them as given,
 * without parsing or checking.
 */
using System;

namespace RenneBex.objects
{
    public class News
    {
        public String title;
        public String slug;
        // Unix seconds, as the feed sends them.
        public String create;

        public News(String title, String slug, String create)
        {
            this.title = title;
            this.slug = slug;
            this.create = create;
        }
    }
}
