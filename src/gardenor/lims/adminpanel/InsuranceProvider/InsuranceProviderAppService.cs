/*
 * Builds insurance providers on top of the named-entity base. Reads go through the base and then
 * through DescribeAsync, which adds the category and form names. Writes go through the base and
 * then SavedAsync, which stores additional info on success and passes the result to LoggedAsync
 * with a localized action text.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.questionnaire.Questionnaire;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.InsuranceProvider;

[Authorize(adminpanelPermissions.InsuranceProvider.Default)]
public class InsuranceProviderAppService : NamedEntityAppService<InsuranceProvider, InsuranceProviderDto, CreateInsuranceProviderDto>, IInsuranceProviderAppService
{
    private readonly AdditionalInfoAppService additionalInfo;
    private readonly IQuestionnaireAppService questionnaires;

    public InsuranceProviderAppService(adminpanelDbContext db, AdditionalInfoAppService additionalInfo, IQuestionnaireAppService questionnaires) : base(db, "InsuranceProvider:NotFound")
    {
        this.additionalInfo = additionalInfo;
        this.questionnaires = questionnaires;
    }

    /// <summary>
    /// The key under which a provider's additional info is saved.
    /// </summary>
    public const string EntityType = "InsuranceProvider";

    public override async Task<PagedResultDto<InsuranceProviderDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var page = await base.GetListAsync(input);
        // Describes each item in turn. Every item costs an entity lookup, a category lookup and a
        // fetch of the whole questionnaire list.
        foreach (var provider in page.Items)
        {
            await DescribeAsync(provider);
        }
        return page;
    }

    public override async Task<Result<InsuranceProviderDto>> GetAsync(Guid id)
    {
        var result = await base.GetAsync(id);
        // A failed base result is returned unchanged and is not described.
        return result.IsSuccess ? await DescribeAsync(result.Value) : result;
    }

    [Authorize(adminpanelPermissions.InsuranceProvider.Create)]
    public override async Task<Result<InsuranceProviderDto>> CreateAsync(CreateInsuranceProviderDto input)
        => await SavedAsync(await base.CreateAsync(input), input, "InsuranceProvider:Log:Created");

    [Authorize(adminpanelPermissions.InsuranceProvider.Update)]
    public override async Task<Result<InsuranceProviderDto>> UpdateAsync(Guid id, CreateInsuranceProviderDto input)
        => await SavedAsync(await base.UpdateAsync(id, input), input, "InsuranceProvider:Log:Edited");

    public Task<Result<UpdateInsuranceProviderDto>> GetInsuranceProviderForUpdateAsync(Guid id) => MapAsync<UpdateInsuranceProviderDto>(id);

    public Task<Result<List<SelectTwoDto<Guid>>>> GetInsuranceProvidersSelectTwoListAsync() => GetSelectListAsync();

    public Task<List<ChangeLogDto>> GetLogsAsync(Guid id) => GetChangeLogsAsync(id);

    /// <summary>Keeps the provider's additional info (its form's values in place of the earlier ones) and logs the change.</summary>
    private async Task<Result<InsuranceProviderDto>> SavedAsync(Result<InsuranceProviderDto> result, CreateInsuranceProviderDto input, string action)
    {
        if (result.IsSuccess)
        {
            await additionalInfo.SaveAsync(EntityType, result.Value.Id, input.AdditionalInfo);
        }
        // Runs whether or not the save succeeded. The message uses the action key with the
        // provider's name as its argument, for example "InsuranceProvider:Log:Created".
        return await LoggedAsync(result, x => L[action, x.Name]);
    }

    /// <summary>Adds the names of the provider's category and requirements form.</summary>
    private async Task<InsuranceProviderDto> DescribeAsync(InsuranceProviderDto provider)
    {
        // Reloads the entity, because the DTO has no category id or form id.
        var entity = await Db.InsuranceProviders.FindAsync(provider.Id);
        provider.ProviderCategoryName = (await Db.ProviderCategories.FindAsync(entity.ProviderCategoryId))?.Name;
        // Matches the form in the full questionnaire select list. A null LinkedRequirementsFormId
        // matches no item, which leaves form null.
        var form = (await questionnaires.GetQuestionnaireSelectTwoListAsync()).Value.FirstOrDefault(x => x.Id == entity.LinkedRequirementsFormId);
        provider.LinkedRequirementsForm = form == null ? null : new SelectTwoDto<Guid> { Id = form.Id, Text = form.Text };
        return provider;
    }
}
