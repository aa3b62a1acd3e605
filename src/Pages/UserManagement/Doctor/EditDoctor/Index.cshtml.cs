/*
 * Edits an existing doctor. GET loads the doctor's editable data by Id and fetches file details
 * for any photo or signature image it links. It also builds the user and specialty dropdowns with
 * the doctor's current links preselected. POST applies the deletion flags, then any new uploads,
 * and fills the disclosure type, the JSON-encoded lists and the address into the Doctor DTO. It
 * then sends the DTO to the update call and turns a failed result into an error shown to the user.
 */
using gardenor.lims.adminpanel.Doctor;
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.adminpanel.Specialty;
using gardenor.lims.filemanagement.Files;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Content;
using Volo.Abp.ObjectExtending;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.Shared;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Doctor.EditDoctor
{
    [Authorize("Adminpanel.Doctor.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IFilesAppService FilesAppService;
        private readonly IDoctorAppService DoctorAppService;
        private readonly IPritavikUserAppService PritavikUserAppService;
        private readonly ISpecialtyAppService SpecialtyAppService;

        /// <summary>
        /// Details of the linked photo, used for display; left null when the doctor has none.
        /// </summary>
        public FilesDto UserPhoto { get; set; }

        public FilesDto UserSignatureImage { get; set; }

        /// <summary>
        /// Bound from the posted form; with no file chosen it stays null and no new photo is uploaded.
        /// </summary>
        [BindProperty]
        public IFormFile UserPhotoFile { get; set; }

        [BindProperty]
        public IFormFile UserSignatureImageFile { get; set; }


        /// <summary>
        /// Posted as true when the user removes the current photo; POST then writes Guid.Empty to
        /// the photo id.
        /// </summary>
        [BindProperty]
        public bool UserPhotoDeleted { get; set; } = false;

        [BindProperty]
        public bool SignatureImageDeleted { get; set; } = false;

        [BindProperty]
        public string AddionalInfo { get; set; }

        [BindProperty]
        public string FinancialDisclosureType { get; set; }

        [BindProperty]
        public string PritavikUsers { get; set; }

        [BindProperty]
        public string Specialties { get; set; }

        [BindProperty]
        public string Address { get; set; }

        public List<SelectListItem> PritavikUserSelectList { get; set; } = new List<SelectListItem>();

        public List<SelectListItem> SpecialtySelectList { get; set; } = new List<SelectListItem>();

        /// <summary>
        /// Read from the query on GET and from the posted form on POST. The update call targets
        /// this Id rather than Doctor.Id.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public System.Guid Id { get; set; }        

        [BindProperty]
        public UpdateDoctorDto Doctor { get; set; }

        public IndexModel(IFilesAppService filesAppService, IDoctorAppService doctorAppService, IPritavikUserAppService pritavikUserAppService, ISpecialtyAppService specialtyAppService)
        {
            FilesAppService = filesAppService;
            DoctorAppService = doctorAppService;
            PritavikUserAppService = pritavikUserAppService;
            SpecialtyAppService = specialtyAppService;
        }

        public async Task OnGetAsync()
        {
            this.Doctor = (await DoctorAppService.GetUpdateDoctorAsync(Id)).Value;
            // Both null and Guid.Empty mean no image, so either one skips the file lookup and
            // leaves UserPhoto null.
            if (this.Doctor.UserPhoto.HasValue && this.Doctor.UserPhoto != Guid.Empty)
            {
                UserPhoto = await FilesAppService.GetAsync(this.Doctor.UserPhoto.Value);
            }

            if (this.Doctor.SignatureImage.HasValue && this.Doctor.SignatureImage != Guid.Empty)
            {
                UserSignatureImage = await FilesAppService.GetAsync(this.Doctor.SignatureImage.Value);
            }

            var pritavikUsersList = (await PritavikUserAppService.GetSelectTwoPritavikUserListAsync()).Value;
            // These linked ids decide which items start selected: an item is marked when its Id is
            // in this list. For example, two linked users out of ten give two selected items.
            var linkedUsersIdsList = (await DoctorAppService.GetDoctorPritavikUsersIdsListAsync(this.Doctor.Id)).Value;
            this.PritavikUserSelectList = pritavikUsersList.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = linkedUsersIdsList.Contains(x.Id) }).ToList();

            var specialtiesList = (await SpecialtyAppService.GetSpecialtiesSelectTwoListAsync()).Value;
            var doctorSpecialtiesIdsList = (await DoctorAppService.GetDoctorSpecialtiesIdsListAsync(this.Doctor.Id)).Value;
            this.SpecialtySelectList = specialtiesList.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = doctorSpecialtiesIdsList.Contains(x.Id) }).ToList();
        }

        public async Task OnPostAsync()
        {
            // Deletion flags run before uploads. If the photo is both marked deleted and replaced
            // in one post, the new file's id wins over Guid.Empty.
            if (this.UserPhotoDeleted)
            {
                this.Doctor.UserPhoto = Guid.Empty;
            }

            if (this.SignatureImageDeleted)
            {
                this.Doctor.SignatureImage = Guid.Empty;
            }

            if (this.UserPhotoFile is not null)
            {
                this.Doctor.UserPhoto = await UploadImageFile(this.UserPhotoFile);
            }

            if (this.UserSignatureImageFile is not null)
            {
                this.Doctor.SignatureImage = await UploadImageFile(this.UserSignatureImageFile);
            }

            // Here, text that fails to parse as a byte does not keep the bound value. Instead, a
            // present FinancialDisclosureValue selects DocfindFeeSplit, and otherwise LabFee is
            // used.
            if (byte.TryParse(this.FinancialDisclosureType, out var disclosureType))
            {
                this.Doctor.FinancialDisclosureType = (FinancialDisclosureTypeEnum)disclosureType;
            }
            else
            {
                this.Doctor.FinancialDisclosureType = this.Doctor.FinancialDisclosureValue.HasValue ? FinancialDisclosureTypeEnum.DocfindFeeSplit : FinancialDisclosureTypeEnum.LabFee;
            }

            // Null additional info reads as an empty list; the other three strings have no
            // fallback and must be posted.
            this.Doctor.AdditionalInfo = JsonConvert.DeserializeObject<List<AdditionalInfoDtoForValueObject>>(this.AddionalInfo ?? "[]");
            this.Doctor.PritavikUsers = JsonConvert.DeserializeObject<List<CreateUpdateDoctorPritavikUserDto>>(this.PritavikUsers);
            this.Doctor.Specialties = JsonConvert.DeserializeObject<List<CreateUpdateDoctorSpecialtyDto>>(this.Specialties);
            this.Doctor.Address = JsonConvert.DeserializeObject<CreateUpdateAddressDto>(this.Address);

            var result = await DoctorAppService.UpdateDoctorAsync(this.Id, this.Doctor, false);            
            // Only the first error's message is shown, raised as a UserFriendlyException.
            if (result.IsFailed)
            {
                throw new UserFriendlyException(result.Errors[0].Message);
            }
        }

        /// <summary>
        /// Uses the same two-step store as on create: upload the stream, then record the stored
        /// file and return the record's Id.
        /// </summary>
        private async Task<Guid> UploadImageFile(IFormFile file)
        {
            FileUploadDto result = await FilesAppService.Upload(new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
            var fileResult = await FilesAppService.CreateAsync(new filemanagement.Files.CreateUpdateFilesDto()
            {
                FilePath = result.FileName,
                OriginalName = result.OriginalName,
                ContentType = result.ContentType
            });

            return fileResult.Id;
        }


    }
}
