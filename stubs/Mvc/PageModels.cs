// Stand-in for ABP's page model, view component and widget base types.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Validation;

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages
{
    public abstract class AbpPageModel : PageModel
    {
        private IAbpLazyServiceProvider _lazyServiceProvider;
        private IStringLocalizer _localizer;

        public IAbpLazyServiceProvider LazyServiceProvider
            => _lazyServiceProvider ??= HttpContext.RequestServices.GetRequiredService<IAbpLazyServiceProvider>();

        protected Type LocalizationResourceType { get; set; }

        /// <summary>
        /// Without a LocalizationResourceType this stub localizes with the page's own type, which
        /// has no registered texts, while ABP falls back to the default resource type.
        /// </summary>
        public IStringLocalizer L
            => _localizer ??= HttpContext.RequestServices.GetRequiredService<IStringLocalizerFactory>().Create(LocalizationResourceType ?? GetType());

        protected NoContentResult NoContent() => new();

        /// <summary>Throws an AbpValidationException listing the model errors when the bound model is invalid.</summary>
        protected virtual void ValidateModel()
        {
            if (!ModelState.IsValid)
            {
                throw new AbpValidationException("ModelState is not valid!",
                    ModelState.Where(e => e.Value.Errors.Count > 0)
                        .SelectMany(e => e.Value.Errors.Select(x => new System.ComponentModel.DataAnnotations.ValidationResult(x.ErrorMessage, [e.Key])))
                        .ToList());
            }
        }
    }
}

namespace Volo.Abp.Validation
{
    public class AbpValidationException(string message, IList<System.ComponentModel.DataAnnotations.ValidationResult> validationErrors) : AbpException(message)
    {
        public IList<System.ComponentModel.DataAnnotations.ValidationResult> ValidationErrors { get; } = validationErrors;
    }
}

namespace Volo.Abp.AspNetCore.Mvc
{
    /// <summary>
    /// This base class is empty here, unlike ABP's, which also provides services such as
    /// LazyServiceProvider.
    /// </summary>
    public abstract class AbpViewComponent : ViewComponent
    {
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Widgets
{
    /// <summary>Marks a view component as a widget; the stand-in renders it like any view component.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WidgetAttribute : Attribute
    {
    }
}

namespace Volo.Abp.Identity.Web.Pages.Identity
{
    public abstract class IdentityPageModel : Volo.Abp.AspNetCore.Mvc.UI.RazorPages.AbpPageModel
    {
        protected IdentityPageModel()
        {
            LocalizationResourceType = typeof(Volo.Abp.Identity.Localization.IdentityResource);
        }
    }
}

namespace Volo.Abp.Identity.Localization
{
    public class IdentityResource
    {
    }
}
