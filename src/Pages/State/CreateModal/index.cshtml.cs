/*
 * Page model for the state create modal, limited to Adminpanel.State.Create. It binds the parent
 * country's id and name from the query string and exposes them to the page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.State.CreateModal
{
    [Authorize("Adminpanel.State.Create")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid CountryId { get; set; }

        [BindProperty(SupportsGet = true)]
        public string CountryName { get; set; }

        public void OnGet()
        {

        }
    }
}
