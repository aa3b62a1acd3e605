/*
 * Accepts a posted file and passes its stream, file name and content type to the service app
 * service's upload call as RemoteStreamContent. The class is partial, and the app service arrives
 * through the constructor.
 */
using gardenor.lims.adminpanel.MainPriceListService;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Web.Pages.MainPriceListService.Upload
{
    public partial class IndexModel
    {
        [BindProperty]
        public IFormFile FormFile { get; set; }
        private IMainPriceListServiceAppService MainPriceListServiceAppService { get; set; }

        public IndexModel(IMainPriceListServiceAppService mainPriceListServiceAppService)
        {
            MainPriceListServiceAppService = mainPriceListServiceAppService;
        }

        public async Task OnPostAsync()
        {
            // A post with no file makes no call, so the handler ends quietly without uploading
            // anything.
            if (FormFile != null )
                await MainPriceListServiceAppService.UploadAsync(new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType));
        }
    }
}
