/*
 * Razor page model for editing an existing patient, guarded by the Adminpanel.Patient.Update
 * policy. On GET it loads the patient's update DTO for the bound Id, fetches the stored photo and
 * signature file records when their ids are set, and builds the blood group, identity type,
 * nationality and title dropdowns with the patient's current values preselected. On POST it
 * applies the delete flags and any new uploads to the bound DTO, parses the address and additional
 * info JSON fields, and sends the update, turning a failed result into a user-facing error.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.IdentityType;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Nationality;
using gardenor.lims.adminpanel.Patient;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Shared;
using gardenor.lims.adminpanel.Title;
using gardenor.lims.filemanagement.Files;
using gardenor.lims.adminpanel.Web.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Patient.EditPatient
{
    [Authorize("Adminpanel.Patient.Update")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty]
        public UpdatePatientDto Patient { get; set; }
        [BindProperty]
        public string AddionalInfo { get; set; }
        [BindProperty]
        public string Address { get; set; }
        /// <summary>
        /// Filled only on GET to show the existing images; these two are not bound, so they are
        /// null during a post.
        /// </summary>
        public FilesDto UserPhoto { get; set; }
        public FilesDto UserSignatureImage { get; set; }
        [BindProperty]
        public IFormFile UserPhotoFile { get; set; }
        [BindProperty]
        public IFormFile UserSignatureImageFile { get; set; }
        /// <summary>
        /// When true, the post clears the stored photo id to Guid.Empty; a file uploaded in the
        /// same post still replaces it, because uploads are applied after the delete flags.
        /// </summary>
        [BindProperty]
        public bool UserPhotoDeleted { get;  set; } = false;
        [BindProperty]
        public bool SignatureImageDeleted { get;  set; } = false;
        /// <summary>
        /// SupportsGet lets the id bind on GET as well as on POST, so both handlers work on the
        /// same patient.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        private readonly IFilesAppService FilesAppService;
        private readonly IPatientAppService PatientAppService;
        public List<SelectListItem> BloodGroupSelectList { get; set; } = [];
        public List<SelectListItem> IdentityTypes { get; set; } = [];
        public List<SelectListItem> Nationalities { get; set; } = [];
        public List<SelectListItem> Titles { get; set; } = [];
        private IIdentityTypeAppService IdentityTypeAppService;

        private INationalityAppService NationalityAppService;

        private ITitleAppService TitleAppService;
        private readonly IStringLocalizer<adminpanelResource> Localizer;

        public IndexModel(IPatientAppService patientAppService,
            IFilesAppService filesAppService,
            IStringLocalizer<adminpanelResource> localizer,
            INationalityAppService nationalityAppService,
            IIdentityTypeAppService identityTypeAppService,
            ITitleAppService titleAppService)
        {
            Localizer = localizer;
            FilesAppService = filesAppService;
            PatientAppService = patientAppService;
            NationalityAppService = nationalityAppService;
            IdentityTypeAppService=identityTypeAppService;
            TitleAppService=titleAppService;
        }
        public async Task OnGetAsync()
        {
            Patient =(await PatientAppService.GetUpdatePatientAsync(Id)).Value;
            // A null id and Guid.Empty both mean no image, which matches the Guid.Empty that the
            // delete flags write on post.
            if(Patient.UserPhoto != null && Patient.UserPhoto != Guid.Empty)
                UserPhoto = await FilesAppService.GetAsync(Patient.UserPhoto.Value);
            if (Patient.SignatureImage != null && Patient.SignatureImage != Guid.Empty)
                UserSignatureImage = await FilesAppService.GetAsync(Patient.SignatureImage.Value);
            // Each BloodGroupEnum member becomes an option whose value is its byte code and whose
            // label comes from the key Enum:BloodGroupEnum:{code}; a member with code 3 gets value
            // "3" and key Enum:BloodGroupEnum:3.
            BloodGroupSelectList = Enum.GetValues(typeof(BloodGroupEnum)).Cast<BloodGroupEnum>().Select(bg => new SelectListItem()
            {
                Value = ((byte)bg).ToString(),
                Text = Localizer[$"Enum:BloodGroupEnum:{((byte)bg)}"],
                Selected = Patient.BloodGroup == bg
            }).ToList();
            var identityTypes = await IdentityTypeAppService.GetIdentityTypesSelectTwoListAsync();

            // Options use the service's Text as the label and its Id as the value, and the entry
            // equal to the patient's current id is preselected; nationalities and titles follow
            // the same pattern.
            IdentityTypes = identityTypes.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString(), Patient.IdentityTypeId == x.Id)).ToList();
            var nationalities = await NationalityAppService.GetNationalitiesSelectTwoListAsync();
            Nationalities= nationalities.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString(), Patient.NationalityId == x.Id)).ToList();
            var titles = await TitleAppService.GetTitlesSelectTwoList();
            Titles = titles.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString(), Patient.TitleId == x.Id)).ToList();
        }

        public async Task OnPostAsync()
        {
            // Order matters: the delete flags run first, so with both a delete flag and a new
            // photo the patient ends up with the new upload's id.
            if (UserPhotoDeleted)
            {
                Patient.UserPhoto = Guid.Empty;
            }
            if (SignatureImageDeleted)
                Patient.SignatureImage = Guid.Empty;
            if (UserPhotoFile != null)
            {
                Patient.UserPhoto = await UploadImageFile(UserPhotoFile);
            }
            if (UserSignatureImageFile != null)
            {
                Patient.SignatureImage = await UploadImageFile(UserSignatureImageFile);

            }
            // Both fields arrive as JSON text from the form; missing additional info counts as an
            // empty list. Newtonsoft throws on a null address and on malformed JSON, so the save
            // fails before the update call.
            Patient.AdditionalInfo = JsonConvert.DeserializeObject<List<AdditionalInfoDtoForValueObject>> (AddionalInfo ?? "[]");
            Patient.Address= JsonConvert.DeserializeObject<CreateUpdateAddressDto>(Address);

            var result = await PatientAppService.UpdatePatientAsync(Id, Patient);
            if (result.IsFailed)
            {
                // Only the first error is shown; UserFriendlyException carries that message to the
                // user and is logged at warning level.
                throw new Volo.Abp.UserFriendlyException(result.Errors[0].Message, logLevel: Microsoft.Extensions.Logging.LogLevel.Warning);
            }
        }

        /// <summary>
        /// Stores a file in two calls: Upload sends the stream and returns the stored name,
        /// original name and content type, then CreateAsync records these as a file entry whose id
        /// is returned and written onto the patient.
        /// </summary>
        private async Task<Guid> UploadImageFile(IFormFile file)
        {

            var result = await FilesAppService.Upload(new RemoteStreamContent
            (
                stream: file.OpenReadStream(),
                fileName: file.FileName,
                contentType: file.ContentType
            ));

            // FilePath takes the name returned by Upload, while the client's name is kept as
            // OriginalName.
            var fileResult = await FilesAppService.CreateAsync(new filemanagement.Files.CreateUpdateFilesDto() { FilePath = result.FileName, OriginalName = result.OriginalName, ContentType = result.ContentType });
            return fileResult.Id;
        }

    }
}
