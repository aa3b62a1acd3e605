/*
 * Serves the logs page of one insurance provider. Its Id and Name bind from the query string for
 * the view, and GET loads nothing itself.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace gardenor.lims.adminpanel.Web.Pages.InsuranceProvider.Logs
{
    public class IndexModel : PageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty(SupportsGet = true)]
        public string Name { get; set; }

        public void OnGet()
        {

        }
    }
}
