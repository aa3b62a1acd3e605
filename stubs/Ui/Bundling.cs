// Stand-in for ABP's bundling: named style and script bundles with files and contributors,
// rendered by the abp-style-bundle, abp-script-bundle and abp-script tag helpers as one tag a file.
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.Options;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bundling
{
    public enum BundlingMode
    {
        Auto,
        None,
        Bundle,
        BundleAndMinify
    }

    public class AbpBundlingOptions
    {
        /// <summary>
        /// Mode is never read here, and the bundle tag helpers always write one tag per file,
        /// whereas ABP in Auto mode serves each bundle as one combined, minified file outside
        /// development.
        /// </summary>
        public BundlingMode Mode { get; set; } = BundlingMode.Auto;
        public BundleConfigurationCollection StyleBundles { get; } = new();
        public BundleConfigurationCollection ScriptBundles { get; } = new();
    }

    public class BundleConfigurationCollection
    {
        private readonly Dictionary<string, BundleConfiguration> _bundles = new();

        public BundleConfigurationCollection Configure(string name, Action<BundleConfiguration> configure)
        {
            if (!_bundles.TryGetValue(name, out var bundle))
            {
                _bundles[name] = bundle = new BundleConfiguration(name);
            }
            configure(bundle);
            return this;
        }

        public BundleConfiguration Get(string name) => _bundles.GetValueOrDefault(name);
    }

    public class BundleConfiguration(string name)
    {
        public string Name { get; } = name;
        public List<BundleFile> Files { get; } = new();
        public List<Type> Contributors { get; } = new();

        public BundleConfiguration AddFiles(params string[] files)
        {
            Files.AddRange(files.Select(f => new BundleFile(f)));
            return this;
        }

        public BundleConfiguration AddContributors(params Type[] contributors)
        {
            Contributors.AddRange(contributors);
            return this;
        }

        public List<BundleFile> GetFiles()
        {
            var context = new BundleConfigurationContext(new List<BundleFile>(Files));
            foreach (var contributor in Contributors)
            {
                ((BundleContributor)Activator.CreateInstance(contributor)).ConfigureBundle(context);
            }
            return context.Files;
        }
    }

    public class BundleFile(string fileName)
    {
        public string FileName { get; } = fileName;
    }

    public class BundleConfigurationContext(List<BundleFile> files)
    {
        public List<BundleFile> Files { get; } = files;
    }

    public abstract class BundleContributor
    {
        public virtual void ConfigureBundle(BundleConfigurationContext context)
        {
        }
    }

    public static class BundleFileListExtensions
    {
        public static bool ReplaceOne(this List<BundleFile> files, string oldFile, string newFile)
            => files.ReplaceOne(new BundleFile(oldFile), new BundleFile(newFile));

        public static bool ReplaceOne(this List<BundleFile> files, BundleFile oldFile, BundleFile newFile)
        {
            var index = files.FindIndex(f => string.Equals(f.FileName, oldFile.FileName, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                return false;
            }
            files[index] = newFile;
            return true;
        }
    }

    [HtmlTargetElement("abp-style-bundle", TagStructure = TagStructure.NormalOrSelfClosing)]
    public class AbpStyleBundleTagHelper(IOptions<AbpBundlingOptions> options) : TagHelper
    {
        public string Name { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = null;
            foreach (var file in options.Value.StyleBundles.Get(Name)?.GetFiles() ?? [])
            {
                output.Content.AppendHtml($"<link rel=\"stylesheet\" href=\"{file.FileName}\" />\n");
            }
        }
    }

    [HtmlTargetElement("abp-script-bundle", TagStructure = TagStructure.NormalOrSelfClosing)]
    public class AbpScriptBundleTagHelper(IOptions<AbpBundlingOptions> options) : TagHelper
    {
        public string Name { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = null;
            foreach (var file in options.Value.ScriptBundles.Get(Name)?.GetFiles() ?? [])
            {
                output.Content.AppendHtml($"<script src=\"{file.FileName}\"></script>\n");
            }
        }
    }

    [HtmlTargetElement("abp-script", TagStructure = TagStructure.NormalOrSelfClosing)]
    public class AbpScriptTagHelper : TagHelper
    {
        public string Src { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = "script";
            output.TagMode = TagMode.StartTagAndEndTag;
            output.Attributes.SetAttribute("src", Src);
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Basic
{
    public static class BasicThemeBundles
    {
        public static class Styles
        {
            public const string Global = "Basic.Global";
        }

        public static class Scripts
        {
            public const string Global = "Basic.Global";
        }
    }
}
