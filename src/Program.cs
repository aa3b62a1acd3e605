using gardenor.lims.adminpanel.Web;
using Microsoft.AspNetCore.Builder;

var builder = WebApplication.CreateBuilder(args);
await builder.AddApplicationAsync<adminpanelWebModule>();
var app = builder.Build();
await app.InitializeApplicationAsync();
await app.RunAsync();

/// <summary>The host's entry point; tests start it in-process.</summary>
public partial class Program
{
}
