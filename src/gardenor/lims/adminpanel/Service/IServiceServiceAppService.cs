/*
 * Declares the service catalog operations and their DTOs. A service has a name, code, HIS code,
 * flags, question ids and, when it is a profile, child service ids. CreateServiceDto adds the
 * price and the price list and coverage plan the new service is priced in, while updates use the
 * plain DTO and leave prices alone. ServiceGetListDto carries optional filters that Matches checks
 * against each service.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Service;

public interface IServiceServiceAppService : IApplicationService
{
    Task<PagedResultDto<ServiceDto>> GetListAsync(ServiceGetListDto input);
    Task<Result<ServiceDto>> GetAsync(Guid id);
    Task<Result<ServiceDto>> CreateAsync(CreateServiceDto input);
    Task<Result<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync();
    Task<Result<bool>> CheckIfServiceCanBeProfileAsync(Guid id);
}

public class ServiceDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public List<ServiceQuestionDto> ServiceQuestions { get; set; }
    public string Code { get; set; }
    public string HISCode { get; set; }
    public ServiceFlags Flags { get; set; } = new();
    public List<Guid> ChildServiceIds { get; set; } = new();
}

/// <summary>A service's type (1 to 3) and flags, as the catalog and price list filters name them.</summary>
public class ServiceFlags
{
    /// <summary>
    /// Only types 1, 2 and 3 pass validation; a new object starts at 1.
    /// </summary>
    [Range(1, 3)]
    public int ServiceType { get; set; } = 1;
    public bool IsActive { get; set; }
    public bool Taxable { get; set; }
    public bool Discountable { get; set; }
    public bool PreAuthorization { get; set; }
    public bool Refundable { get; set; }
    public bool IsPrintable { get; set; }
    public bool IsProfile { get; set; }
}

public class CreateUpdateServiceDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    [Required]
    [StringLength(64)]
    public string Code { get; set; }
    public string HISCode { get; set; }
    /// <summary>
    /// Copy reads Flags.IsProfile directly, so this must not be null.
    /// </summary>
    public ServiceFlags Flags { get; set; } = new();
    /// <summary>
    /// A null list leaves the service with null question ids.
    /// </summary>
    public List<ServiceQuestionDto> ServiceQuestions { get; set; }
    /// <summary>
    /// Kept only when Flags.IsProfile is set; otherwise saved as empty.
    /// </summary>
    public List<Guid> ChildServiceIds { get; set; } = new();
}

/// <summary>A new service with its price in the System Default main price list and coverage plan.</summary>
public class CreateServiceDto : CreateUpdateServiceDto
{
    /// <summary>
    /// Zero is allowed, negatives are rejected.
    /// </summary>
    [Range(0, double.MaxValue)]
    public decimal Price { get; set; }
    public Guid MainPriceListId { get; set; }
    public Guid CoveragePlanId { get; set; }
}

/// <summary>The filters of the service lists; an empty one matches every service.</summary>
public class ServiceGetListDto : PagedAndSortedResultRequestDto
{
    public string Code { get; set; }
    public string HISCode { get; set; }
    public string Name { get; set; }
    public int? ServiceType { get; set; }
    public bool? IsActive { get; set; }
    public bool? Taxable { get; set; }
    public bool? Discountable { get; set; }
    public bool? PreAuthorization { get; set; }
    public bool? Refundable { get; set; }
    public bool? IsPrintable { get; set; }
    public bool? IsProfile { get; set; }

    /// <summary>
    /// Each filter that is null, or blank for text, lets everything through; text filters are
    /// trimmed and matched as case-insensitive substrings, and a null service field fails a
    /// non-blank filter. Example: Name " cbc " matches "CBC Panel", and IsActive false then keeps
    /// only inactive services, while flag filters left null have no effect.
    /// </summary>
    public bool Matches(string name, string code, string hisCode, ServiceFlags flags)
        => (string.IsNullOrWhiteSpace(Name) || name?.Contains(Name.Trim(), StringComparison.OrdinalIgnoreCase) == true)
           && (string.IsNullOrWhiteSpace(Code) || code?.Contains(Code.Trim(), StringComparison.OrdinalIgnoreCase) == true)
           && (string.IsNullOrWhiteSpace(HISCode) || hisCode?.Contains(HISCode.Trim(), StringComparison.OrdinalIgnoreCase) == true)
           && (ServiceType == null || flags.ServiceType == ServiceType) && (IsActive == null || flags.IsActive == IsActive)
           && (Taxable == null || flags.Taxable == Taxable) && (Discountable == null || flags.Discountable == Discountable)
           && (PreAuthorization == null || flags.PreAuthorization == PreAuthorization) && (Refundable == null || flags.Refundable == Refundable)
           && (IsPrintable == null || flags.IsPrintable == IsPrintable) && (IsProfile == null || flags.IsProfile == IsProfile);
}

public class ServiceQuestionDto
{
    public Guid QuestionId { get; set; }
}
