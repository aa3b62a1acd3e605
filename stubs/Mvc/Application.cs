// Stand-in for ABP's application layer (Volo.Abp.Ddd.Application and its contracts, object
// extending and the AutoMapper integration): DTO bases, the application service base and an
// object mapper over AutoMapper.
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application.Dtos
{
    [Serializable]
    public class EntityDto
    {
    }

    [Serializable]
    public class EntityDto<TKey> : EntityDto
    {
        public TKey Id { get; set; }
    }

    [Serializable]
    public class ExtensibleEntityDto<TKey> : Volo.Abp.ObjectExtending.ExtensibleObject
    {
        public TKey Id { get; set; }
    }

    [Serializable]
    public class ListResultDto<T>
    {
        public ListResultDto()
        {
        }

        public ListResultDto(IReadOnlyList<T> items)
        {
            Items = items;
        }

        public IReadOnlyList<T> Items { get; set; } = new List<T>();
    }

    [Serializable]
    public class PagedResultDto<T> : ListResultDto<T>
    {
        public PagedResultDto()
        {
        }

        public PagedResultDto(long totalCount, IReadOnlyList<T> items) : base(items)
        {
            TotalCount = totalCount;
        }

        public long TotalCount { get; set; }
    }

    [Serializable]
    public class LimitedResultRequestDto
    {
        /// <summary>
        /// This stub sets no upper bound; ABP's version also rejects a MaxResultCount above
        /// MaxMaxResultCount, which is 1000 by default.
        /// </summary>
        [Range(1, int.MaxValue)]
        public virtual int MaxResultCount { get; set; } = 10;
    }

    [Serializable]
    public class PagedResultRequestDto : LimitedResultRequestDto
    {
        [Range(0, int.MaxValue)]
        public virtual int SkipCount { get; set; }
    }

    [Serializable]
    public class PagedAndSortedResultRequestDto : PagedResultRequestDto
    {
        public virtual string Sorting { get; set; }
    }
}

namespace Volo.Abp.Application.Services
{
    /// <summary>Every implementation is served over HTTP by the stand-in API (see README).</summary>
    public interface IApplicationService
    {
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        public IAbpLazyServiceProvider LazyServiceProvider { get; set; }
        protected IObjectMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper>();
        protected Volo.Abp.Users.ICurrentUser CurrentUser => LazyServiceProvider.LazyGetRequiredService<Volo.Abp.Users.ICurrentUser>();
        protected Type LocalizationResource { get; set; }
        /// <summary>
        /// With no LocalizationResource set, this stub falls back to the service's own type; ABP
        /// uses the default resource instead and throws if none is configured.
        /// </summary>
        protected IStringLocalizer L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizerFactory>().Create(LocalizationResource ?? GetType());
    }
}

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperOptions
    {
        public List<System.Reflection.Assembly> Assemblies { get; } = new();

        /// <summary>
        /// Both flags are ignored here; in ABP, passing validate as true makes AutoMapper check the
        /// module's maps.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false, bool includeReferencedAssemblies = false)
        {
            Assemblies.Add(typeof(TModule).Assembly);
        }
    }

    public class AbpAutoMapperModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<IMapper>(sp =>
            {
                var options = sp.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
                var config = new MapperConfiguration(c => c.AddMaps(options.Assemblies));
                return config.CreateMapper(sp.GetService);
            });
            context.Services.AddTransient<IObjectMapper, AutoMapperObjectMapper>();
        }
    }

    public class AutoMapperObjectMapper(IMapper mapper) : IObjectMapper
    {
        public TDestination Map<TSource, TDestination>(TSource source) => mapper.Map<TSource, TDestination>(source);
        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => mapper.Map(source, destination);
    }
}

namespace Volo.Abp.Data
{
    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }

    public static class HasExtraPropertiesExtensions
    {
        public static TProperty GetProperty<TProperty>(this IHasExtraProperties source, string name, TProperty defaultValue = default)
            => source.ExtraProperties.TryGetValue(name, out var value) && value is TProperty typed ? typed : defaultValue;

        public static TSource SetProperty<TSource>(this TSource source, string name, object value)
            where TSource : IHasExtraProperties
        {
            source.ExtraProperties[name] = value;
            return source;
        }
    }
}

namespace Volo.Abp.ObjectExtending
{
    [Serializable]
    public class ExtensibleObject : IHasExtraProperties
    {
        public ExtraPropertyDictionary ExtraProperties { get; set; } = new();
    }
}

namespace System.Linq
{
    public static class AbpPagedResultRequestExtensions
    {
        public static IQueryable<T> PageBy<T>(this IQueryable<T> query, Volo.Abp.Application.Dtos.PagedResultRequestDto input)
            => query.Skip(input.SkipCount).Take(input.MaxResultCount);
    }
}
