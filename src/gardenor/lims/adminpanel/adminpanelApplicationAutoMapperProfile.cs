using AutoMapper;

namespace gardenor.lims.adminpanel;

public class adminpanelApplicationAutoMapperProfile : Profile
{
    public adminpanelApplicationAutoMapperProfile()
    {
        CreateMap<Country.Country, Country.CountryDto>();
        CreateMap<State.State, State.StateDto>();
        CreateMap<City.City, City.CityDto>();
        CreateMap<Currency.Currency, Currency.CurrencyDto>();
        CreateMap<Currency.CreateUpdateCurrencyDto, Currency.Currency>();
        CreateMap<IdentityType.IdentityType, IdentityType.IdentityTypeDto>();
        CreateMap<IdentityType.CreateUpdateIdentityTypeDto, IdentityType.IdentityType>().ReverseMap();
        CreateMap<Nationality.Nationality, Nationality.NationalityDto>();
        CreateMap<Nationality.CreateUpdateNationalityDto, Nationality.Nationality>().ReverseMap();
        CreateMap<Title.Title, Title.TitleDto>();
        CreateMap<Title.CreateUpdateTitleDto, Title.Title>();
        CreateMap<Tag.Tag, Tag.TagDto>();
        CreateMap<Tag.CreateUpdateTagDto, Tag.Tag>();
        CreateMap<Specialty.Specialty, Specialty.SpecialtyDto>();
        CreateMap<Specialty.CreateUpdateSpecialtyDto, Specialty.Specialty>();
    }
}
