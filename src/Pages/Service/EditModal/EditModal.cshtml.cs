/*
 * Prepares the service edit modal. It loads the service by Id, builds the question multi-select
 * with the service's current questions preselected, and asks whether the service can be a profile.
 * It also lists every other service as a possible child, preselecting the current children.
 */
using gardenor.lims.adminpanel.Service;
using gardenor.lims.questionnaire.Question;

namespace gardenor.lims.adminpanel.Web.Pages.Service.EditModal
{
    [Authorize("Adminpanel.Service.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly ISurveyQuestionService SurveyQuestionService;
        private readonly IServiceServiceAppService ServiceAppService;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Arrives from the query as a hidden input but is always replaced in OnGetAsync by the
        /// profile check.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public bool UnusedAsChild { get; set; }

        [BindProperty]
        public ServiceDto Service { get; set; }

        public List<SelectListItem> QuestionsList { get; set; } = new ();
        public List<SelectListItem> ChildServicesSelectList { get; set; } = new();

        public IndexModel(IServiceServiceAppService serviceAppService,
            ISurveyQuestionService surveyQuestionService)
        {
            ServiceAppService = serviceAppService;
            SurveyQuestionService = surveyQuestionService;
        }

        public async Task OnGetAsync()
        {
            Service = (await ServiceAppService.GetAsync(Id)).Value;
            var questions = (await SurveyQuestionService.GetQuestionsSelectTwoListAsync()).ValueOrDefault;
            // The null-conditional operator gives null when ServiceQuestions is null, and the
            // check below treats null and empty the same way.
            var selectedQuestions = Service.ServiceQuestions?.Select(x => x.QuestionId).ToList();

            // With selections, each item's Selected flag reflects membership. Example: questions
            // Q1, Q2 and Q3 with stored [Q2] give only Q2 selected. Without selections, every item
            // is left unselected.
            if (!selectedQuestions.IsNullOrEmpty())
            {
                QuestionsList = questions.Select(x => new SelectListItem()
                {
                    Text = x.Text,
                    Value = x.Id.ToString(),
                    Selected = (selectedQuestions.Contains(x.Id))
                }).ToList();
            }
            else
            {
                QuestionsList = questions.Select(x => new SelectListItem()
                {
                    Text = x.Text,
                    Value = x.Id.ToString()
                }).ToList();
            }

            // The result of CheckIfServiceCanBeProfileAsync overwrites any bound value.
            UnusedAsChild = (await ServiceAppService.CheckIfServiceCanBeProfileAsync(Id)).Value; 
            // The service's own Id is dropped so it never appears among its own children. Example:
            // service S, with all services S, A and B and ChildServiceIds [A], gives A selected, B
            // unselected and no S.
            ChildServicesSelectList = (await ServiceAppService.GetServicesSelectTwoListAsync()).Value.Where(x => x.Id != Id)
                .Select(x => new SelectListItem(x.Text, x.Id.ToString(), Service.ChildServiceIds.Contains(x.Id))).ToList();
        }
    }
}
