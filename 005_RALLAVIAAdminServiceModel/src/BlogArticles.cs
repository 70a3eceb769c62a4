/*
 * Request and response contracts for administering blog articles and their comments: fetch one,
 * fetch a blank new article, list, save, delete, read comments and add a comment. The save and
 * add-comment requests inherit the BlogArticle and BlogComment DTOs, so the posted body is the
 * entity itself, while the other requests carry only an id or list parameters.
 * BlogArticleValidator requires a title, intro, description and image URL on a save request.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/blogarticle", Verbs = "GET", Summary = "Opvragen details van een blogartikel", Priority = 1)]
    public class GetBlogArticle : IReturn<GetBlogArticleResponse>
    {
        public int Id { get; set; }
    }

    public class GetBlogArticleResponse : IHasResponseStatus
    {
        public BlogArticle BlogArticle { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Takes no input; the response carries a BlogArticle instead of reading one.
    /// </summary>
    [Route("/blogarticle/new", Verbs = "GET", Summary = "Opvragen gegevens nieuw blogartikel", Priority = 1)]
    public class GetNewBlogArticle : IReturn<GetNewBlogArticleResponse>
    {
    }

    public class GetNewBlogArticleResponse : IHasResponseStatus
    {
        public BlogArticle BlogArticle { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// List parameters are inherited from RequestList, and results come back wrapped in
    /// ResponseList of BlogArticle.
    /// </summary>
    [Route("/blogarticle/list", Verbs = "GET, POST", Summary = "Opvragen lijst met blogartikelen")]
    public class GetBlogArticles : RequestList, IReturn<ResponseList<BlogArticle>>
    {
    }

    /// <summary>
    /// Because the request is itself a BlogArticle, posted article fields bind straight onto it,
    /// and BlogArticleValidator below targets this type.
    /// </summary>
    [Route("/blogarticle/save", Verbs = "POST", Summary = "Blogartikel opslaan")]
    public class SaveBlogArticle : BlogArticle, IReturn<SaveBlogArticleResponse>
    {
    }

    public class SaveBlogArticleResponse : IHasResponseStatus
    {
        public BlogArticle BlogArticle { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// The id may come in the body or in the path, since both routes bind to Id; the reply is a
    /// plain ResponseBase.
    /// </summary>
    [Route("/blogarticle/delete", Verbs = "POST", Summary = "Blogartikee verwijderen")]
    [Route("/blogarticle/delete/{Id}", Verbs = "POST", Summary = "Blogartikel verwijderen")]
    public class DeleteBlogArticle : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Both routes bind Id, the article whose comments are returned, from either the query or the
    /// path.
    /// </summary>
    [Route("/blogarticle/comments", Verbs = "GET", Summary = "Comments op blogartikel opvragen")]
    [Route("/blogarticle/comments/{Id}", Verbs = "GET", Summary = "Comments op blogartikel opvragen")]
    public class GetBlogArticleComments : IReturn<GetBlogArticleCommentsResponse>
    {
        public int Id { get; set; }
    }

    public class GetBlogArticleCommentsResponse : IHasResponseStatus
    {
        public List<BlogComment> Comments { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Posted comment fields bind directly onto the inherited BlogComment properties.
    /// </summary>
    [Route("/blogarticle/comment", Verbs = "POST", Summary = "Comments op blogartikel toevoegen")]
    public class AddBlogArticleComment : BlogComment, IReturn<AddBlogArticleCommentResponse>
    {
    }

    public class AddBlogArticleCommentResponse : IHasResponseStatus
    {
        public BlogComment BlogComment { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Only these four fields are checked; any other BlogArticle field is accepted as posted.
    /// </summary>
    public class BlogArticleValidator : AbstractValidator<SaveBlogArticle>
    {
        public BlogArticleValidator()
        {
            RuleFor(r => r.Title).NotEmpty().WithErrorCode("titleRequired");
            RuleFor(r => r.Intro).NotEmpty().WithErrorCode("introRequired");
            RuleFor(r => r.Description).NotEmpty().WithErrorCode("descriptionRequired");
            RuleFor(r => r.ImageUrl).NotEmpty().WithErrorCode("imageUrlRequired");
        }
    }

}
