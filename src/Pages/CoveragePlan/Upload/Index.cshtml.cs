/*
 * Receives a coverage plan file posted as a form upload. It hands the file to the coverage plan
 * service as a remote stream that carries the file's name and content type.
 */
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.Currency;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Upload;

public class IndexModel : adminpanelPageModel
{
    [BindProperty] 
    public IFormFile FormFile { get; set; }
    private ICoveragePlanAppService CoveragePlanAppService { get; set; }
    
    public IndexModel(ICoveragePlanAppService coveragePlanAppService)
    {
        CoveragePlanAppService = coveragePlanAppService;
    }

    public async Task OnPostAsync()
    {
        // When no file is posted, the handler does nothing and the page renders again.
        if (FormFile != null)
            await CoveragePlanAppService.UploadAsync(new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType));
    }
}
