// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik CDN's profile photos.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The CDN's profile-photo routes, served by the backend: a signed-in customer uploads a photo
    /// under a reference of its choosing, and anyone reads it back as the avatar.
    /// </summary>
    public class CdnService : Service
    {
        public LanreVikStore Store { get; set; }

        [Authenticate]
        public bool Any(CdnProfilePhotoUpload request)
        {
            var file = Request.Files.FirstOrDefault() ?? throw new ArgumentException("No file was sent.");
            var customerId = int.Parse(SessionAs<AuthUserSession>().UserAuthId);
            if (Store.FindPhoto(request.Reference) is { } earlier && earlier.CustomerId != customerId)
            {
                throw new UnauthorizedAccessException("The photo " + request.Reference + " belongs to someone else.");
            }

            using var bytes = new MemoryStream();
            file.InputStream.CopyTo(bytes);
            Store.SavePhoto(request.Reference, request.Name ?? file.FileName, bytes.ToArray(), customerId);
            return true;
        }

        public byte[] Any(CdnProfilePhoto request)
        {
            return Store.FindPhoto(request.Reference)?.Bytes ?? throw HttpError.NotFound("No photo " + request.Reference + ".");
        }
    }
}