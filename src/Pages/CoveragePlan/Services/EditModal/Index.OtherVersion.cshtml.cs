/*
 * Fills an edit form for one coverage-plan service on GET. It loads the service record by id and
 * takes the lock flag from the request. It then finds the owning plan through the service's
 * profile and exposes either the plan's main price list id or its company id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using gardenor.lims.adminpanel.Localization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using gardenor.lims.adminpanel.CoveragePlan.Services;
using gardenor.lims.adminpanel.CoveragePlans.Services;


namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Services.EditModal
{
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty, DataType(DataType.Date)]
        public Guid CoveragePlanServiceId { get; set; }

        [BindProperty, DataType(DataType.Date)]
        public Guid CoveragePlanId { get; set; }

        [BindProperty, DataType(DataType.Date)]
        public CoveragePlanServiceDto Service { get; set; }

        [BindProperty, DataType(DataType.Text)]
        public string ServiceName { get; set; }
        [BindProperty]
        public bool LockSynchronization { get; set; }
        public Guid? MainPriceListId { get; set; }
        public Guid? CompanyId { get; set; }
        /// <summary>
        /// The service is injected per request through FromServices. The same id drives both the
        /// info lookup and the profile lookup, while lockState is copied as given.
        /// </summary>
        public async Task OnGetAsync(Guid id, bool lockState, [FromServices] CoveragePlanService _service)
        {
            var dto = _service.GetServiceInfoById(id);
            CoveragePlanServiceId = dto.CoveragePlanServiceId;
            Service = dto;
            ServiceName = dto.ServiceName;
            LockSynchronization = lockState;
            CoveragePlanId = _service.GetCoveragePlanServiceProfileById(id).CoveragePlanId;
            var coveragePlan = _service.GetCoveragePlanInfoById(CoveragePlanId);
            // Only one of the two ids is filled: with a main price list, CompanyId stays null;
            // otherwise MainPriceListId stays null.
            if (coveragePlan.MainPriceListId.HasValue)
            {
                MainPriceListId = coveragePlan.MainPriceListId;
            }
            else
            {
                CompanyId = coveragePlan.CompanyId;
            }
        }
    }
}
