/*
 * Gates the coverage plan log page behind CoveragePlan.ViewLogs and binds the plan Id and an
 * optional Name from the query string; OnGet loads nothing.
 */
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.CoveragePlanLogs
{
    [Authorize(adminpanelPermissions.CoveragePlan.ViewLogs)]
    public class IndexModel : adminpanelPageModel
    {

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty(SupportsGet = true)]
        public string? Name { get; set; }
        public void OnGet()
        {
        }
    }
}
