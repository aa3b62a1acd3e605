/*
 * Creates a doctor from a form post. GET fills two dropdown lists, one of users and one of
 * specialties, from their services. POST first uploads any chosen photo and signature image and
 * stores the returned file ids on the Doctor DTO. It then parses the disclosure type, the
 * JSON-encoded lists and the address from plain string fields into that DTO. Finally it passes the
 * DTO to the doctor service and turns a failed result into an error shown to the user.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Doctor;
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.adminpanel.Specialty;
using gardenor.lims.filemanagement.Files;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.Content;
using Newtonsoft.Json;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.Shared;
using Volo.Abp;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Doctor.CreateDoctor
{
    [Authorize("Adminpanel.Doctor.Create")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IDoctorAppService DoctorAppService;
        private readonly IFilesAppService FilesAppService;
        private readonly IPritavikUserAppService PritavikUserAppService;
        private readonly ISpecialtyAppService SpecialtyAppService;

        /// <summary>
        /// Holds a JSON array string posted by the page; POST turns it into the additional info
        /// list, reading null as an empty array.
        /// </summary>
        [BindProperty]
        public string AddionalInfo { get; set; }

        /// <summary>
        /// Holds a JSON array of user links. POST deserializes it with no fallback, so the form has
        /// to send it, and likewise Specialties and Address.
        /// </summary>
        [BindProperty]
        public string PritavikUsers { get; set; }

        [BindProperty]
        public string Specialties { get; set; }

        [BindProperty]
        public string Address { get; set; }

        [BindProperty]
        public string FinancialDisclosureType { get; set; }

        [BindProperty]
        public IFormFile UserPhoto { get; set; }

        [BindProperty]
        public IFormFile SignatureImage { get; set; }

        /// <summary>
        /// Filled only by OnGetAsync. Each item shows the entry's Text and carries its Id as the
        /// value.
        /// </summary>
        public List<SelectListItem> PritavikUserSelectList { get; set; } =  new List<SelectListItem>();

        public List<SelectListItem> SpecialtySelectList { get; set; } = new List<SelectListItem>();

        [BindProperty]
        public CreateDoctorDto Doctor { get; set; } = new();

        public IndexModel(IDoctorAppService doctorAppService, IFilesAppService filesAppService, IPritavikUserAppService pritavikUserAppService, ISpecialtyAppService specialtyAppService)
        {
            this.DoctorAppService = doctorAppService;
            this.FilesAppService = filesAppService;
            this.PritavikUserAppService = pritavikUserAppService;
            this.SpecialtyAppService = specialtyAppService;
        } 

        public async Task OnGetAsync()
        {
            var pritavikUsersList = await PritavikUserAppService.GetSelectTwoPritavikUserListAsync();
            this.PritavikUserSelectList = pritavikUsersList.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();

            var specialtiesList = await SpecialtyAppService.GetSpecialtiesSelectTwoListAsync();
            this.SpecialtySelectList = specialtiesList.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
            
        }

        public async Task OnPostAsync()
        {
            // With no file chosen, no upload happens and the id field keeps whatever the form
            // bound.
            if (UserPhoto is not null)
            {
                this.Doctor.UserPhoto = await UploadImageFile(UserPhoto);
            }

            if (SignatureImage is not null)
            {
                this.Doctor.SignatureImage = await UploadImageFile(SignatureImage);
            }

            // Only text that parses as 0 to 255 is used; for example, "2" becomes enum value 2.
            // Text such as "abc" or "300" fails to parse, and the bound value stays.
            if (byte.TryParse(this.FinancialDisclosureType, out var disclosureType))
                this.Doctor.FinancialDisclosureType = (FinancialDisclosureTypeEnum)disclosureType;

            this.Doctor.AdditionalInfo = JsonConvert.DeserializeObject<List<AdditionalInfoDtoForValueObject>>(this.AddionalInfo ?? "[]");
            this.Doctor.PritavikUsers = JsonConvert.DeserializeObject<List<CreateUpdateDoctorPritavikUserDto>>(this.PritavikUsers);
            this.Doctor.Specialties = JsonConvert.DeserializeObject<List<CreateUpdateDoctorSpecialtyDto>>(this.Specialties);
            this.Doctor.Address = JsonConvert.DeserializeObject<CreateUpdateAddressDto>(this.Address);

            var result = await DoctorAppService.CreateDoctorAsync(this.Doctor, false);
            
            // Only the first error's message is surfaced, thrown as a UserFriendlyException so it
            // reaches the user as a message.
            if (result.IsFailed)
            {
                throw new UserFriendlyException(result.Errors[0].Message);
            }
        }

        /// <summary>
        /// Stores the file in two steps. Upload sends the stream with its name and content type,
        /// and CreateAsync records the stored name, original name and type as a file entry. That
        /// entry's Id is returned for the Doctor's image field.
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
