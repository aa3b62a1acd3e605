/*
 * Fills the currency form for both creating and editing. Id binds from the query string. When Id
 * is left unset, the form starts with a blank DTO for creating. Otherwise OnGetAsync loads the
 * currency and copies its editable fields into a new CreateUpdateCurrencyDto.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using gardenor.lims.adminpanel.Web.Pages;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Region;
using gardenor.lims.adminpanel.Currency;

namespace gardenor.lims.adminpanel.Web.Pages.Currency.CreateUpdate
{
    [Authorize(adminpanelPermissions.Currency.Default)]
    public class IndexModel : adminpanelPageModel
    {
        private readonly ICurrencyAppService CurrencyAppService;

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        public RegionDto Region { get; set; }

        public CreateUpdateCurrencyDto Currency = new CreateUpdateCurrencyDto();

        public IndexModel(ICurrencyAppService currencyAppService)
        {
            CurrencyAppService = currencyAppService;
        }

        public async Task OnGetAsync()
        {
            // An Id left unset means create mode and keeps the blank DTO; any other Id means edit
            // mode.
            if (Id != default)
            {
                var currency = (await CurrencyAppService.GetAsync(Id)).ValueOrDefault;
                // Six fields are copied here. The currency's id stays in the bound Id property
                // rather than in the DTO.
                this.Currency = new CreateUpdateCurrencyDto
                {
                    Name = currency.Name,
                    Code = currency.Code,
                    ExchangeRate = currency.ExchangeRate,
                    Description = currency.Description,
                    IsActive = currency.IsActive,
                    IsDefault = currency.IsDefault
                };
            }
        }
    }
}
