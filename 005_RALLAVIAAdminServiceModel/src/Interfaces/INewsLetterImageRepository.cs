/*
 * Newsletter image storage contract, adding retrieval of all images for one newsletter id.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface INewsLetterImageRepository : IDbRepository<NewsLetterImage>
    {
        List<NewsLetterImage> GetByIdNewsLetter(int idNewsLetter);
    }
}
