/*
 * Declares the refund reason operations and DTOs; here GetAsync returns the DTO itself instead of
 * a Result, while create and update still return a Result.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.RefundReason;

public interface IRefundReasonAppService : IApplicationService
{
    Task<PagedResultDto<RefundReasonDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<RefundReasonDto> GetAsync(Guid id);
    Task<Result<RefundReasonDto>> CreateAsync(CreateUpdateRefundReasonDto input);
    Task<Result<RefundReasonDto>> UpdateAsync(Guid id, CreateUpdateRefundReasonDto input);
}

public class RefundReasonDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateRefundReasonDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
