/*
 * Comment by a customer on a blog article, scoped to a company, with moderation flags for
 * verification and rejection.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class BlogComment : IHasId<int>
    {
        public int Id { get; set; }

        public DateTime Created { get; set; }

        [Required]
        public int IdCompany { get; set; }

        [Required]
        public int IdBlogArticle { get; set; }

        [Required]
        public int IdCustomer { get; set; }

        /// <summary>
        /// On a bool, Required only affects the column's not-null marking, because false is already
        /// a valid value.
        /// </summary>
        [Required]
        public bool Verified { get; set; }

        [Required]
        public bool Rejected { get; set; }

        [Required]
        public string Text { get; set; }
    }
}
