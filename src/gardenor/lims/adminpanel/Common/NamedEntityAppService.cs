using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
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

    public virtual Task<PagedResultDto<TDto>> GetListAsync(PagedAndSortedResultRequestDto input) => ListAsync(input, x => true);

    /// <summary>The records that pass the filter (the children of a parent, say), sorted and paged.</summary>
    protected async Task<PagedResultDto<TDto>> ListAsync(PagedAndSortedResultRequestDto input, Expression<Func<TEntity, bool>> filter)
    {
        var query = Db.Set<TEntity>().AsNoTracking().Where(filter).OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(INamedEntity.Name) : input.Sorting);
        return new PagedResultDto<TDto>(
            await query.CountAsync(),
            ObjectMapper.Map<List<TEntity>, List<TDto>>(await query.PageBy(input).ToListAsync()));
    }

    public virtual async Task<Result<TDto>> GetAsync(Guid id) => await MapAsync<TDto>(id);

    public virtual async Task<Result<TDto>> CreateAsync(TInput input)
    {
        var entity = ObjectMapper.Map(input, new TEntity { Id = Guid.NewGuid() });
        entity.Name = entity.Name?.Trim();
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
        entity.Name = entity.Name?.Trim();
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

    protected async Task<Result<List<SelectTwoDto<Guid>>>> GetSelectListAsync(Expression<Func<TEntity, bool>> filter = null)
        => await Db.Set<TEntity>().Where(filter ?? (x => true)).OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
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
