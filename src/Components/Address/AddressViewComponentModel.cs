/*
 * Model for the address widget: a required flag plus four select lists for country, state, city
 * and region, each initialised empty rather than null.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace gardenor.lims.adminpanel.Web.Components.Address
{
    public class AddressViewComponentModel
    {
        public bool IsRequired { get; set; }
        public List<SelectListItem> CountriesList { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> StatesList { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> CitiesList { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> RegionsList { get; set; } = new List<SelectListItem>();
    }
}
