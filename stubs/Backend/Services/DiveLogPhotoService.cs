// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik CDN's dive log photos.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using RALLAVIA.Common.Services;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The CDN's dive log photo routes, served by the backend: the diver uploads a photo for a log
    /// of their own, and anyone reads it back at the urls the log lists. A sized url gives the
    /// photo as uploaded.
    /// </summary>
    public class DiveLogPhotoService : BaseService
    {
        public LanreVikStore Store { get; set; }

        [Authenticate]
        public bool Any(CdnDiveLogPhotoUpload request)
        {
            var file = Request.Files.FirstOrDefault() ?? throw new ArgumentException("No file was sent.");
            using var bytes = new MemoryStream();
            file.InputStream.CopyTo(bytes);
            var account = Store.AccountFor(IdCustomer.Value, Session.DisplayName, Session.AccountCreatedDate);
            Store.AddDiveLogPhoto(account, request.Reference, request.Name ?? file.FileName, bytes.ToArray());
            return true;
        }

        public byte[] Any(CdnDiveLogPhoto request)
        {
            return Store.FindDiveLogPhoto(request.Reference)?.Bytes ?? throw HttpError.NotFound("No photo " + request.Reference + ".");
        }

        public byte[] Any(CdnDiveLogPhotoSized request)
        {
            return Any((CdnDiveLogPhoto)request);
        }
    }
}
