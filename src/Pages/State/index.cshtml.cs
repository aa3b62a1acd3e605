/*
 * Page model for the state list, limited to Adminpanel.State. It binds the country id and name
 * from the query string and exposes them to the page without loading any data itself.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.State
{
    [Authorize("Adminpanel.State")]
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
