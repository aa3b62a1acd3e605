namespace gardenor.lims.adminpanel.Localization;

/// <summary>Texts of the admin panel, from Localization/adminpanel/en.json.</summary>
public class adminpanelResource
{
}
