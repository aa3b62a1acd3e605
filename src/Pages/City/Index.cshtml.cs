/*
 * Gates the city list page behind City.Default and binds a country and a state, each by id and
 * name, from the query string for the view. OnGet does no work of its own.
 */
using gardenor.lims.adminpanel.City;
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.City
{
    [Authorize(adminpanelPermissions.City.Default)]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid CountryId { get; set; }

        [BindProperty(SupportsGet = true)]
        public string CountryName { get; set; }

        [BindProperty(SupportsGet = true)]
        public Guid StateId { get; set; }

        [BindProperty(SupportsGet = true)]
        public string StateName { get; set; }

        public void OnGet()
        {

        }
    }
}
