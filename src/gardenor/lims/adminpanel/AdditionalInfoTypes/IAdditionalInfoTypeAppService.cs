using gardenor.lims.questionnaire.Application.Contracts.ResultProperties;
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.AdditionalInfoTypes;

/// <summary>
/// Reads return the questionnaire ResultPropertyDto, while create and update share one input DTO
/// and so take the same fields.
/// </summary>
public interface IAdditionalInfoTypeAppService :
    ICrudAppService< //Defines CRUD methods
        ResultPropertyDto,
        Guid, //Primary key of the additional info type
        GetAdditionalInfoTypeListDto, //Used for paging/sorting
        CreateUpdateAdditionalInfoTypeDto> //Used to create/update an additional info type
{
    
}
