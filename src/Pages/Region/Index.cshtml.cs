/*
 * Takes the city, state and country ids and names from the query on GET, so the region list view
 * can scope itself to that location chain. The handler loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.Region
{
    [Authorize("Adminpanel.Region")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid CityId { get; set; }
        [BindProperty(SupportsGet = true)]
        public string CityName { get; set; }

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
