using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.AdditionalInfoType;

public class AdditionalInfoType : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string ValidationRegex { get; set; }
    public ObligatorinessEnum UserObligatoriness { get; set; }
    public ObligatorinessEnum PatientObligatoriness { get; set; }
    public ObligatorinessEnum DoctorObligatoriness { get; set; }
    public ObligatorinessEnum PhlebotomistObligatoriness { get; set; }
    public ObligatorinessEnum BranchObligatoriness { get; set; }
    public ObligatorinessEnum RegistrationObligatoriness { get; set; }
    public ObligatorinessEnum InsuranceProviderObligatoriness { get; set; }

    /// <summary>The obligatoriness for one record kind (the kind names of the additional info widget).</summary>
    public ObligatorinessEnum For(string entityType) => entityType switch
    {
        "User" => UserObligatoriness,
        "Patient" => PatientObligatoriness,
        "Doctor" => DoctorObligatoriness,
        "Phlebotomist" => PhlebotomistObligatoriness,
        "Branch" => BranchObligatoriness,
        "Registration" => RegistrationObligatoriness,
        "InsuranceProvider" => InsuranceProviderObligatoriness,
        _ => ObligatorinessEnum.NotRequired
    };

    /// <summary>A type applies to a record kind where it is asked for there, optionally or as required.</summary>
    public bool AppliesTo(string entityType) => For(entityType) is ObligatorinessEnum.Optional or ObligatorinessEnum.Required;
}
