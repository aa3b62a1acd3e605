/*
 * A Razor page for editing one user, who is picked by the "id" query value. GET loads the user,
 * the photo and signature images, and the additional info. POST does several steps in order: it
 * refuses an edit of the signed-in user's own account, saves any uploaded images, rebuilds the
 * attachment id list and sends the update, then removes image metadata flagged as deleted and
 * updates permissions. SaveFile must run before the image ids are copied into PritavikUser, so the
 * ids sent in the update already have stored files. The permissions handler reads the same query
 * id, so the form and the permissions tab act on one user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Web.Components.AdditionalInfo;
using gardenor.lims.adminpanel.Web.Models;
using gardenor.lims.adminpanel.Web.Utils;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.PermissionManagement;
using Volo.Abp.PermissionManagement.Web.Controllers;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.EditPritavikUser;

public class IndexModel : permissionsModal
{
    public IndexModel(UserManagementService userManagementService) : base(userManagementService)
    {
    }

    [BindProperty] public PritavikUserDto PritavikUser { get; set; }

    [BindProperty] public FileAttachmentRequest UserPhotoFile { get; set; }

    [BindProperty] public FileAttachmentRequest UserSignatureImageFile { get; set; }

    public string UserPhoto { get; set; }

    public string UserSignatureImage { get; set; }

    public List<AdditionalInfo> AdditionalInfos { get; set; }

    [BindProperty] public List<IFormFile> AttachmentList { get; set; }

    [BindProperty] public string AttachmentIds { get; set; }

    [BindProperty] public string AddionalInfo { get; set; }

    [BindProperty] public bool UserPhotoDeleted { get; set; }

    [BindProperty] public bool SignatureImageDeleted { get; set; }

    /// <summary>
    /// Form field names under the PritavikUser prefix; OnGetPermissionsAsync scans them for a tab
    /// name when none is passed.
    /// </summary>
    private readonly List<string> _formPropertyNames = new()
    {
        "PritavikUser.UserName",
        "PritavikUser.Email",
        "PritavikUser.GivenName",
        "PritavikUser.MiddleName",
        "PritavikUser.LastName",
        "PritavikUser.PhoneNumber",
        "PritavikUser.EmployeeID",
        "PritavikUser.EmploymentDate",
        "PritavikUser.IdentityNumber",
        "PritavikUser.IsActive",
        "PritavikUser.LockoutEnabled",
        "PritavikUser.SignatureImage",
        "PritavikUser.UserPhoto"
    };


    public async Task OnGetAsync()
    {
        // A missing "id" query gives an empty string here, not null.
        var id = HttpContext.Request.Query["id"].ToString();
        var result = await UserManagementService.GetUserByIdAsync(id);
        PritavikUser = result.User;
        // Each image is fetched by its stored file name only when its metadata exists; otherwise
        // the property stays null.
        UserPhoto = result.UserPhotoMetaData != null
            ? await UserManagementService.GetUserPhotoAsync(result.UserPhotoMetaData.StoredFileName)
            : null;


        // The signature is loaded through GetUserPhotoAsync too, using the signature metadata's
        // stored file name.
        UserSignatureImage = result.UserSignatureImageMetaData != null
            ? await UserManagementService.GetUserPhotoAsync(result.UserSignatureImageMetaData.StoredFileName)
            : null;
        AdditionalInfos = result.AdditionalInfo;
    }

    public async Task<ActionResult<string>> OnPostAsync()
    {
        var id = HttpContext.Request.Query["id"].ToString();

        // SingleOrDefault throws if the principal carries more than one NameIdentifier claim. With
        // no such claim, the null value never equals the id, so the edit goes on.
        var currentUserInfo = HttpContext.User.Claims.SingleOrDefault(x => x.Type == ClaimTypes.NameIdentifier);
        if (currentUserInfo?.Value == id)
            throw new Exception("You can't edit your own user");

        // The file is saved first so that its Id is already stored when it becomes the user's
        // photo reference.
        if (UserPhotoFile != null)
        {
            await SaveFile(UserPhotoFile);
            PritavikUser.UserPhoto = UserPhotoFile.Id;
        }

        if (UserSignatureImageFile != null)
        {
            await SaveFile(UserSignatureImageFile);
            PritavikUser.SignatureImage = UserSignatureImageFile.Id;
        }

        // AttachmentIds is a comma-separated list of GUIDs; "a,b" gives two ids. Guid.Parse throws
        // FormatException on any empty or malformed piece, so a trailing comma fails the post. No
        // value gives an empty list.
        PritavikUser.Attachments = AttachmentIds != null
            ? AttachmentIds.Split(',').Select(Guid.Parse).ToList()
            : new List<Guid>();

        // The posted UserId goes inside the input, while UpdateUser also receives the query id.
        var updateUserInput = new UpdateUserInput(
            PritavikUser.UserId,
            new EditPritavikUserInput(
                PritavikUser.UserName,
                PritavikUser.Email,
                PritavikUser.PhoneNumber,
                PritavikUser.IsActive,
                PritavikUser.LockoutEnabled,
                PritavikUser.EmployeeID,
                PritavikUser.EmploymentDate,
                PritavikUser.PritavikID,
                PritavikUser.GivenName,
                PritavikUser.MiddleName,
                PritavikUser.LastName,
                PritavikUser.IdentityNumber,
                PritavikUser.Attachments,
                PritavikUser.UserPhoto,
                PritavikUser.SignatureImage)
        );

        var result = await UserManagementService.UpdateUser(id, updateUserInput);
        
        // The deletion flags act only after the update, and they use its result.
        if (UserPhotoDeleted)
            await UserManagementService.DeleteFileMetadata(result);
        
        if (SignatureImageDeleted)
            await UserManagementService.DeleteSignatureMetadata(result);

        // Permissions use the query id that the self-edit check read, and change only when the
        // permissions JSON was posted.
        if (PermissionsJson != null)
            await UserManagementService.UpdateUserPermissionsAsync(id,
                new UpdateUserPermissionsDto(GetPermissionInfo()));

        // Any exception thrown above escapes before this true result is returned.
        return new JsonResult(true);
    }

    /// <summary>
    /// The providerName and providerKey arguments are replaced. The key becomes the query id and
    /// the provider becomes the user provider, so the permissions always belong to the edited user.
    /// </summary>
    public override async Task<ActionResult<string>> OnGetPermissionsAsync(string name, string providerName,
        string providerKey,
        bool onlyGranted)
    {
        if (string.IsNullOrEmpty(name))
            name = _formPropertyNames.FirstOrDefault(tabName => tabName.Contains("Permission"));
        // Guid.Parse throws when the query id is missing or is not a GUID.
        Id = Guid.Parse(HttpContext.Request.Query["id"].ToString());
        providerKey = Id.ToString();
        providerName = UserPermissionValueProvider.ProviderName;

        var res = await GetAsync<PermissionListResultDto>(name, providerName, providerKey, onlyGranted);

        // Groups from GetGroupsAsync are appended to the ones GetAsync returned, in the same
        // result.
        res.Groups.AddRange(await GetGroupsAsync(name, providerName, providerKey, onlyGranted));

        return new JsonResult(res);
    }

    /// <summary>
    /// The upload is read into bytes, then matched against the two bound file properties, with the
    /// photo checked first. A request that matches neither is read but stored nowhere. The
    /// extension comes from Path.GetExtension, so "a.png" gives ".png" and a name without one gives
    /// "".
    /// </summary>
    private async Task SaveFile(FileAttachmentRequest file)
    {
        var fileBytes = await ConvertFileToBytes(file.FormFile);
        switch (file)
        {
            case { } imageFile when imageFile == UserPhotoFile:
                await UserManagementService.SaveUserPhotoAsync(file.Id, file.FormFile.FileName, Path.GetExtension(file.FormFile.FileName), fileBytes); 
                break;
            case { } signatureFile when UserSignatureImageFile == file:
                await UserManagementService.SaveUserSignatureAsync(file.Id, file.FormFile.FileName, Path.GetExtension(file.FormFile.FileName), fileBytes); 
                break;
        }
    }
}
