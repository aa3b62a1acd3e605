/*
 * Declares the object maps of the admin panel's application layer: entity to DTO for reads and
 * input DTO to entity for writes, each copying members whose names match. Extra rules keep a
 * state's country and a city's state once set, and never take Id (or a user's UserId) from input.
 * They also build a branch's provider and plan members from their ids, and skip address,
 * additional-info and linked-form members that would otherwise be filled by name. ReverseMap on
 * some input maps also registers the entity-to-input direction.
 */
using AutoMapper;

namespace gardenor.lims.adminpanel;

public class adminpanelApplicationAutoMapperProfile : Profile
{
    public adminpanelApplicationAutoMapperProfile()
    {
        CreateMap<Country.Country, Country.CountryDto>();
        CreateMap<State.State, State.StateDto>();
        CreateMap<City.City, City.CityDto>();
        CreateMap<Country.CreateUpdateCountryDto, Country.Country>();
        // A state or city keeps the parent it was created under.
        CreateMap<State.CreateUpdateStateDto, State.State>().ForMember(x => x.CountryId, o => o.Condition((_, state) => state.CountryId == default));
        // The condition reads the destination. A new City with StateId Guid.Empty takes the
        // input's StateId, while a stored City whose StateId is set keeps it and the input's value
        // is dropped. The state map above works the same way with CountryId.
        CreateMap<City.CreateUpdateCityDto, City.City>().ForMember(x => x.StateId, o => o.Condition((_, city) => city.StateId == default));
        CreateMap<Currency.Currency, Currency.CurrencyDto>();
        CreateMap<Currency.CreateUpdateCurrencyDto, Currency.Currency>();
        CreateMap<IdentityType.IdentityType, IdentityType.IdentityTypeDto>();
        // ReverseMap also registers IdentityType to CreateUpdateIdentityTypeDto, so a stored
        // record can be turned back into its input shape.
        CreateMap<IdentityType.CreateUpdateIdentityTypeDto, IdentityType.IdentityType>().ReverseMap();
        CreateMap<Nationality.Nationality, Nationality.NationalityDto>();
        CreateMap<Nationality.CreateUpdateNationalityDto, Nationality.Nationality>().ReverseMap();
        CreateMap<Title.Title, Title.TitleDto>();
        CreateMap<Title.CreateUpdateTitleDto, Title.Title>();
        CreateMap<Tag.Tag, Tag.TagDto>();
        CreateMap<Tag.CreateUpdateTagDto, Tag.Tag>();
        CreateMap<Specialty.Specialty, Specialty.SpecialtyDto>();
        CreateMap<Specialty.CreateUpdateSpecialtyDto, Specialty.Specialty>();
        CreateMap<ProviderCategory.ProviderCategory, ProviderCategory.ProviderCategoryDto>();
        CreateMap<ProviderCategory.CreateUpdateProviderCategoryDto, ProviderCategory.ProviderCategory>().ReverseMap();
        CreateMap<PatientLocation.PatientLocation, PatientLocation.PatientLocationDto>();
        CreateMap<PatientLocation.CreateUpdatePatientLocationDto, PatientLocation.PatientLocation>().ReverseMap();
        CreateMap<RefundReason.RefundReason, RefundReason.RefundReasonDto>();
        CreateMap<RefundReason.CreateUpdateRefundReasonDto, RefundReason.RefundReason>();
        CreateMap<ReferringFacility.ReferringFacility, ReferringFacility.ReferringFacilityDto>();
        CreateMap<ReferringFacility.CreateUpdateReferringFacilityDto, ReferringFacility.ReferringFacility>();
        CreateMap<Organization.Organization, Organization.OrganizationDto>();
        CreateMap<Organization.CreateUpdateOrganizationDto, Organization.Organization>().ReverseMap();
        CreateMap<AdditionalInfoType.AdditionalInfoType, AdditionalInfoType.AdditionalInfoTypeDto>();
        CreateMap<MainPriceList.MainPriceList, MainPriceList.MainPriceListDto>();
        CreateMap<MainPriceList.CreateUpdateMainPriceListDto, MainPriceList.MainPriceList>();
        CreateMap<CoveragePlan.CoveragePlan, CoveragePlan.CoveragePlanDto>();
        // Id and UserId are ignored, so mapping input onto a user keeps the values the destination
        // already holds; input can never set or change either.
        CreateMap<PritavikUser.CreateUpdatePritavikUserDto, PritavikUser.PritavikUser>().ForMember(x => x.Id, o => o.Ignore()).ForMember(x => x.UserId, o => o.Ignore());
        CreateMap<PritavikUser.PritavikUser, PritavikUser.UpdatePritavikUserDto>();
        CreateMap<Patient.CreateUpdatePatientDto, Patient.Patient>().ForMember(x => x.Id, o => o.Ignore());
        // Address is skipped, so the UpdatePatientDto built here leaves it as that DTO starts. The
        // doctor map below does the same.
        CreateMap<Patient.Patient, Patient.UpdatePatientDto>().ForMember(x => x.Address, o => o.Ignore());
        CreateMap<Doctor.CreateUpdateDoctorDto, Doctor.Doctor>().ForMember(x => x.Id, o => o.Ignore());
        CreateMap<Doctor.Doctor, Doctor.UpdateDoctorDto>().ForMember(x => x.Address, o => o.Ignore());
        // Only ids flow into these two members. A null InsuranceProviderId gives a null
        // InsuranceProvider, while a set id gives a new BranchInsuranceProviderDto with only
        // InsuranceProviderId filled here. CoveragePlan follows the same rule.
        CreateMap<Branch.Branch, Branch.BranchDto>()
            .ForMember(x => x.InsuranceProvider, o => o.MapFrom(s => s.InsuranceProviderId == null ? null : new Branch.BranchInsuranceProviderDto { InsuranceProviderId = s.InsuranceProviderId.Value }))
            .ForMember(x => x.CoveragePlan, o => o.MapFrom(s => s.CoveragePlanId == null ? null : new Branch.BranchCoveragePlanDto { CoveragePlanId = s.CoveragePlanId.Value }));
        CreateMap<Branch.CreateUpdateBranchDto, Branch.Branch>().ForMember(x => x.Id, o => o.Ignore());
        CreateMap<InsuranceProvider.InsuranceProvider, InsuranceProvider.InsuranceProviderDto>().ForMember(x => x.LinkedRequirementsForm, o => o.Ignore());
        CreateMap<InsuranceProvider.CreateInsuranceProviderDto, InsuranceProvider.InsuranceProvider>();
        CreateMap<InsuranceProvider.InsuranceProvider, InsuranceProvider.UpdateInsuranceProviderDto>().ForMember(x => x.AdditionalInfo, o => o.Ignore());
        CreateMap<CoveragePlan.CreateUpdateCoveragePlanDto, CoveragePlan.CoveragePlan>().ForMember(x => x.Id, o => o.Ignore());
        // Unlike the create-or-update map above, this map has no Id rule, and ReverseMap adds
        // CoveragePlan to UpdateCoveragePlanDto.
        CreateMap<CoveragePlan.UpdateCoveragePlanDto, CoveragePlan.CoveragePlan>().ReverseMap();
        // Source and destination are the same type, which lets the mapper copy one such DTO into
        // another member by member.
        CreateMap<CoveragePlanService.CreateUpdateCoveragePlanServiceDto, CoveragePlanService.CreateUpdateCoveragePlanServiceDto>();
        CreateMap<AdditionalInfoType.CreateUpdateAdditionalInfoTypeDto, AdditionalInfoType.AdditionalInfoType>().ForMember(x => x.Id, o => o.Ignore());
    }
}
