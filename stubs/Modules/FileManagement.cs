// Stand-in for the file-management module: uploaded files are kept on disk under the configured
// folder (FileManagement:Folder), each record beside them as {id}.json, and served at
// /api/file-management/files/{id}.
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.filemanagement.Files;

public class FileUploadDto
{
    public string FileName { get; set; }
    public string OriginalName { get; set; }
    public string ContentType { get; set; }
}

public class CreateUpdateFilesDto
{
    public string FilePath { get; set; }
    public string OriginalName { get; set; }
    public string ContentType { get; set; }
}

public class FilesDto : EntityDto<Guid>
{
    public string FilePath { get; set; }
    public string OriginalName { get; set; }
    public string ContentType { get; set; }
    public string Url { get; set; }
}

public interface IFilesAppService : IApplicationService
{
    Task<FileUploadDto> Upload(IRemoteStreamContent file);
    Task<FilesDto> CreateAsync(CreateUpdateFilesDto input);
    Task<FilesDto> GetAsync(Guid id);
}

public class FilesAppService(IConfiguration configuration) : ApplicationService, IFilesAppService
{
    private string Folder => Directory.CreateDirectory(configuration["FileManagement:Folder"] ?? "files").FullName;

    public async Task<FileUploadDto> Upload(IRemoteStreamContent file)
    {
        var name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName ?? "");
        await using (var target = File.Create(Path.Combine(Folder, name)))
        {
            await file.GetStream().CopyToAsync(target);
        }
        return new FileUploadDto { FileName = name, OriginalName = file.FileName, ContentType = file.ContentType };
    }

    public async Task<FilesDto> CreateAsync(CreateUpdateFilesDto input)
    {
        if (!File.Exists(Path.Combine(Folder, Path.GetFileName(input.FilePath ?? ""))))
        {
            throw new UserFriendlyException("The file was not uploaded.");
        }
        var record = new FilesDto { Id = Guid.NewGuid(), FilePath = Path.GetFileName(input.FilePath), OriginalName = input.OriginalName, ContentType = input.ContentType };
        await File.WriteAllTextAsync(Path.Combine(Folder, record.Id + ".json"), JsonSerializer.Serialize(record));
        return WithUrl(record);
    }

    public async Task<FilesDto> GetAsync(Guid id)
    {
        var path = Path.Combine(Folder, id + ".json");
        if (!File.Exists(path))
        {
            throw new UserFriendlyException("There is no file with id " + id);
        }
        return WithUrl(JsonSerializer.Deserialize<FilesDto>(await File.ReadAllTextAsync(path)));
    }

    public string GetContentPath(FilesDto file) => Path.Combine(Folder, file.FilePath);

    private static FilesDto WithUrl(FilesDto file)
    {
        file.Url = "/api/file-management/files/" + file.Id;
        return file;
    }

    public static void MapEndpoint(WebApplication app)
    {
        app.MapGet("/api/file-management/files/{id:guid}", async (Guid id, FilesAppService files) =>
        {
            var file = await files.GetAsync(id);
            return Results.File(files.GetContentPath(file), file.ContentType ?? "application/octet-stream", file.OriginalName);
        }).RequireAuthorization();
    }
}
