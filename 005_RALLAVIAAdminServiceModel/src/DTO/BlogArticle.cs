/*
 * Blog article record. Its ServiceStack data annotations mark the required fields and cap title,
 * image url and intro at 150, 150 and 250 characters; the description has no length limit.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class BlogArticle : IHasId<int>
    {
        public int Id { get; set; }

        public DateTime Created { get; set; }

        [Required]
        public int IdCompany { get; set; }

        [Required]
        [StringLength(150)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string Intro { get; set; }

        [Required]
        public string Description { get; set; }

        [Required]
        [StringLength(150)]
        public string ImageUrl { get; set; }

        public bool IsBlog { get; set; }

        /// <summary>
        /// Optional, with neither a Required nor a length annotation.
        /// </summary>
        public string SearchTerm { get; set; }
    }
}
