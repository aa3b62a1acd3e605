using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Common;

/// <summary>A record of a configuration list, told apart by its name.</summary>
public interface INamedEntity
{
    Guid Id { get; set; }
    string Name { get; set; }
}

/// <summary>
/// List, read, create, update and select list of a configuration list (currencies, titles, tags, ...).
/// Each area's app service derives from it and carries the area's permissions.
/// </summary>
public abstract class NamedEntityAppService<TEntity, TDto, TInput> : ApplicationService
    where TEntity : class, INamedEntity, new()
    where TDto : EntityDto<Guid>
{
    protected readonly adminpanelDbContext Db;
    private readonly string _notFound;

    protected NamedEntityAppService(adminpanelDbContext db, string notFound)
    {
        Db = db;
        _notFound = notFound;
        LocalizationResource = typeof(adminpanelResource);
    }

    public virtual async Task<PagedResultDto<TDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var query = Db.Set<TEntity>().AsNoTracking().OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(INamedEntity.Name) : input.Sorting);
        return new PagedResultDto<TDto>(
            await query.CountAsync(),
            ObjectMapper.Map<List<TEntity>, List<TDto>>(await query.PageBy(input).ToListAsync()));
    }

    public virtual async Task<Result<TDto>> GetAsync(Guid id) => await MapAsync<TDto>(id);

    public virtual async Task<Result<TDto>> CreateAsync(TInput input)
    {
        var entity = ObjectMapper.Map(input, new TEntity { Id = Guid.NewGuid() });
        Db.Add(entity);
        await Db.SaveChangesAsync();
        return ObjectMapper.Map<TEntity, TDto>(entity);
    }

    public virtual async Task<Result<TDto>> UpdateAsync(Guid id, TInput input)
    {
        var entity = await Db.Set<TEntity>().FindAsync(id);
        if (entity == null)
        {
            return Result.Fail(L[_notFound]);
        }
        ObjectMapper.Map(input, entity);
        await Db.SaveChangesAsync();
        return ObjectMapper.Map<TEntity, TDto>(entity);
    }

    /// <summary>The stored record in another shape (its DTO or the form's input); a failed result when missing.</summary>
    protected async Task<Result<T>> MapAsync<T>(Guid id)
    {
        var entity = await Db.Set<TEntity>().FindAsync(id);
        return entity == null ? Result.Fail(L[_notFound]) : ObjectMapper.Map<TEntity, T>(entity);
    }

    /// <summary>Writes a change log row for a record that was saved.</summary>
    protected async Task<Result<TDto>> LoggedAsync(Result<TDto> result, Func<TDto, string> action)
    {
        if (result.IsSuccess)
        {
            Db.ChangeLogs.Add(ChangeLog.Of(result.Value.Id, CurrentUser, action(result.Value)));
            await Db.SaveChangesAsync();
        }
        return result;
    }

    /// <summary>A record's change log, newest first.</summary>
    protected async Task<List<ChangeLogDto>> GetChangeLogsAsync(Guid id)
        => await Db.ChangeLogs.Where(x => x.EntityId == id).OrderByDescending(x => x.Time)
            .Select(x => new ChangeLogDto { Time = x.Time, UserName = x.UserName, Action = x.Action }).ToListAsync();

    protected async Task<Result<List<SelectTwoDto<Guid>>>> GetSelectListAsync()
        => await Db.Set<TEntity>().OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}

public static class PagingExtensions
{
    /// <summary>Sorts (by the list's Sorting, else by the default) and pages rows already read into memory.</summary>
    public static PagedResultDto<T> PagedAndSorted<T>(this IQueryable<T> rows, PagedAndSortedResultRequestDto input, string defaultSorting)
    {
        var sorted = rows.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? defaultSorting : input.Sorting);
        return new PagedResultDto<T>(sorted.Count(), sorted.PageBy(input).ToList());
    }
}
