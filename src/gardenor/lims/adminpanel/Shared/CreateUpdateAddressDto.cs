
/*
 * Carries an address line and an optional region id.
 */
namespace gardenor.lims.adminpanel.Shared;

public class CreateUpdateAddressDto
{
    public Guid? RegionId { get; set; }
    public string AddressLine { get; set; }
}
