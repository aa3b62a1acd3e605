/*
 * Prepares the service create modal. It looks up the main price list and the coverage plan both
 * named "System Default", then turns the survey questions into select items. Three app services
 * are injected, and fully qualified names separate the coverage plan and price list interfaces
 * from others in scope.
 */
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.MainPriceList;
using gardenor.lims.questionnaire.Question;

namespace gardenor.lims.adminpanel.Web.Pages.Service.CreateModal
{
    [Authorize("Adminpanel.Service.Create")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly ISurveyQuestionService SurveyQuestionService;
        private readonly gardenor.lims.adminpanel.CoveragePlan.ICoveragePlanAppService CoveragePlanAppService;
        private readonly gardenor.lims.adminpanel.MainPriceList.IMainPriceListAppService MainPriceListAppService;

        /// <summary>
        /// Marked as hidden and bound on GET, but OnGetAsync replaces both this and MainPriceList
        /// with the looked-up defaults.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public CoveragePlanDto CoveragePlan { get; set; }

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public MainPriceListDto MainPriceList { get; set; }

        public List<SelectListItem> QuestionsList { get; set; } = new ();

        public IndexModel(ISurveyQuestionService surveyQuestionService,
            gardenor.lims.adminpanel.CoveragePlan.ICoveragePlanAppService coveragePlanAppService,
            gardenor.lims.adminpanel.MainPriceList.IMainPriceListAppService mainPriceListAppService)
        {
            SurveyQuestionService = surveyQuestionService;
            CoveragePlanAppService = coveragePlanAppService;
            MainPriceListAppService = mainPriceListAppService;
        }

        public async Task OnGetAsync()
        {
            // Both lookups go by a fixed name rather than an Id, so the modal always starts from
            // the same default list and plan.
            MainPriceList = (await MainPriceListAppService.GetMainPriceListByNameAsync("System Default")).Value;
            CoveragePlan = (await CoveragePlanAppService.GetCoveragePlanByNameAsync("System Default")).Value;

            // Questions are read with ValueOrDefault, while the two lookups above use Value.
            var questions = (await SurveyQuestionService.GetQuestionsSelectTwoListAsync()).ValueOrDefault;

            // Each question becomes an item with its text and its Guid as a string. None is
            // preselected, because a new service has no questions yet.
            QuestionsList = questions.Select(x => new SelectListItem()
            {
                Text = x.Text,
                Value = x.Id.ToString()
            }).ToList();
        }
    }
}
