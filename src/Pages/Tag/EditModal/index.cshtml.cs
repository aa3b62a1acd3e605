/*
 * Page model for the tag edit modal, limited to Adminpanel.Tag.Update. The tag id is bound from
 * the query string and kept in a hidden field. OnGetAsync loads that tag into the bound Tag
 * property for the form.
 */
using gardenor.lims.adminpanel.Tag;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.Tag.EditModal
{
    [Authorize("Adminpanel.Tag.Update")]
    public class IndexModel : adminpanelPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public TagDto Tag { get; set; }

        private readonly ITagAppService TagAppService;

        public IndexModel(ITagAppService tagAppService)
        {
            TagAppService = tagAppService;
        }

        public async Task OnGetAsync()
        {
            Tag = (await TagAppService.GetAsync(Id)).Value;
        }
    }
}
