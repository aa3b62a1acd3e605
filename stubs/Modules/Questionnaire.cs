// Stand-in for the questionnaire module: its questionnaires and questions come from the data file
// Data/questionnaire.json that the stand-in keeps.
using System.Text.Json;
using FluentResults;
using Volo.Abp.Application.Services;
using Volo.Abp.VirtualFileSystem;

namespace gardenor.lims.questionnaire
{
    /// <summary>One option of a select list, as the questionnaire module answers it.</summary>
    public class LookupDto<T>
    {
        public T Id { get; set; }
        public string Text { get; set; }
    }

    public class QuestionnaireData(IVirtualFileProvider files) : Volo.Abp.DependencyInjection.ISingletonDependency
    {
        private JsonDocument _data;

        public List<LookupDto<Guid>> Read(string list, string textProperty)
        {
            if (_data == null)
            {
                using var stream = files.GetFileInfo("/Data/questionnaire.json").CreateReadStream();
                _data = JsonDocument.Parse(stream);
            }
            return _data.RootElement.GetProperty(list).EnumerateArray()
                .Select(e => new LookupDto<Guid> { Id = e.GetProperty("id").GetGuid(), Text = e.GetProperty(textProperty).GetString() })
                .ToList();
        }
    }
}

namespace gardenor.lims.questionnaire.Questionnaire
{
    public interface IQuestionnaireAppService : IApplicationService
    {
        Task<Result<List<LookupDto<Guid>>>> GetQuestionnaireSelectTwoListAsync();
    }

    public class QuestionnaireAppService(QuestionnaireData data) : ApplicationService, IQuestionnaireAppService
    {
        public Task<Result<List<LookupDto<Guid>>>> GetQuestionnaireSelectTwoListAsync()
            => Task.FromResult(Result.Ok(data.Read("questionnaires", "name")));
    }
}

namespace gardenor.lims.questionnaire.Question
{
    public interface ISurveyQuestionService : IApplicationService
    {
        Task<Result<List<LookupDto<Guid>>>> GetQuestionsSelectTwoListAsync();
    }

    public class SurveyQuestionService(QuestionnaireData data) : ApplicationService, ISurveyQuestionService
    {
        public Task<Result<List<LookupDto<Guid>>>> GetQuestionsSelectTwoListAsync()
            => Task.FromResult(Result.Ok(data.Read("questions", "text")));
    }
}
