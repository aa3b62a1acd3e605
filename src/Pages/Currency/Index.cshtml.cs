/*
 * Serves the currency list page; the GET handler only renders the page and loads no data.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using gardenor.lims.adminpanel.Web.Pages;

namespace gardenor.lims.adminpanel.Web.Pages.Currency
{
    public class IndexModel : PageModel
    {
        public void OnGet()
        {

        }
    }
}
