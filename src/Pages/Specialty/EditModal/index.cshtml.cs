/*
 * Page model for the specialty edit modal, limited to the Adminpanel.Specialty.Update policy. The
 * specialty id comes from the query string and is kept in a hidden form field. OnGetAsync loads
 * that specialty into the bound Specialty property, which the form edits and posts back.
 */
using gardenor.lims.adminpanel.Specialty;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.Specialty.EditModal
{
    [Authorize("Adminpanel.Specialty.Update")]
    public class IndexModel : adminpanelPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public SpecialtyDto Specialty { get; set; }

        private readonly ISpecialtyAppService SpecialtyAppService;

        public IndexModel(ISpecialtyAppService specialtyAppService)
        {
            SpecialtyAppService = specialtyAppService;
        }

        public async Task OnGetAsync()
        {
            Specialty = (await SpecialtyAppService.GetAsync(Id)).Value;
        }
    }
}
