/*
 * Newsletter storage and list contract, with image retrieval per newsletter and a GetNew factory
 * that takes a company id.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface INewsLetterRepository : IDbRepository<NewsLetter>, IRequestListRepository<GetNewsLetters, NewsLetter>
    {
        List<NewsLetterImage> GetImages(int idNewsLetter);

        NewsLetter GetNew(int idCompany);
    }
}
