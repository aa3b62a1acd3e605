/*
 * Handles the create-announcement modal. GET starts an empty DTO for the form, and POST sends the
 * bound DTO to the announcement app service, which creates the announcement together with its
 * image. The service is resolved lazily on each post instead of being injected.
 */
using gardenor.lims.adminpanel.Announcement;
using gardenor.lims.adminpanel.Web.Pages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.DependencyInjection;
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.Announcement;

 [Authorize( adminpanelPermissions.Announcement.CreateAnnouncement )]
public class CreateModalModel : adminpanelPageModel
{
    [BindProperty]
    public CreateAnnouncementDto CreateAnnouncement { get; set; }

            public void OnGet()
    {
                    CreateAnnouncement = new CreateAnnouncementDto();
                }

    public async Task OnPostAsync()
    {
        var announcementAppService = LazyServiceProvider.LazyGetRequiredService<IAnnouncementAppService>();        
        
        // A post with no uploaded file gets an empty in-memory stream, so the create call receives
        // non-null image content.
        if (CreateAnnouncement.Image == null)
{
    CreateAnnouncement.Image = new RemoteStreamContent(new System.IO.MemoryStream());
}

        await announcementAppService.CreateAnnouncementWithImageAsync(CreateAnnouncement);    
    }
}
