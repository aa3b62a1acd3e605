// Stand-in for ABP's virtual file system: the embedded files of the registered assemblies,
// read through their embedded-files manifests and served as static files.
using System.Reflection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;

namespace Volo.Abp.VirtualFileSystem;

public class AbpVirtualFileSystemOptions
{
    public VirtualFileSetList FileSets { get; } = new();
}

public class VirtualFileSetList : List<IFileProvider>
{
    public void AddEmbedded<T>(string baseFolder = null)
    {
        var assembly = typeof(T).Assembly;
        Add(baseFolder == null ? new ManifestEmbeddedFileProvider(assembly) : new ManifestEmbeddedFileProvider(assembly, baseFolder));
    }
}

public interface IVirtualFileProvider : IFileProvider
{
}

public class VirtualFileProvider(IOptions<AbpVirtualFileSystemOptions> options) : IVirtualFileProvider
{
    // Later file sets (those of dependent modules) take precedence over earlier ones.
    private readonly CompositeFileProvider _files = new(Enumerable.Reverse(options.Value.FileSets));

    public IFileInfo GetFileInfo(string subpath) => _files.GetFileInfo(subpath);
    public IDirectoryContents GetDirectoryContents(string subpath) => _files.GetDirectoryContents(subpath);
    public IChangeToken Watch(string filter) => _files.Watch(filter);
}
