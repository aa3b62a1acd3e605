/*
 * Carries the target user's id and name from the query string into the reset-password form.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using gardenor.lims.adminpanel.PritavikUser;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.ResetPasswordPritavikUser
{
    public class Index : PageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid UserId { get; set; }
        [BindProperty(SupportsGet = true)]
        public string UserName { get; set; }

        [BindProperty]
        public ResetPasswordDto ResetPassword { get; set; }


        public void OnGet()
        {
            // Seeding the DTO's Id from UserId makes the form post back which user to reset.
            ResetPassword = new ResetPasswordDto()
            {
                Id = UserId
            };
        }

    }
}
