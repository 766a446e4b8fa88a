/*
 * Questionnaire with a title; each of its questions points back to it through
 * Question.EvaluationId.
 */
using System.Collections.Generic;

namespace WaterProject.Models
{
    public class Evaluation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<Question> Questions { get; set; }
    }
}
