/*
 * Declares the currency service operations and its DTOs. Creating and updating share one input
 * DTO, and lookups return a Result that can carry a failure.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Currency;

public interface ICurrencyAppService : IApplicationService
{
    /// <summary>
    /// Takes plain paging and sorting with no filter, so every currency can appear.
    /// </summary>
    Task<PagedResultDto<CurrencyDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<CurrencyDto>> GetAsync(Guid id);
    Task<Result<CurrencyDto>> CreateAsync(CreateUpdateCurrencyDto input);
    Task<Result<CurrencyDto>> UpdateAsync(Guid id, CreateUpdateCurrencyDto input);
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

/// <summary>
/// Only Name is validated: it is required and holds at most 128 characters.
/// </summary>
public class CreateUpdateCurrencyDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    /// <summary>
    /// Code, ExchangeRate and Description carry no validation attributes, so they are stored as
    /// sent.
    /// </summary>
    public string Code { get; set; }
    public decimal ExchangeRate { get; set; }
    public string Description { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
}
