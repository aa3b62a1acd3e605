/*
 * Backs an edit modal for one title. On GET it reads Id from the request, fetches that title
 * through the title service and exposes the result's Value as Title for the form. Only users
 * passing the Title update policy reach it.
 */
using gardenor.lims.adminpanel.Title;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.Web.Pages.Title.EditModal
{
    [Authorize("Adminpanel.Title.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly ITitleAppService TitleAppService;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public System.Guid Id { get; set; }        

        [BindProperty]
        public TitleDto Title { get; set; }
        
        public IndexModel(ITitleAppService titleAppService)
        {
            this.TitleAppService = titleAppService;
        }

        public async Task OnGetAsync()
        {
            this.Title = (await TitleAppService.GetAsync(Id)).Value;
        }

    }

}
