// Stand-in for ABP's JSON localization: resources read their texts from {path}/{culture}.json in
// the embedded virtual file system; a missing key shows the key itself.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCulture)
        {
            var resource = new LocalizationResource(typeof(TResource), defaultCulture);
            this[typeof(TResource)] = resource;
            return resource;
        }
    }

    public class LocalizationResource(Type resourceType, string defaultCulture)
    {
        public Type ResourceType { get; } = resourceType;
        public string DefaultCulture { get; } = defaultCulture;
        public List<string> VirtualJsonPaths { get; } = new();

        public LocalizationResource AddVirtualJson(string path)
        {
            VirtualJsonPaths.Add(path.TrimEnd('/'));
            return this;
        }
    }

    public class JsonStringLocalizerFactory(IOptions<AbpLocalizationOptions> options, IVirtualFileProvider files) : IStringLocalizerFactory
    {
        private readonly Dictionary<Type, JsonStringLocalizer> _cache = new();

        public IStringLocalizer Create(Type resourceSource)
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue(resourceSource, out var localizer))
                {
                    var texts = new Dictionary<string, string>();
                    if (options.Value.Resources.TryGetValue(resourceSource, out var resource))
                    {
                        foreach (var path in resource.VirtualJsonPaths)
                        {
                            // Only the default culture's file is read, whatever the request's
                            // culture, unlike ABP, which looks up the current UI culture first and
                            // falls back to the default culture.
                            var file = files.GetFileInfo($"{path}/{resource.DefaultCulture}.json");
                            if (!file.Exists) continue;
                            using var stream = file.CreateReadStream();
                            using var json = JsonDocument.Parse(stream, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
                            foreach (var text in json.RootElement.GetProperty("texts").EnumerateObject())
                            {
                                texts[text.Name] = text.Value.GetString();
                            }
                        }
                    }
                    _cache[resourceSource] = localizer = new JsonStringLocalizer(texts);
                }
                return localizer;
            }
        }

        /// <summary>
        /// A localizer made from a base name and location always has no texts here, so every lookup
        /// shows its key, whereas ABP passes this call on to the inner factory.
        /// </summary>
        public IStringLocalizer Create(string baseName, string location) => new JsonStringLocalizer(new());

        public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> GetAllTexts()
            => options.Value.Resources.Keys.ToDictionary(t => t.Name, t => (IReadOnlyDictionary<string, string>)((JsonStringLocalizer)Create(t)).Texts);
    }

    public class JsonStringLocalizer(Dictionary<string, string> texts) : IStringLocalizer
    {
        public Dictionary<string, string> Texts { get; } = texts;

        public LocalizedString this[string name]
            => Texts.TryGetValue(name, out var value) ? new LocalizedString(name, value) : new LocalizedString(name, name, true);

        public LocalizedString this[string name, params object[] arguments]
        {
            get
            {
                var text = this[name];
                return new LocalizedString(name, string.Format(CultureInfo.CurrentCulture, text.Value, arguments), text.ResourceNotFound);
            }
        }

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
            => Texts.Select(t => new LocalizedString(t.Key, t.Value));
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Localization
{
    public class AbpMvcDataAnnotationsLocalizationOptions
    {
        public Dictionary<Assembly, Type> AssemblyResources { get; } = new();

        public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                AssemblyResources[assembly] = resourceType;
            }
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}

namespace Volo.Abp.Account.Localization
{
    public class AccountResource
    {
    }
}
