/*
 * Razor page model that loads one service by the ServiceId bound from the query string and exposes
 * the ids of the questions attached to it. If the service has no question collection, the request
 * ends with a UserFriendlyException and the page is not rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.adminpanel.Web.Pages.Service.ShowQuestions
{
    public class IndexModel : adminpanelPageModel
    {
        private readonly IServiceServiceAppService ServiceAppService;
        [BindProperty(SupportsGet = true)]
        public Guid ServiceId { get; set; }

        public List<Guid> QuestionIds { get; set; }

        public IndexModel(IServiceServiceAppService serviceAppService)
        {
            ServiceAppService = serviceAppService;
        }
        public async Task OnGetAsync()
        {
            var service = (await ServiceAppService.GetAsync(ServiceId)).Value;
            // Only a null collection is rejected; an empty one passes and gives an empty
            // QuestionIds list.
            if (service.ServiceQuestions == null)
                throw new UserFriendlyException(L["Service:NoServiceQuestionsErrorMessage"]);
            QuestionIds = service.ServiceQuestions.Select(x => x.QuestionId).ToList();
        }
    }
}
