/*
 * One questionnaire question; EvaluationId links it to the Evaluation that owns it.
 */
namespace WaterProject.Models
{
    public class Question
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int EvaluationId { get; set; }
    }
}
