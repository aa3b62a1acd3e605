// Stand-in for ABP's Bootstrap tag helpers used by the views: they write the plain Bootstrap 5
// markup (card, button, table, tabs).
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers
{
    public static class TagHelperOutputExtensions
    {
        public static void AddClass(this TagHelperOutput output, string classes)
        {
            var existing = output.Attributes["class"]?.Value?.ToString();
            output.Attributes.SetAttribute("class", string.IsNullOrEmpty(existing) ? classes : classes + " " + existing);
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Card
{
    using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

    [HtmlTargetElement("abp-card")]
    [HtmlTargetElement("abp-card-header")]
    [HtmlTargetElement("abp-card-body")]
    public class AbpCardTagHelper : TagHelper
    {
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            var part = context.TagName.Substring("abp-".Length);
            output.TagName = "div";
            output.AddClass(part == "card" ? "card mb-3" : part);
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap
{
    /// <summary>
    /// This module class is empty here, while ABP's Bootstrap module registers its tag helpers and
    /// services.
    /// </summary>
    public class AbpAspNetCoreMvcUiBootstrapModule : Volo.Abp.Modularity.AbpModule
    {
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Button
{
    using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

    public enum AbpButtonType
    {
        Default,
        Primary,
        Secondary,
        Success,
        Danger,
        Warning,
        Info,
        Light,
        Dark,
        Link
    }

    [HtmlTargetElement("abp-button")]
    public class AbpButtonTagHelper : TagHelper
    {
        public AbpButtonType ButtonType { get; set; } = AbpButtonType.Default;
        public string Text { get; set; }
        public string Icon { get; set; }

        public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = "button";
            output.TagMode = TagMode.StartTagAndEndTag;
            if (!output.Attributes.ContainsName("type"))
            {
                output.Attributes.SetAttribute("type", "button");
            }
            output.AddClass("btn btn-" + (ButtonType == AbpButtonType.Default ? "secondary" : ButtonType.ToString().ToLowerInvariant()));
            var content = (await output.GetChildContentAsync()).GetContent();
            if (Icon != null)
            {
                output.Content.AppendHtml($"<i class=\"fa fa-{Icon}\"></i> ");
            }
            output.Content.Append(Text ?? "");
            output.Content.AppendHtml(content);
        }
    }

}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Table
{
    using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

    public enum TableBorderStyle
    {
        Default,
        Bordered,
        Borderless,
        Light
    }

    [HtmlTargetElement("abp-table")]
    public class AbpTableTagHelper : TagHelper
    {
        public bool StripedRows { get; set; }
        public bool HoverableRows { get; set; }
        public bool ResponsiveMd { get; set; }
        public TableBorderStyle BorderStyle { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = "table";
            output.AddClass("table" + (StripedRows ? " table-striped" : "") + (HoverableRows ? " table-hover" : "")
                            + (BorderStyle == TableBorderStyle.Bordered ? " table-bordered" : "")
                            + (BorderStyle == TableBorderStyle.Borderless ? " table-borderless" : "")
                            + (BorderStyle == TableBorderStyle.Light ? " table-light" : ""));
            if (ResponsiveMd)
            {
                output.PreElement.AppendHtml("<div class=\"table-responsive-md\">");
                output.PostElement.AppendHtml("</div>");
            }
        }
    }

}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Tab
{
    [HtmlTargetElement("abp-tabs")]
    public class AbpTabsTagHelper : TagHelper
    {
        public string Name { get; set; }

        public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
        {
            var tabs = new List<(string Id, string Title, string Content)>();
            context.Items[typeof(AbpTabsTagHelper)] = tabs;
            await output.GetChildContentAsync();
            var name = Name ?? "tabs";
            output.TagName = "div";
            output.Content.AppendHtml($"<ul class=\"nav nav-tabs\" id=\"{name}\" role=\"tablist\">");
            for (var i = 0; i < tabs.Count; i++)
            {
                output.Content.AppendHtml($"<li class=\"nav-item\"><a class=\"nav-link{(i == 0 ? " active" : "")}\" id=\"{tabs[i].Id}-tab\" data-bs-toggle=\"tab\" href=\"#{tabs[i].Id}\" role=\"tab\">{System.Net.WebUtility.HtmlEncode(tabs[i].Title)}</a></li>");
            }
            output.Content.AppendHtml($"</ul><div class=\"tab-content\" id=\"{name}-content\">");
            for (var i = 0; i < tabs.Count; i++)
            {
                output.Content.AppendHtml($"<div class=\"tab-pane fade{(i == 0 ? " show active" : "")}\" id=\"{tabs[i].Id}\" role=\"tabpanel\">{tabs[i].Content}</div>");
            }
            output.Content.AppendHtml("</div>");
        }
    }

    [HtmlTargetElement("abp-tab", ParentTag = "abp-tabs")]
    public class AbpTabTagHelper : TagHelper
    {
        public string Title { get; set; }

        /// <summary>
        /// The first tab here is always the active one and each pane gets a random id, whereas
        /// ABP's abp-tab also takes name and active attributes.
        /// </summary>
        public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
        {
            var tabs = (List<(string Id, string Title, string Content)>)context.Items[typeof(AbpTabsTagHelper)];
            var content = (await output.GetChildContentAsync()).GetContent();
            tabs.Add(("tab-" + Guid.NewGuid().ToString("N")[..8], Title, content));
            output.SuppressOutput();
        }
    }
}

