/*
 * Razor page model for editing one user record and its files. On GET it loads the update data for
 * the bound Id, fetches stored metadata for the photo and signature images, and flattens the
 * attachment ids into one comma-separated string for the form. On POST the bound properties come
 * back from that form. It applies the deletion flags, uploads any replacement images and new
 * attachments, and parses the additional-info JSON. It then sends the update and turns a failed
 * result into a user-facing exception.
 */
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.filemanagement.Files;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.EditPritavikUser
{
    /// <summary>
    /// Only callers that satisfy this update policy can reach either handler.
    /// </summary>
    [Authorize("Adminpanel.PritavikUser.Update")]

    public class IndexModel : adminpanelPageModel
    {
        public FilesDto UserPhoto { get; set; }
        public FilesDto UserSignatureImage { get; set; }
        [BindProperty]
        public IFormFile UserPhotoFile { get; set; }
        [BindProperty]
        public IFormFile UserSignatureImageFile { get; set; }

        /// <summary>
        /// When true on POST, the stored photo id is replaced with Guid.Empty unless a new photo
        /// file is also posted.
        /// </summary>
        [BindProperty]
        public bool UserPhotoDeleted { get; set; } = false;
        [BindProperty]
        public bool SignatureImageDeleted { get; set; } = false;
        /// <summary>
        /// Expected to hold a JSON array; a null value is parsed as an empty list.
        /// </summary>
        [BindProperty]
        public string? AddionalInfo { get; set; }

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public UpdatePritavikUserDto PritavikUser { get; set; }
        /// <summary>
        /// Comma-separated ids of existing attachments, written by GET and read back on POST to
        /// keep them.
        /// </summary>
        [BindProperty]
        public string AttachmentIds { get; set; }


        [BindProperty]
        public List<IFormFile> AttachmentList { get; set; } = new List<IFormFile>();
        private readonly IPritavikUserAppService PritavikUserAppService;
        private readonly IFilesAppService FilesAppService;

        public IndexModel(IPritavikUserAppService pritavikUserAppService, IFilesAppService filesAppService)
        {
            PritavikUserAppService = pritavikUserAppService;
            FilesAppService = filesAppService;
        }

        public async Task OnGetAsync()
        {
            this.PritavikUser = (await PritavikUserAppService.GetUpdatePritavikUserAsync(Id)).Value;

            // A missing id or Guid.Empty means there is no image, so no file lookup is made.
            if (this.PritavikUser.UserPhoto != null && this.PritavikUser.UserPhoto != Guid.Empty)
            {
                UserPhoto = await FilesAppService.GetAsync(this.PritavikUser.UserPhoto.Value);
            }

            if (this.PritavikUser.SignatureImage != null && this.PritavikUser.SignatureImage != Guid.Empty)
            {
                UserSignatureImage = await FilesAppService.GetAsync(this.PritavikUser.SignatureImage.Value);
            }

            if (this.PritavikUser.Attachments != null && this.PritavikUser.Attachments.Count > 0)
            {
                // For example, ids a and b become "a,b".
                AttachmentIds = string.Join(",", this.PritavikUser.Attachments);
            }
        }

        public async Task OnPostAsync()
        {
            // Deletion flags are applied before uploads, so deleting and uploading in one post
            // leaves the new file's id.
            if (UserPhotoDeleted)
            {
                this.PritavikUser.UserPhoto = Guid.Empty;
            }
            if (SignatureImageDeleted)
            {
                this.PritavikUser.SignatureImage = Guid.Empty;
            }
            if (UserPhotoFile is not null)
            {
                this.PritavikUser.UserPhoto = await UploadImageFile(UserPhotoFile);
            }
            if (UserSignatureImageFile is not null)
            {
                this.PritavikUser.SignatureImage = await UploadImageFile(UserSignatureImageFile);
            }

            // When AttachmentIds is null, the split yields null and the helper starts from an
            // empty list.
            this.PritavikUser.Attachments = await GetUpdatedAttachmentIds(AttachmentList, AttachmentIds?.Split(",").ToList());

            this.PritavikUser.AdditionalInfo = JsonConvert.DeserializeObject<List<gardenor.lims.adminpanel.AdditionalInfo.AdditionalInfoDtoForValueObject>>(AddionalInfo ?? "[]");
            var result = await PritavikUserAppService.UpdatePritavikUserAsync(Id, this.PritavikUser);
            // Only the first error's message is shown to the user.
            if (result.IsFailed) throw new Volo.Abp.UserFriendlyException(result.Errors[0].Message);
        }

        /// <summary>
        /// The file is stored first, and then a file record is created from the stored name; the
        /// returned Guid is that record's id, not a storage path.
        /// </summary>
        private async Task<Guid> UploadImageFile(IFormFile file)
        {
            var result = await FilesAppService.Upload(new Volo.Abp.Content.RemoteStreamContent(file.OpenReadStream(), file.FileName,
                               file.ContentType));
            var fileResult = await FilesAppService.CreateAsync(new CreateUpdateFilesDto()
            {
                FilePath = result.FileName,
                OriginalName = result.OriginalName,
                ContentType = result.ContentType
            });
            return fileResult.Id;
        }

        private async Task<List<string>> GetUpdatedAttachmentIds(List<IFormFile> files, List<string> ids)
        {
            // A non-null list is appended in place rather than copied.
            List<string> result = ids ?? new List<string>();

            if (files is not null && files.Count > 0)
            {

                foreach (var file in files)
                {
                    // New uploads are added after the kept ids, each written as the Guid's string
                    // form.
                    result.Add((await UploadImageFile(file)).ToString());
                }
            }
            return result;
        }
    }
}
