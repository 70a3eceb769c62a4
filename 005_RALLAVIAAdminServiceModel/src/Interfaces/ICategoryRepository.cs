/*
 * Category contract: list categories by company, build a new category under an optional parent,
 * and count categories per company, optionally only active ones.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common.Interfaces;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICategoryRepository : IDbRepository<Category>, IRequestListRepository<GetCategories, Category>
    {
        List<Category> GetByIdCompany(int idCompany);
        Category GetNew(int idCompany, int? idCategoryParent);
        List<CategoryCount> GetCategoryCounts(int idCompany, bool ActiveOnly);
    }
}
