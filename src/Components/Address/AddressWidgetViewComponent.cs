/*
 * Renders the address widget with cascading country, state, city and region select lists.
 * Countries are always loaded. When a region id is given, the region is fetched, and its country,
 * state and city ids drive the loading of each narrower list, with the matching item marked
 * Selected. With the default Guid, only countries are filled and the other lists stay empty.
 */
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.City;
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.Region;
using gardenor.lims.adminpanel.State;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace gardenor.lims.adminpanel.Web.Components.Address;

[Widget]
public class AddressWidgetViewComponent
    : AbpViewComponent
{
    private readonly ICountryAppService CountryAppService;
    private readonly IStateAppService StateAppService;
    private readonly ICityAppService CityAppService;
    private readonly IRegionAppService RegionAppService;
    /// <summary>
    /// Set only when a non-default region id is passed; otherwise it stays unassigned.
    /// </summary>
    public RegionDto Region { get; set; }

    private AddressViewComponentModel Address { get; set; } = new AddressViewComponentModel();

    public AddressWidgetViewComponent(ICountryAppService countryAppService, IStateAppService stateAppService, ICityAppService cityAppService, IRegionAppService regionAppService)
    {
        CountryAppService = countryAppService;
        StateAppService = stateAppService;
        CityAppService = cityAppService;
        RegionAppService = regionAppService;
    }

    public async Task<IViewComponentResult> InvokeAsync(System.Guid regionId, bool isRequired)
    {
        Address.IsRequired = isRequired;
        var countries = await CountryAppService.GetCountriesSelectTwoList();
        Address.CountriesList = countries.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
        // Guid.Empty means no region was chosen, so only the unselected country list is shown.
        if (regionId != default)
        {
            Region = (await RegionAppService.GetAsync(regionId)).Value;
            // Replaces the list built above with one where the region's country is marked
            // Selected.
            Address.CountriesList = countries.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = Region.CountryId == x.Id }).ToList();
            // Each narrower list is fetched by its parent id taken from the region, so the chain
            // ends with the region itself selected among its city's regions.
            var states = await StateAppService.GetStatesSelectTwoListByCountryIdAsync(Region.CountryId);
            Address.StatesList = states.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = Region.StateId == x.Id }).ToList();
            var cities = await CityAppService.GetCitiesSelectTwoListByStateIdAsync(Region.StateId);
            Address.CitiesList = cities.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = Region.CityId == x.Id }).ToList();
            var regions = await RegionAppService.GetRegionsSelectTwoListByCityIdAsync(Region.CityId);
            Address.RegionsList = regions.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString()) { Selected = Region.Id == x.Id }).ToList();


        }
        return View("~/Components/Address/Default.cshtml", Address);
    }
}
