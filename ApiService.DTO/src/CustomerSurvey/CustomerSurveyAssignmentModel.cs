/*
 * Links a customer survey to an app by their ids, with its own id.
 */
namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyAssignmentModel
    {
        public int Id { get; set; }
        public int CustomerSurveyId { get; set; }
        public int AppId { get; set; }
    }
}
