using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Currency;

public interface ICurrencyAppService : IApplicationService
{
    Task<Result<CurrencyDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync();
}

public class CurrencyDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal ExchangeRate { get; set; }
    public string Description { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
}

public class CreateUpdateCurrencyDto
{
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal ExchangeRate { get; set; }
    public string Description { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
}
