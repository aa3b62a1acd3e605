using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Currency;

[Authorize(adminpanelPermissions.Currency.Default)]
public class CurrencyAppService(adminpanelDbContext db)
    : NamedEntityAppService<Currency, CurrencyDto, CreateUpdateCurrencyDto>(db, "Currency:NotFound"), ICurrencyAppService
{
    public Task<Result<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync() => GetSelectListAsync();
}
