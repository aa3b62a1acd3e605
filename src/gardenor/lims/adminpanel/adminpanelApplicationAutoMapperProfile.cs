using AutoMapper;

namespace gardenor.lims.adminpanel;

public class adminpanelApplicationAutoMapperProfile : Profile
{
    public adminpanelApplicationAutoMapperProfile()
    {
        CreateMap<Country.Country, Country.CountryDto>();
        CreateMap<State.State, State.StateDto>();
        CreateMap<City.City, City.CityDto>();
    }
}
