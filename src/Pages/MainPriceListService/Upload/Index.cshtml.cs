namespace gardenor.lims.adminpanel.Web.Pages.MainPriceListService.Upload
{
    /// <summary>
    /// Holds no state; the view renders without a layout, as dialog markup.
    /// </summary>
    public partial class IndexModel : adminpanelPageModel
    {
    }
}
