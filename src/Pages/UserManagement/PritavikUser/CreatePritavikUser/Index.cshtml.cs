/*
 * Creates a user from a posted form under the Adminpanel.PritavikUser.Create policy. Each uploaded
 * file is stored first and replaced in the DTO by the Guid of its file record. The JSON
 * additional-info string is then parsed, and the filled DTO goes to the user service.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.filemanagement.Files;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.CreatePritavikUser;

[Authorize("Adminpanel.PritavikUser.Create")]

public class IndexModel : adminpanelPageModel
{
    [BindProperty]
    public string? AddionalInfo { get; set; }
    [BindProperty]
    public CreatePritavikUserDto PritavikUser { get; set; }
    [BindProperty]
    public IFormFile UserPhoto { get; set; }
    [BindProperty]
    public IFormFile SignatureImage { get; set; }
    [BindProperty]
    public List<IFormFile> DocumentList { get; set; } = new List<IFormFile>();

    private readonly IPritavikUserAppService PritavikUserAppService;
    private readonly IFilesAppService FilesAppService;

    public IndexModel(IPritavikUserAppService pritavikUserAppService, IFilesAppService filesAppService)
    {
        PritavikUserAppService = pritavikUserAppService;
        FilesAppService = filesAppService;
    }
    public async Task OnGetAsync()
    {

    }

    public async Task OnPostAsync()
    {
        if (UserPhoto is not null)
        {
            this.PritavikUser.UserPhoto = await UploadImageFile(UserPhoto);
        }
        if (SignatureImage is not null)
        {
            this.PritavikUser.SignatureImage = await UploadImageFile(SignatureImage);
        }
        // Attachments is set only when at least one document was posted; otherwise it keeps its
        // bound value.
        if (DocumentList.Count > 0)
        {
            List<string> documents = new List<string>();
            foreach (var document in DocumentList)
            {
                // Documents upload one at a time in posted order, so Attachments lists their Guids
                // as strings in that order.
                documents.Add((await UploadImageFile(document)).ToString());
            }
            this.PritavikUser.Attachments = documents;
        }
        // A missing AddionalInfo is read as an empty JSON array, giving an empty list instead of
        // null.
        this.PritavikUser.AdditionalInfo = JsonConvert.DeserializeObject<List<AdditionalInfoDtoForValueObject>>(AddionalInfo ?? "[]");
        var result = await PritavikUserAppService.CreatePritavikUserAsync(PritavikUser);
        // Only the first error message is shown. On success the handler returns without a
        // redirect.
        if (result.IsFailed) throw new UserFriendlyException(result.Errors[0].Message);
    }

    /// <summary>
    /// Upload takes the file stream, and the FileName, OriginalName and ContentType it returns are
    /// saved as a file record through CreateAsync. The record's Id is the result.
    /// </summary>
    private async Task<Guid> UploadImageFile(IFormFile file)
    {
        var result = await FilesAppService.Upload(new RemoteStreamContent(file.OpenReadStream(), file.FileName,
            file.ContentType));
        var fileResult = await FilesAppService.CreateAsync(new CreateUpdateFilesDto()
        {
            FilePath = result.FileName,
            OriginalName = result.OriginalName,
            ContentType = result.ContentType
        });
        return fileResult.Id;
    }
}
