/*
 * Edits one announcement. GET fetches the update DTO for the bound Id from the announcement app
 * service, and POST sends the form back through the service's update call, which also takes the
 * image. Both handlers resolve the service lazily on each call.
 */
using System;
using gardenor.lims.adminpanel.Announcement;
using gardenor.lims.adminpanel.Web.Pages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.DependencyInjection;
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.Announcement;

    [Authorize( adminpanelPermissions.Announcement.EditAnnouncement )]
public class EditModalModel : adminpanelPageModel
{
                [HiddenInput]
            [BindProperty(SupportsGet = true)]
            public Guid Id { get; set; }

    [BindProperty]
    public UpdateAnnouncementDto UpdateAnnouncement { get; set; }

            public async Task OnGetAsync()
        {
            var announcementAppService = LazyServiceProvider.LazyGetRequiredService<IAnnouncementAppService>();
            UpdateAnnouncement = await announcementAppService.GetUpdateAnnouncementDtoAsync(Id);
        }
        
        public async Task OnPostAsync()
        {
            var announcementAppService = LazyServiceProvider.LazyGetRequiredService<IAnnouncementAppService>();
            
            // As on create, a missing upload becomes an empty in-memory stream, so the update call
            // gets non-null image content.
            if (UpdateAnnouncement.Image == null)
{
    UpdateAnnouncement.Image = new RemoteStreamContent(new System.IO.MemoryStream());
}

            // The Id arrives in the hidden field and not inside the DTO, so it is copied onto the
            // DTO before the update.
            UpdateAnnouncement.Id = Id;
            await announcementAppService.UpdateAnnouncementWithImageAsync(UpdateAnnouncement);
        }
    }
