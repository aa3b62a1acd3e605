/*
 * Backs the patient-creation form. A GET fills four dropdowns from an enum and three lookup
 * services. A POST builds a CreatePatientDto and sends it to the patient service. Before the
 * create call, the optional photo and signature files are each uploaded and registered so their
 * file record ids can go on the DTO, and the JSON strings posted in AddionalInfo and Address are
 * deserialized onto it. A failed create surfaces as a UserFriendlyException.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.IdentityType;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Nationality;
using gardenor.lims.adminpanel.Title;
using gardenor.lims.adminpanel.Web.Pages.Branch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Patient;
using gardenor.lims.filemanagement.Files;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp;
using Volo.Abp.Content;
using gardenor.lims.adminpanel.Web.Pages.Title;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Patient.CreatePatient;


[Authorize("Adminpanel.Patient.Create")]
public class IndexModel : adminpanelPageModel
{
    /// <summary>
    /// Both hold raw JSON text posted by the form; OnPostAsync turns them into the DTO's
    /// AdditionalInfo list and Address object.
    /// </summary>
    [BindProperty] public string? AddionalInfo { get; set; }
    [BindProperty] public string? Address { get; set; }

    private readonly IPatientAppService PatientAppService;
    private readonly IFilesAppService FilesAppService;


    [BindProperty] public CreatePatientDto Patient { get; set; }
    /// <summary>
    /// Either file may be absent; a null one is skipped and the matching DTO field keeps its bound
    /// value.
    /// </summary>
    [BindProperty] public IFormFile UserPhoto { get; set; }
    [BindProperty] public IFormFile SignatureImage { get; set; }
    public List<SelectListItem> BloodGroupSelectList { get; set; } = new List<SelectListItem>();
    public List<SelectListItem> IdentityTypes { get; set; } = new List<SelectListItem>();
    public List<SelectListItem> Nationalities { get; set; } = new List<SelectListItem>();
    public List<SelectListItem> Titles { get; set; } = new List<SelectListItem>();
    private readonly IStringLocalizer<adminpanelResource> Localizer;
    private readonly IIdentityTypeAppService IdentityTypeAppService;
    private readonly INationalityAppService NationalityAppService;
    private readonly ITitleAppService TitleAppService;

    public IndexModel(IPatientAppService patientAppService, IFilesAppService filesAppService,
        IStringLocalizer<adminpanelResource> localizer, IIdentityTypeAppService identityTypeAppService,
        INationalityAppService nationalityAppService, ITitleAppService titleAppService)
    {
        PatientAppService = patientAppService;
        FilesAppService = filesAppService;
        Localizer = localizer;
        IdentityTypeAppService = identityTypeAppService;
        NationalityAppService = nationalityAppService;
        TitleAppService = titleAppService;
    }

    public async Task OnGetAsync()
    {
        // Each enum member becomes one option whose value is its numeric byte form and whose label
        // is looked up by that number. For example, a member with value 2 gives Value "2" and key
        // "Enum:BloodGroupEnum:2".
        BloodGroupSelectList = Enum.GetValues(typeof(BloodGroupEnum)).Cast<BloodGroupEnum>()
            .Select(bg => new SelectListItem
            {
                Value = ((byte)bg).ToString(),
                Text = Localizer[$"Enum:BloodGroupEnum:{((byte)bg)}"]
            }).ToList();
        // Each lookup's Value list is mapped to options with Id as value and Text as label.
        var identityTypes = await IdentityTypeAppService.GetIdentityTypesSelectTwoListAsync();
        IdentityTypes = identityTypes.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
        var nationalities = await NationalityAppService.GetNationalitiesSelectTwoListAsync();
        Nationalities = nationalities.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
        var titles = await TitleAppService.GetTitlesSelectTwoList();
        Titles = titles.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())
            ).ToList(); 
    }


    public async Task OnPostAsync()
    {
        if (UserPhoto != null)
        {
            this.Patient.UserPhoto = await UploadImageFile(UserPhoto);
        }

        if (SignatureImage != null)
        {
            this.Patient.SignatureImage = await UploadImageFile(SignatureImage);

        }

        // A missing AddionalInfo is treated as an empty JSON array, so the DTO gets an empty list
        // rather than null.
        this.Patient.AdditionalInfo = JsonConvert.DeserializeObject<List<AdditionalInfoDtoForValueObject>>(AddionalInfo ?? "[]");
        this.Patient.Address = JsonConvert.DeserializeObject<gardenor.lims.adminpanel.Shared.CreateUpdateAddressDto>(Address);
        // The photo and signature ids must already be set here, which is why the uploads run
        // first.
        var result = await PatientAppService.CreatePatientAsync(Patient);
        if (result.IsFailed)
        {
            // Only the first error's message is reported.
            throw new UserFriendlyException(result.Errors[0].Message);
        }
    }

    private async Task<Guid> UploadImageFile(IFormFile file)
    {
        // Upload stores the stream and returns the stored name, original name and content type.
        // CreateAsync then records those as a file entry, so the returned Guid is that entry's id.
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
