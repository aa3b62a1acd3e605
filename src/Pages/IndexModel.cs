/*
 * Home page model that requires a signed-in user; posting the login handler starts a challenge
 * against the "oidc" authentication scheme.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Threading;

namespace gardenor.lims.adminpanel.Web.Pages;
[Authorize]
public class IndexModel : adminpanelPageModel
{
    public void OnGet()
    {

    }

    public async Task OnPostLoginAsync()
    {
        await HttpContext.ChallengeAsync("oidc");
    }
}
