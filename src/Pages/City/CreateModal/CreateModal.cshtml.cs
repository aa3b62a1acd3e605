/*
 * Page model for the city create modal. The country and state Ids and names bind from the request
 * on GET, so the form opens already scoped to one country and state, which the view can show and
 * submit. It calls no services and needs the city create permission.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;
using gardenor.lims.adminpanel.City;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.State;

namespace gardenor.lims.adminpanel.Web.Pages.City.CreateModal
{
    [Authorize(adminpanelPermissions.City.Create)]
    public class IndexModel : adminpanelPageModel
    {
        

        [BindProperty(SupportsGet = true)]
        public Guid CountryId { get; set; }

        [BindProperty(SupportsGet=true)]
        public string CountryName{ get; set; }

        [BindProperty(SupportsGet = true)]
        public Guid StateId { get; set; }
        [BindProperty(SupportsGet = true)]
        public string StateName { get; set; }
        public void OnGet()
        {
        }
    }
}
