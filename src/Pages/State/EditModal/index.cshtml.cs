/*
 * Page model for the state edit modal, limited to Adminpanel.State.Update. The state id is bound
 * from the query string and kept in a hidden field. OnGetAsync loads that state into the bound
 * State property for the form.
 */
using gardenor.lims.adminpanel.State;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.State.EditModal
{
    [Authorize("Adminpanel.State.Update")]
    public class IndexModel : adminpanelPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public StateDto State { get; set; }

        private readonly IStateAppService StateAppService;

        public IndexModel(IStateAppService stateAppService)
        {
            StateAppService = stateAppService;
        }

        public async Task OnGetAsync()
        {
            State = (await StateAppService.GetAsync(Id)).Value;
        }
    }
}
