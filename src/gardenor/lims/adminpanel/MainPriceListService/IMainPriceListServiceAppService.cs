/*
 * Declares the contract for the services priced in a price list, with the row DTO, the creation
 * input, the filter used for listing and export, and the spreadsheet row shape used for export and
 * import.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Service;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.MainPriceListService;

public interface IMainPriceListServiceAppService : IApplicationService
{
    Task<PagedResultDto<MainPriceListServiceDto>> GetListAsync(MainPriceListServiceGetListDto input);
    Task<Result<MainPriceListServiceDto>> GetAsync(Guid id);
    Task<Result<MainPriceListServiceDto>> CreateAsync(CreateMainPriceListServiceDto input);
    Task<Result<MainPriceListServiceDto>> UpdateServicePriceAsync(Guid id, decimal price);
    Task<Result<List<SelectTwoDto<Guid>>>> GetServicesNotInListAsync(Guid mainPriceListId);
    Task<IRemoteStreamContent> ExportAsync(MainPriceListServiceGetListDto input);
    Task UploadAsync(IRemoteStreamContent file);
}

public class MainPriceListServiceDto : EntityDto<Guid>
{
    public Guid MainPriceListId { get; set; }
    public Guid ServiceId { get; set; }
    public string ServiceName { get; set; }
    public decimal Price { get; set; }
    public string Code { get; set; }
    public string HISCode { get; set; }
    public ServiceFlags Flags { get; set; }
}

public class CreateMainPriceListServiceDto
{
    public Guid MainPriceListId { get; set; }
    public Guid ServiceId { get; set; }
    /// <summary>
    /// Validation rejects negative prices; zero is allowed.
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal Price { get; set; }
    /// <summary>
    /// Defaults to an empty flag set, so a caller may omit it.
    /// </summary>
    public ServiceFlags Flags { get; set; } = new();
}

public class MainPriceListServiceGetListDto : ServiceGetListDto
{
    public Guid MainPriceListId { get; set; }
    /// <summary>
    /// Inclusive bounds on price; null leaves that side open.
    /// </summary>
    public decimal? PriceFrom { get; set; }
    public decimal? PriceTo { get; set; }
}

/// <summary>A row of the exported and imported sheets.</summary>
public class MainPriceListServiceSheetRow
{
    /// <summary>
    /// Holds the list's name, not its id. Import finds the list by this name and the entry by Code;
    /// HISCode and Service are only written on export and are not read back.
    /// </summary>
    public string MainPriceList { get; set; }
    public string Code { get; set; }
    public string HISCode { get; set; }
    public string Service { get; set; }
    public decimal Price { get; set; }
}
