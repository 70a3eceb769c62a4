/*
 * Blog article contract: list articles by company, get a new article for a company, add a comment,
 * and list the comments of one article within a company.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common.Interfaces;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IBlogArticleRepository : IDbRepository<BlogArticle>, IRequestListRepository<GetBlogArticles, BlogArticle>
    {
        List<BlogArticle> GetByIdCompany(int idCompany);
        BlogArticle GetNewBlogArticle(int idCompany);
        BlogComment AddComment(BlogComment comment);
        List<BlogComment> GetComments(int idCompany, int idBlogArticle);
    }
}
