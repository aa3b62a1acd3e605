/*
 * Reads and sets the phlebotomist flag on lab user records. The id list comes straight from the
 * records, while the paged list asks the lab user service for every user, keeps the flagged ones
 * in memory and pages the remainder.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PritavikUser;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Phlebotomist;

/// <summary>Phlebotomists are the lab users marked as such.</summary>
[Authorize("Adminpanel.Phlebotomist")]
public class PhlebotomistAppService : ApplicationService, IPhlebotomistAppService
{
    private readonly adminpanelDbContext db;
    private readonly IPritavikUserAppService labUsers;

    public PhlebotomistAppService(adminpanelDbContext db, IPritavikUserAppService labUsers)
    {
        this.db = db;
        this.labUsers = labUsers;
        LocalizationResource = typeof(adminpanelResource);
    }

    /// <summary>
    /// Returns account ids (UserId), not record ids.
    /// </summary>
    public async Task<Result<List<Guid>>> GetPhlebotomistUserIdListAsync()
        => await db.PritavikUsers.Where(x => x.IsPhlebotomist).Select(x => x.UserId).ToListAsync();

    public async Task<PagedResultDto<PritavikUserDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // Requests every user in one page, sorted by the caller's choice, with no role or branch
        // filter set.
        var all = await labUsers.GetListAsync(new PritavikUserGetListDto { MaxResultCount = int.MaxValue, Sorting = input.Sorting });
        var phlebotomists = all.Items.Where(x => x.IsPhlebotomist).ToList();
        // TotalCount is the number of phlebotomists, and the page is cut from that filtered list
        // with SkipCount and MaxResultCount.
        return new PagedResultDto<PritavikUserDto>(phlebotomists.Count, phlebotomists.Skip(input.SkipCount).Take(input.MaxResultCount).ToList());
    }

    /// <summary>Marks the lab user (by account id) as a phlebotomist.</summary>
    [Authorize("Adminpanel.Phlebotomist.Create")]
    public async Task<Result> CreateAsync(Guid userId)
    {
        var user = await db.PritavikUsers.FirstOrDefaultAsync(x => x.UserId == userId);
        // Fails with not-found for an unknown account, and with a separate message when the flag
        // is already set.
        if (user == null || user.IsPhlebotomist)
        {
            return Result.Fail(L[user == null ? "PritavikUser:NotFound" : "Phlebotomist:AlreadyPhlebotomist"]);
        }
        user.IsPhlebotomist = true;
        await db.SaveChangesAsync();
        return Result.Ok();
    }
}
