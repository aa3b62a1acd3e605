/*
 * A patient location entity holding only its identifier and display name.
 */
namespace gardenor.lims.adminpanel.PatientLocation;

public class PatientLocation : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
