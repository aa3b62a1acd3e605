/*
 * Lists, creates and edits announcements that may carry an image. An image goes through the
 * file-management service in two steps, an upload and then a file record, and only the resulting
 * file id is kept on the announcement. Listing asks the same service to turn that id back into a
 * URL.
 */
using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.filemanagement.Files;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Announcement;

[Authorize(adminpanelPermissions.Announcement.Default)]
public class AnnouncementAppService : ApplicationService, IAnnouncementAppService
{
    private readonly adminpanelDbContext db;
    private readonly IFilesAppService files;

    public AnnouncementAppService(adminpanelDbContext db, IFilesAppService files)
    {
        this.db = db;
        this.files = files;
        // Makes L[...] look up keys such as Announcement:NotFound in the admin panel's resource.
        LocalizationResource = typeof(adminpanelResource);
    }

    public async Task<PagedResultDto<AnnouncementDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // The sort string is applied with Dynamic LINQ, so it names an entity property; Title is
        // used when none is given.
        var query = db.Announcements.AsNoTracking().OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(Announcement.Title) : input.Sorting);
        var items = new List<AnnouncementDto>();
        // Only the requested page is loaded. Each row with an image costs one awaited call to the
        // file service, and these calls run one after another.
        foreach (var announcement in await query.PageBy(input).ToListAsync())
        {
            items.Add(new AnnouncementDto
            {
                Id = announcement.Id,
                Title = announcement.Title,
                Description = announcement.Description,
                ImageUrl = announcement.ImageId.HasValue ? (await files.GetAsync(announcement.ImageId.Value)).Url : null
            });
        }
        // The count runs on the unpaged query, so it is the total across all pages.
        return new PagedResultDto<AnnouncementDto>(await query.CountAsync(), items);
    }

    [Authorize(adminpanelPermissions.Announcement.CreateAnnouncement)]
    public async Task CreateAnnouncementWithImageAsync(CreateAnnouncementDto input)
    {
        // The image is stored before the announcement is added, so a failed upload leaves no
        // announcement behind.
        db.Announcements.Add(new Announcement { Id = Guid.NewGuid(), Title = input.Title, Description = input.Description, ImageId = await StoreAsync(input.Image) });
        await db.SaveChangesAsync();
    }

    [Authorize(adminpanelPermissions.Announcement.EditAnnouncement)]
    public async Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id)
    {
        var announcement = await FindAsync(id);
        return new UpdateAnnouncementDto { Id = announcement.Id, Title = announcement.Title, Description = announcement.Description };
    }

    /// <summary>An empty image (no file chosen) keeps the current one.</summary>
    [Authorize(adminpanelPermissions.Announcement.EditAnnouncement)]
    public async Task UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input)
    {
        var announcement = await FindAsync(input.Id);
        // FindAsync returns a tracked entity, so these assignments are what SaveChangesAsync
        // writes.
        announcement.Title = input.Title;
        announcement.Description = input.Description;
        announcement.ImageId = await StoreAsync(input.Image) ?? announcement.ImageId;
        await db.SaveChangesAsync();
    }

    /// <summary>
    /// Throws a localized UserFriendlyException instead of returning null, so callers never need to
    /// check for a missing row.
    /// </summary>
    private async Task<Announcement> FindAsync(Guid id)
        => await db.Announcements.FindAsync(id) ?? throw new UserFriendlyException(L["Announcement:NotFound"]);

    /// <summary>Keeps the image through the file-management module; an empty stream stores nothing.</summary>
    private async Task<Guid?> StoreAsync(IRemoteStreamContent image)
    {
        if (image == null || image.ContentLength is null or 0)
        {
            return null;
        }
        var upload = await files.Upload(image);
        // Upload returns the stored file name. CreateAsync records it with the original name and
        // content type, and the id of that record becomes the announcement's ImageId.
        return (await files.CreateAsync(new CreateUpdateFilesDto { FilePath = upload.FileName, OriginalName = upload.OriginalName, ContentType = upload.ContentType })).Id;
    }
}
