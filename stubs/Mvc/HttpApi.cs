// Stand-in for ABP's auto API controllers and dynamic JavaScript proxies: every registered
// application-service interface is served at POST /api/app/{service}/{method} (the body is a JSON
// object of the parameters by name), and /Abp/ServiceProxyScript defines a JavaScript function for
// each method. Inputs are validated with their data annotations, the implementation's [Authorize]
// attributes are checked, a Result<T> answers its Value, an IRemoteStreamContent is sent as a file,
// and errors answer in ABP's error format.
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using FluentResults;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Validation;

namespace Volo.Abp.AspNetCore.Mvc.Conventions;

public class AppServiceEndpoints(IEnumerable<Type> interfaces)
{
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web) { Converters = { new StringToEnumFactory(), new NullableGuidConverter(), new BooleanFromTextConverter() } };

    /// <summary>As ABP's: an enum is read from its number or its name (a select's value) and written as its number.</summary>
    private sealed class StringToEnumFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeToConvert.IsEnum;

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
            => (JsonConverter)Activator.CreateInstance(typeof(StringToEnumConverter<>).MakeGenericType(typeToConvert));
    }

    /// <summary>As ABP's: an empty text (a select left on its placeholder) reads as no Guid.</summary>
    private sealed class NullableGuidConverter : JsonConverter<Guid?>
    {
        public override Guid? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => reader.TokenType == JsonTokenType.String && reader.GetString() is { Length: > 0 } text ? Guid.Parse(text) : null;

        public override void Write(Utf8JsonWriter writer, Guid? value, JsonSerializerOptions options)
        {
            if (value.HasValue)
            {
                writer.WriteStringValue(value.Value);
            }
            else
            {
                writer.WriteNullValue();
            }
        }
    }

    /// <summary>As ABP's: a bool is read from its text too (a Yes/No select's value).</summary>
    private sealed class BooleanFromTextConverter : JsonConverter<bool>
    {
        public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => reader.TokenType == JsonTokenType.String ? bool.Parse(reader.GetString()!) : reader.GetBoolean();

        public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options) => writer.WriteBooleanValue(value);
    }

    private sealed class StringToEnumConverter<T> : JsonConverter<T> where T : struct, Enum
    {
        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => reader.TokenType == JsonTokenType.String ? Enum.Parse<T>(reader.GetString()!, true) : (T)Enum.ToObject(typeof(T), reader.GetInt64());

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => writer.WriteNumberValue(Convert.ToInt64(value));
    }

    private readonly Dictionary<(string Service, string Method), MethodInfo> _methods = interfaces
        .SelectMany(i => i.GetMethods().Select(m => (Key: (ServiceName(i), MethodName(m)), Method: m)))
        .GroupBy(x => x.Key)
        .ToDictionary(g => g.Key, g => g.First().Method);

    public IEnumerable<Type> Interfaces { get; } = interfaces.ToList();

    public static string ServiceName(Type type) => Kebab(BaseName(type));

    public static string MethodName(MethodInfo method) => Kebab(BaseName(method));

    /// <summary>The interface name without "I" and "AppService"; the method name without "Async".</summary>
    private static string BaseName(Type type) => Regex.Replace(type.Name, "^I(.*?)(AppService)?$", "$1");

    private static string BaseName(MethodInfo method) => Regex.Replace(method.Name, "Async$", "");

    private static string Kebab(string name) => Regex.Replace(name, "(?<=[a-z0-9])([A-Z])|(?<=[A-Z])([A-Z][a-z])", "-$1$2").ToLowerInvariant();

    private static string Camel(string name) => name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name[1..];

    public void Map(WebApplication app)
    {
        // Every method is served by POST at its kebab-cased name here, unlike ABP, which picks the
        // HTTP verb and route from the method name's prefix (Get, Create, Update, Delete and so
        // on), drops that prefix, and puts simple parameters such as an id in the route or query
        // string.
        app.MapPost("/api/app/{service}/{method}", InvokeAsync);
        app.MapGet("/Abp/ServiceProxyScript", () => Results.Content(ProxyScript(), "application/javascript"));
    }

    private async Task<IResult> InvokeAsync(string service, string method, HttpContext http)
    {
        if (!_methods.TryGetValue((service, method), out var interfaceMethod))
        {
            return Error(StatusCodes.Status404NotFound, "There is no service method at this address.");
        }
        try
        {
            var target = http.RequestServices.GetRequiredService(interfaceMethod.DeclaringType!);
            var denied = await AuthorizeAsync(http, target.GetType(), interfaceMethod);
            if (denied != null)
            {
                return denied;
            }
            var arguments = await BindAsync(http, interfaceMethod.GetParameters());
            Validate(interfaceMethod.GetParameters(), arguments);
            var task = (Task)interfaceMethod.Invoke(target, arguments)!;
            await task;
            var value = task.GetType().IsGenericType ? task.GetType().GetProperty("Result")!.GetValue(task) : null;
            if (value is IResultBase result)
            {
                if (result.IsFailed)
                {
                    return Error(StatusCodes.Status400BadRequest, string.Join(" ", result.Errors.Select(e => e.Message)));
                }
                value = value.GetType().IsGenericType ? value.GetType().GetProperty("Value")!.GetValue(value) : null;
            }
            if (value is IRemoteStreamContent content)
            {
                return Results.File(content.GetStream(), content.ContentType, content.FileName);
            }
            return value == null ? Results.NoContent() : Results.Json(value, JsonOptions);
        }
        catch (Exception exception)
        {
            var error = exception is TargetInvocationException { InnerException: not null } ? exception.InnerException : exception;
            switch (error)
            {
                case AbpValidationException validation:
                    return ValidationError(validation);
                case UserFriendlyException friendly:
                    return Error(StatusCodes.Status400BadRequest, friendly.Message, friendly.Details);
                case JsonException:
                    return Error(StatusCodes.Status400BadRequest, "Your request is not valid!", error.Message);
                default:
                    http.RequestServices.GetRequiredService<ILogger<AppServiceEndpoints>>().LogError(error, "Service method failed");
                    return Error(StatusCodes.Status500InternalServerError, "An internal error occurred during your request!");
            }
        }
    }

    private static async Task<IResult> AuthorizeAsync(HttpContext http, Type implementation, MethodInfo interfaceMethod)
    {
        var map = implementation.GetInterfaceMap(interfaceMethod.DeclaringType!);
        var method = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, interfaceMethod)];
        if (method.IsDefined(typeof(AllowAnonymousAttribute), true))
        {
            return null;
        }
        var authorizations = implementation.GetCustomAttributes<AuthorizeAttribute>(true).Concat(method.GetCustomAttributes<AuthorizeAttribute>(true)).ToList();
        if (authorizations.Count == 0)
        {
            return null;
        }
        if (http.User.Identity?.IsAuthenticated != true)
        {
            return Error(StatusCodes.Status401Unauthorized, "You are not authenticated!");
        }
        var authorization = http.RequestServices.GetRequiredService<IAuthorizationService>();
        foreach (var policy in authorizations.Where(a => a.Policy != null).Select(a => a.Policy))
        {
            if (!(await authorization.AuthorizeAsync(http.User, policy)).Succeeded)
            {
                return Error(StatusCodes.Status403Forbidden, "You are not authorized!");
            }
        }
        return null;
    }

    private static async Task<object[]> BindAsync(HttpContext http, ParameterInfo[] parameters)
    {
        var values = new Dictionary<string, Func<Type, object>>(StringComparer.OrdinalIgnoreCase);
        if (http.Request.ContentLength is > 0 || http.Request.Headers.TransferEncoding.Count > 0)
        {
            using var body = await JsonDocument.ParseAsync(http.Request.Body);
            if (body.RootElement.ValueKind == JsonValueKind.Object)
            {
                foreach (var property in body.RootElement.EnumerateObject())
                {
                    var json = property.Value.GetRawText();
                    values[property.Name] = type => JsonSerializer.Deserialize(json, type, JsonOptions);
                }
            }
        }
        return parameters
            .Select(p => values.TryGetValue(p.Name!, out var read) ? read(p.ParameterType)
                : p.HasDefaultValue ? p.DefaultValue
                : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
            .ToArray();
    }

    private static void Validate(ParameterInfo[] parameters, object[] arguments)
    {
        var errors = new List<ValidationResult>();
        for (var i = 0; i < parameters.Length; i++)
        {
            var type = parameters[i].ParameterType;
            if (type.IsValueType || type == typeof(string))
            {
                continue;
            }
            if (arguments[i] == null)
            {
                errors.Add(new ValidationResult($"The {parameters[i].Name} field is required.", [parameters[i].Name]));
                continue;
            }
            Validator.TryValidateObject(arguments[i], new ValidationContext(arguments[i]), errors, true);
        }
        if (errors.Count > 0)
        {
            throw new AbpValidationException("ModelState is not valid!", errors);
        }
    }

    private static IResult ValidationError(AbpValidationException exception)
    {
        var details = new StringBuilder("The following errors were detected during validation.\n");
        foreach (var error in exception.ValidationErrors)
        {
            details.Append(" - ").Append(error.ErrorMessage).Append('\n');
        }
        return Error(StatusCodes.Status400BadRequest, "Your request is not valid!", details.ToString(),
            exception.ValidationErrors.Select(e => new { message = e.ErrorMessage, members = e.MemberNames.Select(Camel).ToArray() }).ToArray());
    }

    /// <summary>
    /// The code is always null here, while ABP fills it from the exception's error code, such as
    /// one given to a UserFriendlyException.
    /// </summary>
    public static IResult Error(int status, string message, string details = null, object validationErrors = null)
        => new AbpErrorResult(status, new { error = new { code = (string)null, message, details, validationErrors } });

    private sealed class AbpErrorResult(int status, object body) : IResult
    {
        public async Task ExecuteAsync(HttpContext httpContext)
        {
            httpContext.Response.StatusCode = status;
            httpContext.Response.Headers["_AbpErrorFormat"] = "true";
            await httpContext.Response.WriteAsJsonAsync(body, JsonOptions);
        }
    }

    private string ProxyScript()
    {
        var script = new StringBuilder("(function () {\n");
        foreach (var service in Interfaces)
        {
            var ns = string.Join(".", service.Namespace!.Split('.').Select(Camel)) + "." + Camel(BaseName(service));
            script.Append($"  var service = abp.utils.createNamespace(window, '{ns}');\n");
            foreach (var method in service.GetMethods())
            {
                var parameters = method.GetParameters().Select(p => p.Name).ToList();
                var data = string.Join(", ", parameters.Select(p => $"{p}: {p}"));
                // Each generated function always posts all its arguments as one JSON body, whereas
                // ABP's proxy follows each action's verb and sends simple arguments in the URL.
                script.Append($"  service.{Camel(BaseName(method))} = function ({string.Join(", ", parameters.Append("ajaxParams"))}) {{\n")
                    .Append($"    return abp.ajax($.extend(true, {{ url: abp.appPath + 'api/app/{ServiceName(service)}/{MethodName(method)}', type: 'POST', data: JSON.stringify({{ {data} }}) }}, ajaxParams));\n")
                    .Append("  };\n");
            }
        }
        return script.Append("})();\n").ToString();
    }

    /// <summary>The application-service interfaces the container holds an implementation for.</summary>
    public static IEnumerable<Type> Discover(IServiceCollection services)
        => services.Select(d => d.ServiceType)
            .Where(t => t.IsInterface && t != typeof(IApplicationService) && typeof(IApplicationService).IsAssignableFrom(t))
            .Distinct();
}
