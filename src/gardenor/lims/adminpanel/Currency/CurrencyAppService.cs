/*
 * Serves currencies through the shared named-entity base. This class adds only the not-found key
 * and a select-list method.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Currency;

[Authorize(adminpanelPermissions.Currency.Default)]
public class CurrencyAppService : NamedEntityAppService<Currency, CurrencyDto, CreateUpdateCurrencyDto>, ICurrencyAppService
{
    /// <summary>
    /// Passes the base its DbContext and the "Currency:NotFound" localization key.
    /// </summary>
    public CurrencyAppService(adminpanelDbContext db) : base(db, "Currency:NotFound")
    {
    }

    /// <summary>
    /// Delegates to the base select list, which gives id and text pairs.
    /// </summary>
    public Task<Result<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync() => GetSelectListAsync();
}
